using System.Configuration;
using System.Data.SQLite;
using Quatemex.Logging.Appenders;

namespace Quatemex.Example
{
    /// <summary>
    /// The log database of the example: the log context's connection string, on SQLite.
    /// </summary>
    public class LogDatabaseOptions : IDatabaseAppenderOptions
    {
        public string ConnectionString => ConfigurationManager.ConnectionStrings["PanzerknackerLogContext"].ConnectionString;

        public string ConnectionType => typeof(SQLiteConnection).AssemblyQualifiedName;
    }
}
