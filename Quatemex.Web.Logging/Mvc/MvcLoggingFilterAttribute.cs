using System;
using System.Web.Mvc;

using log4net;

namespace Quatemex.Web.Logging.Mvc
{
    /// <summary>
    /// Logs every completed action at INFO. The request time is set before the action and read
    /// after its result on the same instance.
    /// </summary>
    public sealed class MvcLoggingFilterAttribute : ActionFilterAttribute
    {
        private readonly MvcLogger _mvcLogger;

        public MvcLoggingFilterAttribute(LoggingRoute[] excludedRoutes, LoggingRoute[] excludedBodyRoutes)
        {
            _mvcLogger = new MvcLogger(DependencyResolver.Current.GetService<ILog>(), excludedRoutes, excludedBodyRoutes);
        }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // Local time, same clock as the response timestamp in MvcLogger.
            _mvcLogger.SetRequestTimeStamp(DateTime.Now);
            base.OnActionExecuting(filterContext);
        }

        public override void OnActionExecuted(ActionExecutedContext context)
        {
            // A failed action runs no result, so it is logged here.
            if (context.Exception != null)
                _mvcLogger.Log(context);
        }

        public override void OnResultExecuted(ResultExecutedContext context)
        {
            // The result has set the status code and content type by now.
            _mvcLogger.Log(context);
        }
    }
}
