/*
 * An MVC error filter that logs unhandled action exceptions and then passes them to the base error
 * handling. It logs through an MvcLogger built from the ILog that the current dependency resolver
 * provides.
 */
using System;
using System.Web.Mvc;

using Quatemex.Web.Attributes;

using log4net;

namespace Quatemex.Web.Logging.Mvc
{
    public sealed class MvcExceptionLoggingAttribute : CustomHandleErrorAttribute
    {
        private readonly MvcLogger _mvcLogger;

        public MvcExceptionLoggingAttribute(LoggingRoute[] excludedRoutes, LoggingRoute[] excludedBodyRoutes)
        {
            _mvcLogger = new MvcLogger(DependencyResolver.Current.GetService<ILog>(), excludedRoutes, excludedBodyRoutes);
        }

        public override void OnException(ExceptionContext filterContext)
        {
            // Cancelled operations are not logged, but they still get the base error handling.
            if (filterContext.Exception is OperationCanceledException)
            {
                base.OnException(filterContext);
                return;
            }

            _mvcLogger.Log(filterContext);
            base.OnException(filterContext);
        }
    }
}
