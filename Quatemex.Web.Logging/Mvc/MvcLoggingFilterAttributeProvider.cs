/*
 * Registers the action-logging filter globally, so every action and result is logged. It passes
 * along the route exclusion lists given at construction.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace Quatemex.Web.Logging.Mvc
{
    public class MvcLoggingFilterAttributeProvider : IFilterProvider
    {
        private readonly LoggingRoute[] _excludedRoutes;

        private readonly LoggingRoute[] _excludedBodyRoutes;

        public MvcLoggingFilterAttributeProvider(LoggingRoute[] excludedRoutes, LoggingRoute[] excludedBodyRoutes)
        {
            _excludedRoutes = excludedRoutes;
            _excludedBodyRoutes = excludedBodyRoutes;
        }

        public IEnumerable<Filter> GetFilters(ControllerContext controllerContext, ActionDescriptor actionDescriptor)
        {
            // Each call builds a new attribute, so the request time that attribute stores belongs
            // to that one instance.
            return new[] { new Filter(new MvcLoggingFilterAttribute(_excludedRoutes, _excludedBodyRoutes), FilterScope.Global, 0) };
        }
    }
}
