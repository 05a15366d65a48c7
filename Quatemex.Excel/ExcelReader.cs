/*
 * Reads Excel workbooks through OLE DB, listing sheets from the provider's table schema and
 * loading each one into a DataTable with a SELECT * query. GetSheets supplies the names that
 * GetSheetNames and ReadAll use, and ReadTable builds the query and fills a table named after the
 * sheet without its dollar sign. Read and ReadAll open their own connection and close it when
 * done. ReadLines instead hands ReadTable an unopened connection, which the data adapter opens for
 * the fill.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace Quatemex.Excel
{
    public class ExcelReader
    {
        private readonly string _connectionString;

        public ExcelReader(string connectionString)
        {
            if (string.IsNullOrWhiteSpace(connectionString)) { throw new ArgumentNullException(nameof(connectionString)); }

            _connectionString = connectionString;
        }

        public IEnumerable<string> GetSheetNames()
        {
            using (var connection = new OleDbConnection(_connectionString))
            {
                connection.Open();
                // GetSheets returns a filled List, so the deferred Select still works after the
                // connection is disposed.
                return GetSheets(connection).Select(x => x.Name);
            }
        }

        public DataSet ReadAll()
        {
            var dataSet = new DataSet();
            using (var connection = new OleDbConnection(_connectionString))
            {
                connection.Open();
                // All sheets are read over this one open connection, and the first failing sheet
                // stops the loop, so tables read before it are lost with the exception.
                var sheets = GetSheets(connection);
                foreach (var sheet in sheets)
                {
                    try
                    {
                        var dataTable = ReadTable(sheet.Name, connection);
                        dataSet.Tables.Add(dataTable);
                    }
                    catch (OleDbException ex)
                    {
                        throw new ExcelException("Error reading table " + sheet.Name, ex);
                    }
                }
            }

            return dataSet;
        }

        public IEnumerable<DataRow> ReadLines(string tableName)
        {
            // The connection is not opened here; OleDbDataAdapter.Fill opens a closed connection
            // itself for the fill.
            var table = ReadTable(tableName, new OleDbConnection(_connectionString));
            return table.Rows.Cast<DataRow>();
        }

        public DataTable Read(string tableName)
        {
            // This check matters, because AppendDollarSignIfMissing indexes the last character and
            // fails on an empty name.
            if (string.IsNullOrWhiteSpace(tableName)) { throw new ArgumentNullException(nameof(tableName)); }

            using (var connection = new OleDbConnection(_connectionString))
            {
                connection.Open();
                return ReadTable(tableName, connection);
            }
        }

        private static DataTable ReadTable(string tableName, OleDbConnection connection)
        {
            tableName = AppendDollarSignIfMissing(tableName);
            // Single quotes are removed only in the query, so the quoted name 'My Sheet$' becomes
            // SELECT * FROM [My Sheet$].
            using (var adapter = new OleDbDataAdapter("SELECT * FROM [" + tableName.Replace("'", "") + "]", connection))
            {
                // The name loses every dollar sign but keeps any quotes: Sheet1 becomes Sheet1$ in
                // the query and Sheet1 as the table name.
                var dataTable = new DataTable(tableName.Replace("$", ""));
                adapter.Fill(dataTable);
                return dataTable;
            }
        }

        /// <summary>
        /// Throws IndexOutOfRangeException on an empty string, so callers must pass a non-empty
        /// name. A quoted name such as 'My Sheet$' already ends in its dollar sign.
        /// </summary>
        private static string AppendDollarSignIfMissing(string input)
        {
            if (input[input.Length - 1] == '$' || input.EndsWith("$'")) { return input; }

            return input + "$";
        }

        private List<Sheet> GetSheets(OleDbConnection connection)
        {
            var sheets = new List<Sheet>();

            var table = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
            // A null schema yields an empty list, so ReadAll then returns an empty DataSet.
            if (table == null) { return sheets; }

            foreach (DataRow row in table.Rows)
            {
                var tableName = row["TABLE_NAME"].ToString();
                // Any name containing FilterDatabase or FilterDatenbank is skipped, so these
                // filter ranges are not listed or read as sheets.
                if (tableName.Contains("FilterDatabase") || tableName.Contains("FilterDatenbank")) { continue; }

                var sheet = new Sheet
                {
                    Catalog = row["TABLE_CATALOG"].ToString(),
                    Name = row["TABLE_NAME"].ToString(),
                    Schema = row["TABLE_SCHEMA"].ToString(),
                    Type = row["TABLE_TYPE"].ToString()
                };
                sheets.Add(sheet);
            }
            return sheets;
        }
    }
}
