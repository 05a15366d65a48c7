/*
 * Writes a DataTable to a workbook by running one CREATE TABLE statement and then one INSERT per
 * row, all built by OleDbHelper. The two ExecuteCommand calls each open their own connection.
 */
using System;
using System.Data;

namespace Quatemex.Excel
{
    public class ExcelWriter
    {
        private readonly string _connectionString;

        private readonly OleDbHelper _dbHelper;

        public ExcelWriter(string connectionString)
        {
            if (string.IsNullOrWhiteSpace(connectionString)) { throw new ArgumentNullException(nameof(connectionString)); }

            _connectionString = connectionString;
            _dbHelper = new OleDbHelper();
        }

        public void Write(DataTable table)
        {
            var tableStatement = _dbHelper.CreateTableStatement(table);
            _dbHelper.ExecuteCommand(_connectionString, tableStatement);

            var insertStatements = _dbHelper.CreateInsertStatements(table);
            // A table with no rows gives null, which ExecuteCommand treats as nothing to run, so
            // only the header table is created.
            _dbHelper.ExecuteCommand(_connectionString, insertStatements?.ToArray());
        }
    }
}
