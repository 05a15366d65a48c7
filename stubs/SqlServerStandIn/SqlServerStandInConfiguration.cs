// Stand-in for SQL Server, which no machine here has: an EF6 configuration that hands the
// contexts on to SQLite (System.Data.SQLite.EF6). Connection strings name the provider
// "System.Data.SQLite" and a database file.
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;

namespace SqlServerStandIn
{
    public class SqlServerStandInConfiguration : DbConfiguration
    {
        public const string ProviderName = "System.Data.SQLite";

        public SqlServerStandInConfiguration()
        {
            // SQLite's native log callback belongs to one application domain, and ASP.NET hosts run
            // a second one in the same process; SQLite then calls into the wrong one.
            Environment.SetEnvironmentVariable("No_SQLiteLog", "1");
            SetProviderFactory(ProviderName, SQLiteFactory.Instance);
            SetProviderServices(ProviderName, new SqlServerStandInProviderServices());
            // The netstandard build of SQLiteConnection names no provider factory.
            SetProviderFactoryResolver(new FactoryResolver());
            AddInterceptor(new TypedReaderInterceptor());
            SQLiteFunction.RegisterFunction(typeof(BigCountFunction));
        }

        private sealed class FactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                return connection is SQLiteConnection ? SQLiteFactory.Instance : DbProviderFactories.GetFactory(connection);
            }
        }
    }
}
