/*
 * Runs the example as a console web server. An HttpListener accepts requests one at a time on the
 * main thread and hands each one to a task. That task copies the request into an ExampleRequest,
 * passes it to the ASP.NET host, and writes the returned status, headers and body back to the
 * client.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Quatemex.Example.Hosting;

namespace Quatemex.Example
{
    /// <summary>
    /// Serves the example application over HTTP on 127.0.0.1, at the port of the Port setting.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // The assembly sits in the application's bin folder, so the parent of its folder is
            // the application root that ExampleHost.Create receives.
            string appPath = Path.GetDirectoryName(Path.GetDirectoryName(typeof(Program).Assembly.Location));
            var host = ExampleHost.Create(appPath);
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{ConfigurationManager.AppSettings["Port"]}/");
            listener.Start();
            Console.WriteLine("Listening on " + listener.Prefixes.Single());

            while (true)
            {
                var context = listener.GetContext();
                // Each request runs on the thread pool, so a slow request does not hold up
                // GetContext. A request that fails is written to standard error, and the loop
                // keeps running.
                Task.Run(() => Serve(host, context)).ContinueWith(t => Console.Error.WriteLine(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
            }
        }

        private static void Serve(ExampleHost host, HttpListenerContext context)
        {
            var body = new MemoryStream();
            // The whole body is read into memory first, because the worker request hands ASP.NET a
            // body that is already fully loaded.
            context.Request.InputStream.CopyTo(body);
            var request = new ExampleRequest
            {
                Method = context.Request.HttpMethod,
                Path = context.Request.Url.AbsolutePath,
                Query = context.Request.Url.Query.TrimStart('?'),
                Body = body.ToArray(),
                RemoteAddress = context.Request.RemoteEndPoint?.Address.ToString()
            };
            foreach (string name in context.Request.Headers)
                request.Headers.Add(new System.Collections.Generic.KeyValuePair<string, string>(name, context.Request.Headers[name]));

            var response = host.Process(request);
            context.Response.StatusCode = response.Status;
            // HttpListener sets its own framing for the body written below, so these two headers
            // from ASP.NET are not copied.
            foreach (var header in response.Headers.Where(x => x.Key != "Content-Length" && x.Key != "Transfer-Encoding"))
                context.Response.AddHeader(header.Key, header.Value);
            context.Response.OutputStream.Write(response.Body, 0, response.Body.Length);
            context.Response.Close();
        }
    }
}
