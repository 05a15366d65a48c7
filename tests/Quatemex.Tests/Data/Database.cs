using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
    /// Base of the database tests: the databases are files in a new temporary folder each run.
    /// </summary>
    public abstract class DatabaseTests
    {
        static DatabaseTests()
        {
            AppDomain.CurrentDomain.SetData("DataDirectory",
                Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "quatemex-tests-" + Guid.NewGuid())).FullName);
        }
    }
}
