/*
 * Registers the exception-logging filter globally, so it runs for every action. It passes along
 * the route exclusion lists given at construction.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace Quatemex.Web.Logging.Mvc
{
    public class MvcExceptionLoggingAttributeProvider : IFilterProvider
    {
        private readonly LoggingRoute[] _excludedBodyRoutes;

        private readonly LoggingRoute[] _excludedRoutes;

        public MvcExceptionLoggingAttributeProvider(LoggingRoute[] excludedRoutes, LoggingRoute[] excludedBodyRoutes)
        {
            _excludedRoutes = excludedRoutes;
            _excludedBodyRoutes = excludedBodyRoutes;
        }

        public IEnumerable<Filter> GetFilters(ControllerContext controllerContext, ActionDescriptor actionDescriptor)
        {
            // Each call builds a new attribute, and so a new MvcLogger, with order 0 in global
            // scope.
            return new[] { new Filter(new MvcExceptionLoggingAttribute(_excludedRoutes, _excludedBodyRoutes), FilterScope.Global, 0) };
        }
    }
}
