/*
 * Builds a log4net logger that writes to both a database appender and the trace output. The static
 * constructor sets up the trace appender once with a fixed pattern layout. GetLogger attaches both
 * appenders to the logger named after this class and marks the repository as configured, so it can
 * log without separate configuration.
 */
using System.Reflection;

using Quatemex.Logging.Appenders;

using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace Quatemex.Web.Logging
{
    public static class DefaultLoggingHelper
    {
        private static DatabaseAppender _databaseAppender;
        private static readonly TraceAppender TraceAppender;

        static DefaultLoggingHelper()
        {
            PatternLayout layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
            TraceAppender = new TraceAppender { Layout = layout };

            // The layout and the appender only take effect after their options are activated,
            // which must happen after their properties are set.
            layout.ActivateOptions();
            TraceAppender.ActivateOptions();
        }

        public static ILog GetLogger(IDatabaseAppenderOptions options)
        {
            // Only the first call's options are used; later calls reuse the same database appender
            // and ignore their options.
            _databaseAppender = _databaseAppender ?? new DatabaseAppender(options);

            ILog outputLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            Logger logger = (Logger)outputLog.Logger;

            logger.AddAppender(_databaseAppender);
            logger.AddAppender(TraceAppender);
            logger.Repository.Configured = true;

            return outputLog;
        }
    }
}
