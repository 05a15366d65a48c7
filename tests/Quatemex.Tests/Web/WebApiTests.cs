/*
 * Checks the Web API pieces in process: the example's Web API registration runs on an HttpServer
 * behind an HttpClient, optionally with one delegating handler in front of it. RulesController
 * adds actions for cases the example's own controllers do not reach. The tests cover compression
 * and decompression handlers, ranged file results, two exception filter attributes that map
 * exception types to responses, RequireHttps, and the request info handler that describes each
 * call. Get sends a GET with header pairs added without validation and blocks for the response.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using Quatemex.Example;
using Quatemex.Web.Attributes;
using Quatemex.Web.Handlers;
using Quatemex.Web.Handlers.Compression;
using Quatemex.Web.Models;
using Quatemex.Web.Results;
using Xunit;

namespace Quatemex.Tests.Web
{
    public class WebApiTests
    {
        /// <summary>
        /// Actions for the rules that the example's own actions do not reach.
        /// </summary>
        public class RulesController : ApiController
        {
            /// <summary>
            /// Accepts both GET and POST, so the test can show reads redirected and writes refused.
            /// </summary>
            [HttpGet, HttpPost, Route("rules/https"), Quatemex.Web.Attributes.RequireHttps]
            public string Https() => "secure";

            /// <summary>
            /// Null bytes; the test expects this result to answer 400.
            /// </summary>
            [HttpGet, Route("rules/nobytes")]
            public IHttpActionResult NoBytes() => new ByteArrayResult(null);

            /// <summary>
            /// The body has no content type, so the captured ResponseContentType is null.
            /// </summary>
            [HttpGet, Route("rules/untyped")]
            public HttpResponseMessage Untyped() => new HttpResponseMessage { Content = new ByteArrayContent(new byte[0]) };

            /// <summary>
            /// Throws the exception stored under kind; an unknown kind throws KeyNotFoundException
            /// from the lookup.
            /// </summary>
            [HttpGet, Route("rules/generic/{kind}"), GenericRules]
            public string Generic(string kind) => throw Exceptions[kind];

            [HttpGet, Route("rules/unhandled/{kind}"), UnhandledRules]
            public string Unhandled(string kind) => throw Exceptions[kind];

            /// <summary>
            /// Shared instances thrown by both filtered actions: FileNotFoundException derives from
            /// IOException, format wraps an inner exception, and lines has a line break in its
            /// message.
            /// </summary>
            private static readonly Dictionary<string, Exception> Exceptions = new Dictionary<string, Exception>
            {
                { "io", new IOException("io") },
                { "derived", new FileNotFoundException("derived") },
                { "argument", new ArgumentException("argument") },
                { "format", new FormatException("outer", new InvalidOperationException("inner")) },
                { "timeout", new TimeoutException("timeout") },
                { "lines", new NotSupportedException("one\r\ntwo") }
            };

            private sealed class GenericRulesAttribute : GenericExceptionFilterAttribute
            {
                /// <summary>
                /// IOException maps to 409, the ArgumentException handler returns no response, and
                /// the FormatException handler throws; the tests show that only the first of these
                /// changes the 500 outcome.
                /// </summary>
                public GenericRulesAttribute()
                {
                    AddExceptionHandler<IOException>((context, ex) => new HttpResponseMessage(HttpStatusCode.Conflict));
                    AddExceptionHandler<ArgumentException>((context, ex) => null);
                    AddExceptionHandler<FormatException>((context, ex) => throw new InvalidOperationException("handler failed"));
                }
            }

            private sealed class UnhandledRulesAttribute : UnhandledExceptionFilterAttribute
            {
                public UnhandledRulesAttribute()
                {
                    // ArgumentException becomes 400; FormatException gets a 410 response built
                    // from the message of the exception that the delegate receives.
                    Register<ArgumentException>(HttpStatusCode.BadRequest);
                    Register<FormatException>((ex, request) => request.CreateResponse(HttpStatusCode.Gone, ex.Message));
                    // Register returns the filter, so the chained Unregister removes the timeout
                    // rule again and a timeout falls back to 500.
                    Register<TimeoutException>(HttpStatusCode.RequestTimeout).Unregister<TimeoutException>();
                }
            }
        }

        /// <summary>
        /// Uses a new configuration; the other overload lets the caller keep the configuration to
        /// look up route data.
        /// </summary>
        private static HttpClient Client(HttpMessageHandler first = null) => Client(new HttpConfiguration(), first);

        private static HttpClient Client(HttpConfiguration config, HttpMessageHandler first)
        {
            MvcApplication.RegisterWebApi(config);
            var server = new HttpServer(config);
            // A delegating handler in front gets the server as its inner handler; otherwise the
            // client talks to the server directly.
            if (first is DelegatingHandler handler)
                handler.InnerHandler = server;
            return new HttpClient(first ?? server) { BaseAddress = new Uri("http://localhost/") };
        }

        private static HttpResponseMessage Get(HttpClient client, string path, params string[] headers)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, path);
            // Pairs of name and value; an odd count throws when the last value is read.
            for (int i = 0; i < headers.Length; i += 2)
                request.Headers.TryAddWithoutValidation(headers[i], headers[i + 1]);
            return client.SendAsync(request).Result;
        }

        [Fact]
        public void CompressionFollowsTheFirstAcceptedEncodingAndDecompressionUndoesIt()
        {
            var client = Client();
            var gzip = Get(client, "api/files/bytes", "Accept-Encoding", "gzip");
            Assert.Equal("gzip", gzip.Content.Headers.ContentEncoding.Single());
            // Served-by header added by the pipeline alongside the compression.
            Assert.Equal("container", gzip.Headers.GetValues("X-Served-By").Single());
            Assert.NotEqual("0123456789", gzip.Content.ReadAsStringAsync().Result);

            // Only the first listed encoding counts: deflate, gzip gives deflate, and br, gzip
            // gives no compression even though gzip is listed.
            Assert.Equal("deflate", Get(client, "api/files/bytes", "Accept-Encoding", "deflate, gzip").Content.Headers.ContentEncoding.Single());
            Assert.Empty(Get(client, "api/files/bytes", "Accept-Encoding", "br, gzip").Content.Headers.ContentEncoding);
            Assert.Equal("0123456789", Get(client, "api/files/bytes", "Accept-Encoding", "br, gzip").Content.ReadAsStringAsync().Result);

            // The decompression handler in front undoes either encoding and keeps the original
            // media type.
            var decompressing = Client(new DecompressionHandler());
            foreach (var encoding in new[] { "gzip", "deflate" })
            {
                var response = Get(decompressing, "api/files/bytes", "Accept-Encoding", encoding);
                Assert.Equal("0123456789", response.Content.ReadAsStringAsync().Result);
                Assert.Equal("application/octet-stream", response.Content.Headers.ContentType.MediaType);
            }
        }

        [Fact]
        public void FileResultAnswersRanges()
        {
            var client = Client();
            // Ranges are inclusive: bytes 2 to 4 of the ten digits give 234 with 206.
            var part = Get(client, "api/files/digits", "Range", "bytes=2-4");
            Assert.Equal(HttpStatusCode.PartialContent, part.StatusCode);
            Assert.Equal("234", part.Content.ReadAsStringAsync().Result);

            // An open-ended range is still partial, while a range covering all ten bytes is
            // answered as a plain 200.
            Assert.Equal(HttpStatusCode.PartialContent, Get(client, "api/files/digits", "Range", "bytes=0-").StatusCode);
            var whole = Get(client, "api/files/digits", "Range", "bytes=0-9");
            Assert.Equal(HttpStatusCode.OK, whole.StatusCode);
            Assert.Equal("0123456789", whole.Content.ReadAsStringAsync().Result);

            // A range beyond the ten bytes gives 416, and no Range header returns the whole file.
            Assert.Equal(HttpStatusCode.RequestedRangeNotSatisfiable, Get(client, "api/files/digits", "Range", "bytes=20-30").StatusCode);
            Assert.Equal("0123456789", Get(client, "api/files/digits").Content.ReadAsStringAsync().Result);
            Assert.Equal(HttpStatusCode.BadRequest, Get(client, "rules/nobytes").StatusCode);
        }

        [Fact]
        public void ExceptionFiltersMapExactTypesToResponses()
        {
            var client = Client();
            // The example's own filters map a missing file to 404 and a locked one to 409.
            Assert.Equal(HttpStatusCode.NotFound, Get(client, "api/files/missing").StatusCode);
            Assert.Equal(HttpStatusCode.Conflict, Get(client, "api/files/locked").StatusCode);

            Assert.Equal(HttpStatusCode.Conflict, Get(client, "rules/generic/io").StatusCode);
            // Handlers match the exact type only, so the derived IOException is not handled; a
            // null response and a throwing handler also leave 500.
            Assert.Equal(HttpStatusCode.InternalServerError, Get(client, "rules/generic/derived").StatusCode);
            Assert.Equal(HttpStatusCode.InternalServerError, Get(client, "rules/generic/argument").StatusCode);
            Assert.Equal(HttpStatusCode.InternalServerError, Get(client, "rules/generic/format").StatusCode);

            var badRequest = Get(client, "rules/unhandled/argument");
            Assert.Equal(HttpStatusCode.BadRequest, badRequest.StatusCode);
            // The exception message becomes the reason phrase.
            Assert.Equal("argument", badRequest.ReasonPhrase);
            var gone = Get(client, "rules/unhandled/format");
            Assert.Equal(HttpStatusCode.Gone, gone.StatusCode);
            // The body holds the inner exception's message, although the rule was registered for
            // the outer FormatException.
            Assert.Equal("\"inner\"", gone.Content.ReadAsStringAsync().Result);
            Assert.Equal(HttpStatusCode.InternalServerError, Get(client, "rules/unhandled/timeout").StatusCode);
            Assert.Equal(HttpStatusCode.InternalServerError, Get(client, "rules/unhandled/io").StatusCode);
            var lines = Get(client, "rules/unhandled/lines");
            Assert.Equal(HttpStatusCode.InternalServerError, lines.StatusCode);
            // The line break is removed from the message before it becomes the reason phrase.
            Assert.Equal("onetwo", lines.ReasonPhrase);
        }

        [Fact]
        public void RequireHttpsRedirectsReadsAndForbidsWrites()
        {
            var client = Client();
            // A GET over http is redirected with 302 to the same path on https, a POST is refused
            // with 403, and an https request passes.
            var redirect = Get(client, "rules/https");
            Assert.Equal(HttpStatusCode.Found, redirect.StatusCode);
            Assert.Equal("https://localhost/rules/https", redirect.Headers.Location.ToString());
            Assert.Equal(HttpStatusCode.Forbidden, client.PostAsync("rules/https", new StringContent("")).Result.StatusCode);
            Assert.Equal(HttpStatusCode.OK, Get(client, "https://localhost/rules/https").StatusCode);
        }

        /// <summary>
        /// Records every RequestInfo in memory instead of writing it anywhere.
        /// </summary>
        private sealed class CapturingHandler : RequestInfoDelegatingHandler
        {
            public List<RequestInfo> Infos { get; } = new List<RequestInfo>();

            protected override Task ProcessRequestInfoAsync(RequestInfo requestInfo, CancellationToken cancellationToken)
            {
                Infos.Add(requestInfo);
                return Task.FromResult(0);
            }
        }

        /// <summary>
        /// Stands in for the ASP.NET request that the handler reads: content type, server variables
        /// and a fixed host address.
        /// </summary>
        internal sealed class FakeRequest : HttpRequestBase
        {
            public override string ContentType { get; set; }
            public override NameValueCollection ServerVariables { get; } = new NameValueCollection();
            public override string UserHostAddress => "10.0.0.1";
        }

        /// <summary>
        /// Supplies a named user principal, which the handler reports as the request's user.
        /// </summary>
        internal sealed class FakeContext : HttpContextBase
        {
            public FakeContext(HttpRequestBase request) => Request = request;
            public override HttpRequestBase Request { get; }
            public override IPrincipal User { get; set; } = new GenericPrincipal(new GenericIdentity("ann"), new string[0]);
        }

        [Fact]
        public void RequestInfoHandlerDescribesEachCall()
        {
            var capturing = new CapturingHandler();
            var config = new HttpConfiguration();
            var client = Client(config, capturing);
            // Initialised after Client has registered the routes, so the route lookups below find
            // them.
            config.EnsureInitialized();
            var post = new HttpRequestMessage(HttpMethod.Post, "http://localhost/api/files/locked?x=1") { Content = new StringContent("a=1&b=two", System.Text.Encoding.UTF8, "application/x-www-form-urlencoded") };
            post.Properties["MS_HttpContext"] = new FakeContext(new FakeRequest { ContentType = "application/x-www-form-urlencoded" });
            // As ASP.NET does before the message handlers run.
            post.SetRouteData(config.Routes.GetRouteData(post));
            client.SendAsync(post).Wait();
            // The GET has an empty body and a user agent; its captured info is checked below.
            var get = new HttpRequestMessage(HttpMethod.Get, "http://localhost/api/files/locked") { Content = new ByteArrayContent(new byte[0]) };
            get.Headers.UserAgent.ParseAdd("tests/1.0");
            get.Properties["MS_HttpContext"] = new FakeContext(new FakeRequest { ContentType = "text/plain" });
            get.SetRouteData(config.Routes.GetRouteData(get));
            client.SendAsync(get).Wait();
            var untyped = new HttpRequestMessage(HttpMethod.Get, "http://localhost/rules/untyped") { Content = new ByteArrayContent(new byte[0]) };
            untyped.Properties["MS_HttpContext"] = new FakeContext(new FakeRequest());
            untyped.SetRouteData(config.Routes.GetRouteData(untyped));
            Assert.Equal(HttpStatusCode.OK, client.SendAsync(untyped).Result.StatusCode);

            // One entry per call, in order; the second entry describes the GET to the locked file.
            Assert.Equal(3, capturing.Infos.Count);
            Assert.Null(capturing.Infos[2].ResponseContentType);
            var info = capturing.Infos[1];
            Assert.Equal("locked", info.Action);
            Assert.Equal("files", info.Controller);
            Assert.Equal("api", info.Source);
            // With no forwarded-for variable, the IP comes from the fake request's host address.
            Assert.Equal("ann", info.User);
            Assert.Equal("10.0.0.1", info.RequestIp);
            Assert.Equal("tests/1.0", info.UserAgent);
            Assert.Equal(409, info.ResponseStatusCode);
            // Level is INFO even though the response is 409.
            Assert.Equal("INFO", info.Level);
            Assert.Equal(string.Empty, info.RequestContentBody);
            // The form body is recorded as compact JSON built from its fields, and the recorded
            // URI keeps the query string.
            Assert.Equal("{\"a\":\"1\",\"b\":\"two\"}", capturing.Infos[0].RequestContentBody);
            Assert.Equal("http://localhost/api/files/locked?x=1", capturing.Infos[0].RequestUri);
        }
    }
}
