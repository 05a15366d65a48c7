using System;
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using Quatemex.Web.Attributes;
using Quatemex.Web.Handlers;
using Quatemex.Web.Handlers.Compression;

namespace Quatemex.Example
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(RegisterWebApi);
            GlobalFilters.Filters.Add(new CustomHandleErrorAttribute { ExceptionType = typeof(InvalidOperationException) });
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }

        public static void RegisterWebApi(HttpConfiguration config)
        {
            config.MapHttpAttributeRoutes();
            config.MessageHandlers.Add(new CompressionHandler());
            config.MessageHandlers.Add(new DelegatingHandlerProxy<ServedByHandler>(new ExampleContainer()));
        }
    }
}
