/*
 * Sets up the example application when it starts. It prepares the log database and makes a log4net
 * logger available through MVC's resolver. It then adds MVC logging filters with route exclusions,
 * configures Web API with its logging, compression and proxy handlers, and finally adds MVC error
 * handling and the default route.
 */
using System;
using System.IO;
using log4net;
using Quatemex.Data.Panzerknacker.Log.Context;
using Quatemex.Web.Logging;
using Quatemex.Web.Logging.Mvc;
using Quatemex.Web.Logging.WebApi;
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
        /// <summary>
        /// The folder of the example's log database.
        /// </summary>
        public static readonly string DataDirectory = Path.Combine(Path.GetTempPath(), "quatemex-example");

        protected void Application_Start()
        {
            // A connection string that names |DataDirectory| resolves to this value, so the folder
            // must exist and the value must be set before the log context first connects.
            AppDomain.CurrentDomain.SetData("DataDirectory", Directory.CreateDirectory(DataDirectory).FullName);
            using (var context = new PanzerknackerLogContext())
                context.Database.Initialize(false);

            ILog log = DefaultLoggingHelper.GetLogger(new LogDatabaseOptions());
            // The resolver answers only for ILog and returns no other services, so MVC falls back
            // to its own defaults for everything else.
            DependencyResolver.SetResolver(type => type == typeof(ILog) ? log : null, type => new object[0]);
            // MvcLogger reads HttpContext.Current, which Mono's ASP.NET does not restore after an
            // await, so the async download is not logged here.
            var excludedRoutes = new[]
            {
                new LoggingRoute { Controller = "Home", Action = "DataNet", HttpMethod = "GET" },
                new LoggingRoute { Controller = "Home", Action = "DownloadAsync", HttpMethod = "GET" }
            };
            var excludedBodyRoutes = new[] { new LoggingRoute { Controller = "Home", Action = "Echo", HttpMethod = "POST" } };
            FilterProviders.Providers.Add(new MvcLoggingFilterAttributeProvider(excludedRoutes, excludedBodyRoutes));
            FilterProviders.Providers.Add(new MvcExceptionLoggingAttributeProvider(excludedRoutes, excludedBodyRoutes));

            GlobalConfiguration.Configure(config =>
            {
                RegisterWebApi(config);
                // Inserted at index 0 so that LoggingHandler is the outermost handler and sees
                // every request before the compression and proxy handlers that RegisterWebApi
                // added.
                config.MessageHandlers.Insert(0, new LoggingHandler(log));
            });
            GlobalFilters.Filters.Add(new CustomHandleErrorAttribute());
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }

        public static void RegisterWebApi(HttpConfiguration config)
        {
            // Maps attribute routes such as those on FilesController.
            config.MapHttpAttributeRoutes();
            config.MessageHandlers.Add(new CompressionHandler());
            config.MessageHandlers.Add(new DelegatingHandlerProxy<ServedByHandler>(new ExampleContainer()));
        }
    }
}
