using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Quatemex.Model.Context;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("Quatemex.Tests.Data.DatabaseTestsFirst", "Quatemex.Tests")]

namespace Quatemex.Tests.Data
{
    /// <summary>
    /// A test on SQL Server's stand-in, SQLite, whose native library is served for x64 only.
    /// </summary>
    public sealed class DatabaseFactAttribute : FactAttribute
    {
        public DatabaseFactAttribute()
        {
            if (RuntimeInformation.ProcessArchitecture != Architecture.X64)
                Skip = "SQLite's native library is served for x64 only";
        }
    }

    /// <summary>
    /// Under Mono the first use of System.Web's HttpUtility puts the web configuration in place of
    /// the tests' own, and Entity Framework keeps the connection strings it read before that; so
    /// the database tests run first.
    /// </summary>
    public sealed class DatabaseTestsFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections) =>
            testCollections.OrderBy(x => x.DisplayName.Contains(".Data.") ? 0 : 1).ThenBy(x => x.DisplayName);
    }

    /// <summary>
    /// Base of the database tests: the databases are files in a new temporary folder each run.
    /// </summary>
    public abstract class DatabaseTests
    {
        static DatabaseTests()
        {
            AppDomain.CurrentDomain.SetData("DataDirectory",
                Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "quatemex-tests-" + Guid.NewGuid())).FullName);
        }

        /// <summary>
        /// The declared type of a column as the context created its table; none when there is no
        /// such table.
        /// </summary>
        protected static string ColumnType(AuditableDbContext context, string table, string column) =>
            context.ExecuteRawQuery<string>("SELECT type FROM pragma_table_info(@p0) WHERE name = @p1", new object[] { table, column }).SingleOrDefault();
    }
}
