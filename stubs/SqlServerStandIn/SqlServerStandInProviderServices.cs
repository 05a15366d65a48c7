// Stand-in for SQL Server, which no machine here has: SQLite's EF6 provider services with two
// additions, a manifest that also knows the SQL Server column types the models name, and the
// creation of the model's tables when EF creates the database.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    internal sealed class SqlServerStandInProviderServices : DbProviderServices
    {
        private static readonly DbProviderServices SQLite =
            (DbProviderServices)((IServiceProvider)SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices));

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return SQLite.GetProviderManifestToken(connection);
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new SqlServerStandInManifest(SQLite.GetProviderManifest(manifestToken));
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return SQLite.CreateCommandDefinition(((SqlServerStandInManifest)providerManifest).SQLite, commandTree);
        }

        public override DbCommandDefinition CreateCommandDefinition(DbCommand prototype)
        {
            return SQLite.CreateCommandDefinition(prototype);
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            // SQLite creates the file on open, so a database exists once it has tables.
            return Convert.ToInt64(Run(connection, "SELECT count(*) FROM sqlite_master WHERE type = 'table'", true)) > 0;
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            Run(connection, DbCreateDatabaseScript(null, storeItemCollection), false);
        }

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            var script = new StringBuilder();

            foreach (var set in storeItemCollection.GetItems<EntityContainer>().SelectMany(x => x.BaseEntitySets).OfType<EntitySet>())
            {
                var keys = set.ElementType.KeyMembers;
                // A single generated integer key becomes SQLite's row id, which numbers new rows.
                // Computed columns, which SQL Server fills, get an empty text here.
                bool rowId = keys.Count == 1 && ((EdmProperty)keys[0]).IsStoreGeneratedIdentity;
                var columns = set.ElementType.Properties.Select(p =>
                    $"[{p.Name}] {(rowId && keys.Contains(p) ? "integer PRIMARY KEY" : p.TypeName)}" +
                    (p.Nullable ? "" : p.IsStoreGeneratedComputed ? " NOT NULL DEFAULT ''" : " NOT NULL")).ToList();

                if (!rowId)
                    columns.Add($"PRIMARY KEY ({string.Join(", ", keys.Select(k => "[" + k.Name + "]"))})");

                script.AppendLine($"CREATE TABLE [{set.Table ?? set.Name}] ({string.Join(", ", columns)});");
            }

            return script.ToString();
        }

        private static object Run(DbConnection connection, string sql, bool scalar)
        {
            var sqlite = (SQLiteConnection)connection;
            bool open = sqlite.State == System.Data.ConnectionState.Open;

            if (!open)
                sqlite.Open();

            try
            {
                using (var command = new SQLiteCommand(sql, sqlite))
                    return scalar ? command.ExecuteScalar() : command.ExecuteNonQuery();
            }
            finally
            {
                if (!open)
                    sqlite.Close();
            }
        }
    }
}
