namespace Quatemex.Logging.Appenders
{
    /// <summary>
    /// What DatabaseAppender needs to reach the log database.
    /// </summary>
    public interface IDatabaseAppenderOptions
    {
        string ConnectionString { get; }

        /// <summary>
        /// Assembly-qualified type name of the ADO.NET connection, for example
        /// "System.Data.SqlClient.SqlConnection, System.Data".
        /// </summary>
        string ConnectionType { get; }
    }
}
