/*
 * Builds two log4net AdoNetAppenders at construction, one per table, and forwards each event to
 * one of them. Both share the request columns and then add their own. Each appender's INSERT is
 * generated from its own parameter list, so the names and order of columns and values always
 * agree.
 */
using System;
using System.Linq;

using log4net.Appender;
using log4net.Core;
using log4net.Layout;

namespace Quatemex.Logging.Appenders
{
    /// <summary>
    /// Writes each event as one row of the log database: events that carry an exception into
    /// ErrorLog, the others into Log. The columns are filled from the context properties that
    /// MvcLogger and LoggingHandler set.
    /// </summary>
    public class DatabaseAppender : AppenderSkeleton
    {
        private static readonly string[] RequestColumns =
        {
            "source", "controller", "action", "machine", "referrer", "requestIp", "requestContentType",
            "requestContentBody", "requestUri", "requestMethod", "user", "userAgent"
        };

        private readonly AdoNetAppender _log;
        private readonly AdoNetAppender _errorLog;

        public DatabaseAppender(IDatabaseAppenderOptions options)
        {
            _log = CreateAppender(options, "Log",
                Property("requestTimestamp", true), Property("responseContentType", false),
                Property("responseStatusCode", false), Property("responseTimestamp", true));
            _errorLog = CreateAppender(options, "ErrorLog",
                Parameter("Date", new RawTimeStampLayout()),
                Parameter("ExceptionMessage", new ExceptionLayout(e => e.Message)),
                Parameter("ExceptionStackTrace", new ExceptionLayout(e => e.StackTrace)),
                Parameter("ExceptionType", new ExceptionLayout(e => e.GetType().FullName)));
        }

        protected override void Append(LoggingEvent loggingEvent)
        {
            (loggingEvent.ExceptionObject != null ? _errorLog : _log).DoAppend(loggingEvent);
        }

        /// <summary>
        /// Each inner appender was activated on its own, so each one has to be closed here to
        /// release its connection.
        /// </summary>
        protected override void OnClose()
        {
            _log.Close();
            _errorLog.Close();
        }

        private static AdoNetAppender CreateAppender(IDatabaseAppenderOptions options, string table,
            params AdoNetAppenderParameter[] columns)
        {
            // The request columns come first, then the table's own columns. The same list drives
            // both the column list and the VALUES list, so their order always matches.
            var parameters = RequestColumns.Select(x => Property(x, false)).Concat(columns).ToList();
            // BufferSize 1 writes each event as it arrives instead of batching events. For the Log
            // table the text becomes INSERT INTO [Log] ([Source], [Controller], …) VALUES
            // (@Source, @Controller, …), where Substring(1) drops the @ to give the column name.
            var appender = new AdoNetAppender
            {
                ConnectionString = options.ConnectionString,
                ConnectionType = options.ConnectionType,
                BufferSize = 1,
                CommandText = $"INSERT INTO [{table}] ({string.Join(", ", parameters.Select(x => "[" + x.ParameterName.Substring(1) + "]"))}) " +
                              $"VALUES ({string.Join(", ", parameters.Select(x => x.ParameterName))})"
            };
            parameters.ForEach(appender.AddParameter);
            // ActivateOptions has to run after every setting and parameter is in place, because
            // log4net only applies them then.
            appender.ActivateOptions();
            return appender;
        }

        /// <summary>
        /// A context property as a column of the same name. Timestamps are DateTime2 values and are
        /// written as their text.
        /// </summary>
        private static AdoNetAppenderParameter Property(string name, bool asText)
        {
            // With asText, the property is rendered to its string through a PatternLayout.
            // Otherwise, RawPropertyLayout passes the property object as it is, or null when the
            // property is absent.
            IRawLayout layout = asText
                ? new Layout2RawLayoutAdapter(new PatternLayout("%property{" + name + "}"))
                : (IRawLayout)new RawPropertyLayout { Key = name };
            return Parameter(char.ToUpper(name[0]) + name.Substring(1), layout);
        }

        private static AdoNetAppenderParameter Parameter(string column, IRawLayout layout)
        {
            return new AdoNetAppenderParameter { ParameterName = "@" + column, Layout = layout };
        }

        /// <summary>
        /// Raw layout that reads one value from the event's exception. It is used only for
        /// ErrorLog, which Append chooses only when ExceptionObject is not null.
        /// </summary>
        private sealed class ExceptionLayout : IRawLayout
        {
            private readonly Func<Exception, string> _value;

            public ExceptionLayout(Func<Exception, string> value)
            {
                _value = value;
            }

            public object Format(LoggingEvent loggingEvent) => _value(loggingEvent.ExceptionObject);
        }
    }
}
