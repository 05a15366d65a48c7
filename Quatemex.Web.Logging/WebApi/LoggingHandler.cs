/*
 * Writes one log4net entry per request from the RequestInfo that the base delegating handler
 * supplies. It copies each request and response detail into logical thread context properties
 * under the same names the MVC logger uses, so both sources fill the same fields. It then writes
 * at the level that the RequestInfo names.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using Quatemex.Web.Handlers;
using Quatemex.Web.Models;

using log4net;
using log4net.Util;

namespace Quatemex.Web.Logging.WebApi
{
    public class LoggingHandler : RequestInfoDelegatingHandler
    {
        private readonly ILog _log;

        public LoggingHandler(ILog log)
        {
            _log = log;
        }

        protected override async Task ProcessRequestInfoAsync(RequestInfo requestInfo, CancellationToken cancellationToken)
        {
            // LogicalThreadContext properties flow across awaits and into the Task.Run work below,
            // which thread-bound properties would not.
            LogicalThreadContext.Properties["action"] = requestInfo.Action;
            LogicalThreadContext.Properties["controller"] = requestInfo.Controller;
            LogicalThreadContext.Properties["machine"] = requestInfo.Machine;
            LogicalThreadContext.Properties["referrer"] = requestInfo.Referrer;
            LogicalThreadContext.Properties["requestContentBody"] = requestInfo.RequestContentBody;
            LogicalThreadContext.Properties["requestContentType"] = requestInfo.RequestContentType;
            LogicalThreadContext.Properties["requestIp"] = requestInfo.RequestIp;
            LogicalThreadContext.Properties["requestMethod"] = requestInfo.RequestMethod;
            // Both timestamps are wrapped in DateTime2, matching the type the MVC logger stores
            // under the same keys.
            LogicalThreadContext.Properties["requestTimestamp"] = new Quatemex.Base.DateTime2(requestInfo.RequestTimestamp);
            LogicalThreadContext.Properties["requestUri"] = requestInfo.RequestUri;
            LogicalThreadContext.Properties["responseContentType"] = requestInfo.ResponseContentType;
            LogicalThreadContext.Properties["responseStatusCode"] = requestInfo.ResponseStatusCode;
            LogicalThreadContext.Properties["responseTimestamp"] = new Quatemex.Base.DateTime2(requestInfo.ResponseTimestamp);
            LogicalThreadContext.Properties["source"] = requestInfo.Source;
            LogicalThreadContext.Properties["user"] = requestInfo.User;
            LogicalThreadContext.Properties["userAgent"] = requestInfo.UserAgent;

            // Levels must match exactly in upper case; any other value, including lower-case names
            // or null, writes no entry.
            switch (requestInfo.Level)
            {
                case "DEBUG":
                    // If the token is already cancelled, the task never runs and the await throws,
                    // so no entry is written.
                    await Task.Run(() => _log.Debug(requestInfo.Message), cancellationToken);
                    break;

                case "INFO":
                    await Task.Run(() => _log.Info(requestInfo.Message), cancellationToken);
                    break;

                case "WARN":
                    await Task.Run(() => _log.Warn(requestInfo.Message), cancellationToken);
                    break;

                case "ERROR":
                    // ERROR entries use the exception message and exception rather than the
                    // Message field.
                    await Task.Run(() => _log.Error(requestInfo.ExceptionMessage, requestInfo.Exception), cancellationToken);
                    break;
            }
        }
    }
}
