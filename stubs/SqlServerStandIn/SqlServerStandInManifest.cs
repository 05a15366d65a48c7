// Stand-in for SQL Server, which no machine here has: SQLite's provider manifest, which also
// knows the SQL Server column types that the models name, such as datetime2, date and numeric,
// and those of the types SQLite has none for (TimeSpan, spatial), taken from EF's own SQL
// Server manifest.
using System;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.SqlServer;
using System.Linq;

namespace SqlServerStandIn
{
    internal sealed class SqlServerStandInManifest : DbProviderManifest
    {
        private static readonly DbProviderManifest SqlServer = SqlProviderServices.Instance.GetProviderManifest("2008");

        public SqlServerStandInManifest(DbProviderManifest sqlite)
        {
            SQLite = sqlite;
        }

        public DbProviderManifest SQLite { get; }

        public override string NamespaceName => SQLite.NamespaceName;

        public override ReadOnlyCollection<PrimitiveType> GetStoreTypes()
        {
            var own = SQLite.GetStoreTypes();
            return own.Concat(SqlServer.GetStoreTypes()
                    .Where(t => own.All(o => o.Name != t.Name)))
                .ToList().AsReadOnly();
        }

        public override ReadOnlyCollection<EdmFunction> GetStoreFunctions() => SQLite.GetStoreFunctions();

        public override ReadOnlyCollection<FacetDescription> GetFacetDescriptions(EdmType edmType) => For(edmType).GetFacetDescriptions(edmType);

        public override TypeUsage GetEdmType(TypeUsage storeType) => For(storeType.EdmType).GetEdmType(storeType);

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            try
            {
                return SQLite.GetStoreType(edmType);
            }
            catch (NotSupportedException)
            {
                // SQLite has no store type for TimeSpan or the spatial types; SQL Server's stand in.
                return SqlServer.GetStoreType(edmType);
            }
        }

        protected override System.Xml.XmlReader GetDbInformation(string informationType) => SQLite.GetInformation(informationType);

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter) => SQLite.SupportsEscapingLikeArgument(out escapeCharacter);

        public override string EscapeLikeArgument(string argument) => SQLite.EscapeLikeArgument(argument);

        private DbProviderManifest For(EdmType type) => type.NamespaceName == SqlServer.NamespaceName ? SqlServer : SQLite;
    }
}
