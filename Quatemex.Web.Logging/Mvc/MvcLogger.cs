/*
 * Logs one MVC request per call by writing request and response details into log4net thread
 * context properties and then writing an entry. A completed request is logged at INFO and an
 * exception at ERROR. Both Log overloads go through PrepareLog, which skips logging when the
 * controller, action and HTTP method match an excluded route. The request body is recorded only
 * for POST requests that are not in the body exclusion list. The request time comes from
 * SetRequestTimeStamp when it was called on this instance, and otherwise from the moment of
 * logging.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using Quatemex.Web.Helpers;

using log4net;
using log4net.Util;

using Newtonsoft.Json;

namespace Quatemex.Web.Logging.Mvc
{
    /// <summary>
    /// A route matches only when its controller, action and HTTP method all equal the request's,
    /// ignoring case. A route with a null controller or action never matches.
    /// </summary>
    public class LoggingRoute
    {
        public string Controller { get; set; }
        public string Action { get; set; }
        public string HttpMethod { get; set; }
    }

    public class MvcLogger
    {
        private readonly LoggingRoute[] _excludedBodyRoutes;
        private readonly LoggingRoute[] _excludedRoutes;
        private readonly ILog _logger;
        /// <summary>
        /// This value is never cleared, so once it is set it is reused by every later log call on
        /// this instance.
        /// </summary>
        private Quatemex.Base.DateTime2 _requestTimeStamp;

        public MvcLogger(ILog logger) : this(logger, new LoggingRoute[] { })
        {
        }

        public MvcLogger(ILog logger, LoggingRoute[] excludedRoutes) : this(logger, excludedRoutes, new LoggingRoute[] { })
        {
        }

        public MvcLogger(ILog logger, LoggingRoute[] excludedRoutes, LoggingRoute[] excludedBodyRoutes)
        {
            // Null route arrays become empty arrays, so the exclusion checks can run without null
            // guards.
            _logger = logger ?? throw new ArgumentNullException("logger");
            _excludedRoutes = excludedRoutes ?? new LoggingRoute[] { };
            _excludedBodyRoutes = excludedBodyRoutes ?? new LoggingRoute[] { };
        }

        public void SetRequestTimeStamp(DateTime requestTimeStamp)
        {
            _requestTimeStamp = new Quatemex.Base.DateTime2(requestTimeStamp);
        }

        /// <summary>
        /// The message is empty at INFO, because all details travel in the context properties along
        /// with the response's current status code.
        /// </summary>
        public void Log(ControllerContext context)
        {
            if (!PrepareLog(context, context.HttpContext.Response.StatusCode))
            {
                return;
            }

            _logger.Info("");
        }

        public void Log(ExceptionContext context)
        {
            // Wrapping the exception in an HttpException lets GetHttpCode derive a status code
            // from it, which is 500 unless the exception carries its own HTTP code.
            if (!PrepareLog(context, new HttpException(null, context.Exception).GetHttpCode()))
            {
                return;
            }

            _logger.Error(context.Exception.Message, context.Exception);
        }

        private bool PrepareLog(ControllerContext context, int statusCode)
        {
            // Action and controller are lower-cased here, and those lower-case forms are used for
            // both exclusion and logging.
            var action = context.RouteData.Values["action"].ToString().ToLower();
            var controller = context.RouteData.Values["controller"].ToString().ToLower();
            var httpMethod = context.HttpContext.Request.HttpMethod;

            // For example, a route with Controller "Home", Action "Index" and HttpMethod "get"
            // excludes a GET to home/index, because all three values are equal after lower-casing.
            if (_excludedRoutes.Any(x =>
            {
                if (x != null)
                {
                    if (x.Controller?.ToLower() == controller)
                    {
                        if (x.Action?.ToLower() == action)
                        {
                            return x.HttpMethod?.ToLower() == httpMethod?.ToLower();
                        }
                    }
                }

                return false;
            }))
            {
                return false;
            }

            // One timestamp serves as the response time and as the fallback request time, so the
            // two are equal when no request time was set.
            var now = DateTime.Now;
            ThreadContext.Properties["action"] = action;
            ThreadContext.Properties["controller"] = controller;
            ThreadContext.Properties["machine"] = Environment.MachineName;
            // A missing referrer is stored as an empty string rather than null.
            ThreadContext.Properties["referrer"] = context.HttpContext.Request.UrlReferrer?.ToString() ?? string.Empty;
            ThreadContext.Properties["requestContentBody"] = GetRequestContentBody(context, controller, action);
            ThreadContext.Properties["requestContentType"] = context.HttpContext.Request.ContentType;
            // The X-Forwarded-For value takes precedence over the direct client address whenever
            // it is present.
            ThreadContext.Properties["requestIp"] = context.HttpContext.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] ?? context.HttpContext.Request.UserHostAddress;
            ThreadContext.Properties["requestMethod"] = httpMethod;
            ThreadContext.Properties["requestTimestamp"] = _requestTimeStamp ?? new Quatemex.Base.DateTime2(now);
            ThreadContext.Properties["requestUri"] = context.HttpContext.Request.Url?.ToString();
            ThreadContext.Properties["responseContentType"] = context.HttpContext.Response.ContentType;
            ThreadContext.Properties["responseStatusCode"] = statusCode;
            ThreadContext.Properties["responseTimestamp"] = new Quatemex.Base.DateTime2(now);
            ThreadContext.Properties["source"] = "mvc";
            // The user name is read from HttpContext.Current, not from the context passed in.
            ThreadContext.Properties["user"] = HttpContext.Current.User.Identity.Name;
            ThreadContext.Properties["userAgent"] = context.HttpContext.Request.UserAgent;
            return true;
        }

        /// <summary>
        /// Returns an empty string when no body should be recorded. The method is virtual, so a
        /// subclass can change how the body is captured.
        /// </summary>
        protected virtual string GetRequestContentBody(ControllerContext context, string controller, string action)
        {
            // This comparison is exact and case-sensitive, so only "POST" leads to the body being
            // read.
            if (context.HttpContext.Request.HttpMethod != "POST")
            {
                return string.Empty;
            }

            if (_excludedBodyRoutes.Any(x =>
            {
                if (x != null)
                {
                    if (x.Controller?.ToLower() == controller?.ToLower())
                    {
                        if (x.Action?.ToLower() == action?.ToLower())
                        {
                            return x.HttpMethod?.ToLower() == context.HttpContext.Request.HttpMethod?.ToLower();
                        }
                    }
                }

                return false;
            }))
            {
                return string.Empty;
            }

            // ReadToString rewinds a seekable stream, so the whole body is read even if the stream
            // was already consumed.
            var content = context.HttpContext.Request.InputStream.ReadToString();

            // Form-encoded bodies are parsed into name/value pairs and stored as indented JSON,
            // while any other content type is stored as raw text.
            if (context.HttpContext.Request.ContentType.Contains("application/x-www-form-urlencoded"))
            {
                return JsonConvert.SerializeObject(QueryStringHelper.ParseQueryString(content), Formatting.Indented);
            }

            return content;
        }
    }
}
