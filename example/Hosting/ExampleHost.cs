using System;
using System.Web;
using System.Web.Hosting;

namespace Quatemex.Example.Hosting
{
    /// <summary>
    /// The example application inside its own ASP.NET application domain.
    /// </summary>
    public class ExampleHost : MarshalByRefObject
    {
        /// <summary>
        /// Starts ASP.NET for the application in appPath, whose bin/ holds this assembly.
        /// </summary>
        public static ExampleHost Create(string appPath)
        {
            return (ExampleHost)ApplicationHost.CreateApplicationHost(typeof(ExampleHost), "/", appPath);
        }

        public ExampleResponse Process(ExampleRequest request)
        {
            var workerRequest = new ExampleWorkerRequest(request);
            HttpRuntime.ProcessRequest(workerRequest);
            workerRequest.Done.Wait();
            return workerRequest.Response;
        }

        public override object InitializeLifetimeService() => null;
    }
}
