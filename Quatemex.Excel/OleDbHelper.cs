/*
 * Builds SQL text from a DataTable and runs it over OLE DB. One CREATE TABLE statement declares
 * every column as STRING, and one INSERT ... SELECT statement per row holds the values as quoted
 * literals. ExecuteCommand runs a batch in order on one connection and stops at the first failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text;

namespace Quatemex.Excel
{
    public class OleDbHelper
    {
        public string CreateTableStatement(DataTable table)
        {
            var sb = new StringBuilder();

            sb.Append("CREATE TABLE [" + table.TableName + "] (");

            for (int i = 0; i < table.Columns.Count; i++)
            {
                sb.Append("[" + table.Columns[i].ColumnName + "] STRING, ");
            }

            // With columns A and B the text ends in [B] STRING, plus a space; both Trims remove
            // that tail, giving ([A] STRING, [B] STRING).
            var createStatement = sb.ToString().Trim().Trim(',') + ")";

            return createStatement;
        }

        public List<string> CreateInsertStatements(DataTable table)
        {
            // Returns null rather than an empty list, so callers must handle null.
            if (table.Rows.Count == 0) { return null; }

            var result = new List<string>();
            for (int i = 0; i < table.Rows.Count; i++)
            {
                var sb = new StringBuilder();

                sb.Append("INSERT INTO [" + table.TableName + "] (");

                for (int col = 0; col < table.Columns.Count; col++)
                {
                    sb.Append("[" + table.Columns[col].ColumnName + "]");
                    if (col < table.Columns.Count - 1) { sb.Append(","); }
                }

                // Values follow SELECT instead of VALUES, for example INSERT INTO [T] ([A],[B])
                // SELECT 'x','y'.
                sb.Append(") SELECT ");

                for (int col = 0; col < table.Columns.Count; col++)
                {
                    // DBNull becomes an empty string, and quotes are doubled, so O'Neil is written
                    // as 'O''Neil'.
                    var value = Convert.ToString(table.Rows[i][col]).Replace("'", "''");
                    sb.Append($"'{value}'");
                    if (col < table.Columns.Count - 1) { sb.Append(","); }
                }

                result.Add(sb.ToString());
            }

            return result;
        }

        public void ExecuteCommand(string connectionString, params string[] commands)
        {
            if(commands == null || commands.Length == 0) { return; }

            using (var conn = new OleDbConnection(connectionString))
            {
                conn.Open();
                // One command object is reused for every statement, so all of them run on the same
                // open connection in order.
                var cmd = conn.CreateCommand();

                foreach (var statement in commands)
                {
                    if (!string.IsNullOrWhiteSpace(statement))
                    {
                        try
                        {
                            cmd.CommandText = statement;
                            cmd.ExecuteNonQuery();
                        }
                        catch(Exception ex)
                        {
                            // Statements that already ran stay applied; the wrapping exception
                            // names the failing statement text.
                            throw new Exception("Die Ausführung des SQL Statements ist fehlgeschlagen: " + statement, ex);
                        }
                    }
                }
            }
        }
    }
}
