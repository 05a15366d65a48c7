/*
 * MVC controller that exercises the library's helpers: cached and paged catalog data, JSON
 * results, a JSON.NET model binder, form and upload handling, file downloads, and error paths.
 * CompressContent applies to every action.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Quatemex.Web.Attributes;
using Quatemex.Web.Caching;
using Quatemex.Web.Extensions;
using Quatemex.Web.Helpers;
using Quatemex.Web.ModelBinders;
using Quatemex.Web.Paging;
using Quatemex.Web.Results;

namespace Quatemex.Example.Controllers
{
    [CompressContent]
    public class HomeController : Controller
    {
        /// <summary>
        /// Static, so the cached list is shared by all requests and lives as long as the
        /// application domain.
        /// </summary>
        private static readonly IInMemoryCache Cache = new InMemoryCache();

        public ActionResult Index(int page = 0)
        {
            // The list holds 25 strings, "Item 1" through "Item 25".
            var items = Cache.GetOrSet(new CacheKey("home", "items"), () => Enumerable.Range(1, 25).Select(i => "Item " + i).ToList());
            return View(new CatalogModel { Items = items.ToPagedList(10, page), Tags = new[] { "b" } });
        }

        public ActionResult Data() => new JsonAllowGetResult { Data = new { name = "example" } };

        public ActionResult DataNet() => new JsonNetResult { Data = new { name = "example" } };

        [HttpPost]
        public ActionResult Echo([ModelBinder(typeof(JsonNetModelBinder))] Order order) => new JsonNetResult { Data = order };

        [HttpPost]
        public ActionResult Form(FormCollection form) => Content(form.IsEmpty() ? "empty" : "filled");

        [HttpPost]
        public ActionResult Upload(HttpPostedFileBase file)
        {
            var bytes = file.ToByteArray();
            // Path.GetFileName drops any folders in the client-supplied name, so the file is
            // written directly into FileHelper.AppData, replacing any file of that name.
            System.IO.File.WriteAllBytes(Path.Combine(FileHelper.AppData, Path.GetFileName(file.FileName)), bytes);
            // The reply is the number of bytes received, for example "10" for a ten-byte upload.
            return Content(bytes.Length.ToString());
        }

        public void Download() => this.DownloadFile(Server.MapPath("~/Content/sample.txt"));

        public Task DownloadAsync() => this.DownloadFileAsync(Server.MapPath("~/Content/sample.txt"), "report.txt");

        public ActionResult Missing() => HttpNotFound();

        public ActionResult Fail() => throw new InvalidOperationException("example failure");

        public ActionResult Cancel() => throw new OperationCanceledException("client went away");
    }
}
