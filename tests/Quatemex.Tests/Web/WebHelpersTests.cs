/*
 * Tests the web helper library through its public calls: the in-memory cache, paging, small
 * extension methods, query string parsing and the bundling pass-throughs. Each test builds its
 * inputs directly and checks the returned values, so these tests need no web server or shared
 * state.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web.Http.Routing;
using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.Routing;
using Quatemex.Web.Bundling;
using Quatemex.Web.Caching;
using Quatemex.Web.Extensions;
using Quatemex.Web.Helpers;
using Quatemex.Web.Paging;
using Xunit;

namespace Quatemex.Tests.Web
{
    public class WebHelpersTests
    {
        [Fact]
        public void InMemoryCacheKeepsTheFirstValuePerKey()
        {
            var cache = new InMemoryCache();
            var key = new CacheKey("tests", "cache", Guid.NewGuid().ToString());
            // A key with an id renders as area.name?id, and without an id it renders as area.name;
            // a whitespace name is rejected.
            Assert.Equal($"tests.cache?{key.Id}", key.ToString());
            Assert.Equal("tests.cache", new CacheKey("tests", "cache").ToString());
            Assert.Throws<ArgumentNullException>(() => new CacheKey("tests", " "));

            Assert.Equal("first", cache.GetOrSet(key, () => "first"));
            // A fresh key with the same parts still hits the first entry, so lookup goes by the
            // rendered key and not by object identity.
            Assert.Equal("first", cache.GetOrSet(new CacheKey("tests", "cache", key.Id), () => "second"));
            // The string overload with key.ToString() reads the same entry, so the sync and async
            // paths share one store.
            Assert.Equal("first", cache.GetOrSetAsync(key.ToString(), () => Task.FromResult("third")).Result);

            string asyncKey = Guid.NewGuid().ToString();
            Assert.Equal("async", cache.GetOrSetAsync(asyncKey, () => Task.FromResult("async")).Result);
            Assert.Equal("async", cache.GetOrSet(asyncKey, () => "sync"));

            string missingKey = Guid.NewGuid().ToString();
            // A null result is not kept: the later factory still runs and stores "found".
            Assert.Null(cache.GetOrSet<string>(missingKey, () => null));
            Assert.Null(cache.GetOrSetAsync(missingKey, () => Task.FromResult<string>(null)).Result);
            Assert.Equal("found", cache.GetOrSet(missingKey, () => "found"));
        }

        [Fact]
        public void PagedListClampsSizeAndPage()
        {
            var items = Enumerable.Range(1, 25);

            // Page numbers are zero-based, so page 1 of size 10 holds items 11 to 20, and 25 items
            // give 3 pages.
            var page = items.ToPagedList(10, 1);
            Assert.Equal(Enumerable.Range(11, 10), page);
            Assert.Equal(3, page.Pages);
            Assert.True(page.HasNextPage);
            Assert.True(page.HasPreviousPage);

            // Page 7 is past the end and is clamped to the last index, 2, which holds the
            // remaining five items.
            var last = items.ToPagedList(10, 7);
            Assert.Equal(2, last.PageNumber);
            Assert.False(last.HasNextPage);
            Assert.Equal(Enumerable.Range(21, 5), last);

            Assert.Equal(0, items.ToPagedList(10, -3).PageNumber);
            // A size of zero falls back to the whole count, 25.
            Assert.Equal(25, items.ToPagedList(0, 2).PageSize);
            Assert.Equal(1, items.ToPagedList(100, 0).Pages);
            var empty = new int[0].ToPagedList(10, 2);
            Assert.Equal(0, empty.Pages);
            Assert.Equal(0, empty.PageNumber);
            Assert.Empty(empty);
        }

        [Fact]
        public void SmallExtensionsReadRequestsAndCollections()
        {
            // The anti-forgery token and blank values are ignored when deciding whether a form is
            // empty.
            Assert.True(new FormCollection { { "__RequestVerificationToken", "t" }, { "name", "" } }.IsEmpty());
            Assert.False(new FormCollection { { "name", "pen" } }.IsEmpty());

            Assert.Equal("{\r\n  \"a\": 1\r\n}".Replace("\r\n", Environment.NewLine), new { a = 1 }.ToJson());
            // Repeated keys each emit a pair, and the space is encoded as a plus sign.
            Assert.Equal("?a=1&a=2&b=x+y", new NameValueCollection { { "a", "1" }, { "a", "2" }, { "b", "x y" } }.ToQueryString());

            var request = new HttpRequestMessage();
            Assert.False(request.HasRangeHeader());
            request.Headers.Range = new RangeHeaderValue(0, 1);
            Assert.True(request.HasRangeHeader());

            var routeData = new HttpRouteData(new HttpRoute(), new HttpRouteValueDictionary { { "id", 5 } });
            Assert.Equal(5, routeData.GetValue<int>("id"));
            Assert.Null(routeData.GetValue<string>("missing"));
            Assert.Equal("home", new RouteValueDictionary { { "controller", "home" } }.GetValue<string>("controller"));
            Assert.Null(((System.Web.HttpPostedFileBase)null).ToByteArray());
            // The plus sign decodes to a space, and the bare segment without an equals sign is
            // left out of the result.
            Assert.Equal("{\"a\":\"1\",\"b\":\"x y\"}", Newtonsoft.Json.JsonConvert.SerializeObject(QueryStringHelper.ParseQueryString("a=1&b=x+y&bare")));
        }

        [Fact]
        public void BundlingLeavesFilesAsTheyAre()
        {
            var files = new[] { new BundleFile(), new BundleFile() };
            // The orderer returns the same array instance unchanged.
            Assert.Same(files, new NonOrderingBundleOrderer().OrderFiles(new BundleContext(), files));

            var response = new BundleResponse();
            // Both transforms run on an empty response without throwing.
            new NoCssTransform().Process(new BundleContext(), response);
            new NoJsTransform().Process(new BundleContext(), response);
        }
    }
}
