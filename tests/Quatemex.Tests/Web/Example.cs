/*
 * Starts the example application under mono once, on first use, and sends it HTTP requests from
 * the tests. The lazy client reads the port from the executable's config, starts the process,
 * waits for its first line of output and then builds an HttpClient on the loopback address. Send
 * builds a request from a flat list of header name/value pairs and copies the reply into an
 * ExampleResponse. Text decodes the reply body and undoes gzip or deflate.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;
using Quatemex.Example.Hosting;

namespace Quatemex.Tests.Web
{
    /// <summary>
    /// The example application, started once for the tests as its README says, and called over
    /// HTTP on 127.0.0.1.
    /// </summary>
    public static class Example
    {
        /// <summary>
        /// Lazy, so the process starts on the first Send only and is then shared by every test;
        /// Lazy's default mode runs the factory once even if several first calls race.
        /// </summary>
        private static readonly Lazy<HttpClient> Client = new Lazy<HttpClient>(() =>
        {
            string exe = Path.Combine(Folder, "bin", "Quatemex.Example.exe");
            // The port comes from the add element whose key is Port; Single throws if there is
            // none or more than one.
            string port = XDocument.Load(exe + ".config").Descendants("add").Single(x => (string)x.Attribute("key") == "Port").Attribute("value").Value;
            var start = new ProcessStartInfo("mono", exe) { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // The process is kept both in the property and in a local that the unload handler
            // captures.
            var process = Process = Process.Start(start);
            // Kills the example when the test domain unloads, so it does not outlive the test run.
            AppDomain.CurrentDomain.DomainUnload += (s, e) => process.Kill();
            // Reading one line blocks until the example prints its first output, so no request is
            // sent before then.
            process.StandardOutput.ReadLine();
            // Redirects are not followed, so tests see redirect responses as they are sent.
            return new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri($"http://127.0.0.1:{port}/") };
        });

        /// <summary>
        /// The example's process, once the first call has started it.
        /// </summary>
        public static Process Process { get; private set; }

        /// <summary>
        /// The example's folder in the repository that holds the tests.
        /// </summary>
        public static string Folder
        {
            get
            {
                // Walks up from the test binaries to the folder holding Quatemex.slnx; if no
                // parent folder has it, Parent becomes null and the loop throws.
                var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(folder.FullName, "Quatemex.slnx")))
                    folder = folder.Parent;
                return Path.Combine(folder.FullName, "example");
            }
        }

        public static ExampleResponse Send(string method, string path, string body = null, params string[] headers)
        {
            // The path is made relative so it resolves against BaseAddress.
            var request = new HttpRequestMessage(new HttpMethod(method), path.TrimStart('/'));
            if (body != null)
                request.Content = new ByteArrayContent(Encoding.UTF8.GetBytes(body));
            // Headers come as name/value pairs; a name the request headers reject, such as
            // Content-Type, goes to the content headers, which throws when there is no body and so
            // no content.
            for (int i = 0; i < headers.Length; i += 2)
            {
                if (!request.Headers.TryAddWithoutValidation(headers[i], headers[i + 1]))
                    request.Content.Headers.TryAddWithoutValidation(headers[i], headers[i + 1]);
            }

            // Blocks on the result because the tests are synchronous.
            var reply = Client.Value.SendAsync(request).Result;
            var response = new ExampleResponse { Status = (int)reply.StatusCode, Body = reply.Content.ReadAsByteArrayAsync().Result };
            // Response and content headers are merged, and several values for one name are joined
            // with a comma.
            foreach (var header in reply.Headers.Concat(reply.Content.Headers))
                response.Headers.Add(new KeyValuePair<string, string>(header.Key, string.Join(", ", header.Value)));
            return response;
        }

        public static string Text(this ExampleResponse response)
        {
            Stream body = new MemoryStream(response.Body);
            // The decompressor is chosen from Content-Encoding; any other value reads the raw
            // bytes.
            if (response.Header("Content-Encoding") == "gzip")
                body = new GZipStream(body, CompressionMode.Decompress);
            else if (response.Header("Content-Encoding") == "deflate")
                body = new DeflateStream(body, CompressionMode.Decompress);

            using (var reader = new StreamReader(body))
                return reader.ReadToEnd();
        }
    }
}
