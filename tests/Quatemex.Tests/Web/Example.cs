using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using Quatemex.Example.Hosting;

namespace Quatemex.Tests.Web
{
    /// <summary>
    /// The example application in its ASP.NET host, started once for the tests.
    /// </summary>
    public static class Example
    {
        private static readonly Lazy<ExampleHost> Host = new Lazy<ExampleHost>(() => ExampleHost.Create(Folder));

        /// <summary>
        /// The example's folder in the repository that holds the tests.
        /// </summary>
        public static string Folder
        {
            get
            {
                var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(folder.FullName, "Quatemex.slnx")))
                    folder = folder.Parent;
                return Path.Combine(folder.FullName, "example");
            }
        }

        public static ExampleResponse Send(string method, string path, string body = null, params string[] headers)
        {
            var request = new ExampleRequest { Method = method, Path = path, Body = Encoding.UTF8.GetBytes(body ?? string.Empty) };
            int query = path.IndexOf('?');
            if (query >= 0)
            {
                request.Path = path.Substring(0, query);
                request.Query = path.Substring(query + 1);
            }

            if (request.Body.Length > 0)
                request.Headers.Add(new KeyValuePair<string, string>("Content-Length", request.Body.Length.ToString()));

            for (int i = 0; i < headers.Length; i += 2)
                request.Headers.Add(new KeyValuePair<string, string>(headers[i], headers[i + 1]));

            return Host.Value.Process(request);
        }

        public static string Text(this ExampleResponse response)
        {
            Stream body = new MemoryStream(response.Body);
            if (response.Header("Content-Encoding") == "gzip")
                body = new GZipStream(body, CompressionMode.Decompress);
            else if (response.Header("Content-Encoding") == "deflate")
                body = new DeflateStream(body, CompressionMode.Decompress);

            using (var reader = new StreamReader(body))
                return reader.ReadToEnd();
        }
    }
}
