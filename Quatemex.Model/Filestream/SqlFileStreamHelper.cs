using System;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.SqlClient;
using System.IO;
using System.Threading.Tasks;
using Quatemex.Model.Entities;
using Quatemex.Model.Extensions;

namespace Quatemex.Model.Filestream
{
    /// <summary>
    /// Opens stored binary column contents as a stream through the SQL Server FILESTREAM path and
    /// transaction context.
    /// </summary>
    public class SqlFileStreamHelper
    {
        private readonly DbContext _context;
        /// <summary>
        /// Query to get the path and transaction for a specific file stream.
        /// </summary>
        private static readonly string Sql = "SELECT Data.PathName() AS 'Path', GET_FILESTREAM_TRANSACTION_CONTEXT() AS 'Transaction' FROM {0} WHERE Id = @id";

        /// <summary>
        /// Instantiates a new SqlFileStreamHelper with @context as the backing database context.
        /// </summary>
        /// <param name="context">DbContext</param>
        public SqlFileStreamHelper(DbContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The row must exist, because FirstAsync throws when no row matches the Id. The table name
        /// is formatted into the SQL text, while the Id is passed as a parameter.
        /// </summary>
        public async Task<Stream> ReadFileStream<T>(IFileStreamEntity<T> entity)
        {
            string tableName = _context.GetTableName(entity);
            string sql = String.Format(Sql, tableName);
            var entityProps = await _context.Database
                .SqlQuery<FileStreamRowData>(sql,new SqlParameter("id",entity.Id)).FirstAsync();
            // GET_FILESTREAM_TRANSACTION_CONTEXT returns a value only inside an open transaction,
            // so the caller is expected to have one when reading.
            return new SimpleSqlFileStream(entity,entityProps.Path,entityProps.Transaction,FileAccess.Read);
        }

        /// <summary>
        /// Property names match the column aliases of the query, so SqlQuery can map them by name.
        /// </summary>
        private class FileStreamRowData
        {
            /// <summary>
            /// The path for a given FileStream entity row.
            /// </summary>
            public string Path { get; set; }

            /// <summary>
            /// The transaction context for a given FileStream entity row.
            /// </summary>
            public byte[] Transaction { get; set; }
        }
    }
}
