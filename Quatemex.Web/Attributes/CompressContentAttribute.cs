/*
 * Compresses an MVC action's response with gzip or deflate when the request's Accept-Encoding
 * allows it. It does this by wrapping Response.Filter in a DotNetZip stream before the action
 * runs, and it always marks the response as varying by Accept-Encoding.
 */
namespace Quatemex.Web.Attributes
{
    using System.Web;
    using System.Web.Mvc;
    using Ionic.Zlib;

    public class CompressContentAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var request = HttpContext.Current.Request;
            var response = filterContext.HttpContext.Response;

            // IsGZipSupported already rejects a missing or empty header, so the header read inside
            // this block is never null.
            if (IsGZipSupported(request))
            {
                // If the browser supports Local GZip encoding, then use it
                if (HttpContext.Current.Request.Headers["Accept-Encoding"].Contains("gzip"))
                {
                    response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);
                    // Any earlier Content-Encoding is removed first, so the response carries a
                    // single value that matches the wrapping stream.
                    response.Headers.Remove("Content-Encoding");
                    response.AppendHeader("Content-Encoding", "gzip");
                }
                else
                {
                    // Reached only when the header names deflate but not gzip. The check is a
                    // case-sensitive substring match, so a header of "gzip, deflate" picks gzip.
                    response.Filter = new DeflateStream(response.Filter, CompressionMode.Compress);
                    response.Headers.Remove("Content-Encoding");
                    response.AppendHeader("Content-Encoding", "deflate");
                }
            }

            // Added even when nothing was compressed, so caches keep separate copies per
            // Accept-Encoding value.
            response.AppendHeader("Vary", "Accept-Encoding");
        }

        /// <summary>
        /// Determines whether [is g zip supported].
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>
        /// true if [is g zip supported]; otherwise, false.
        /// </returns>
        private static bool IsGZipSupported(HttpRequest request)
        {
            string acceptEncoding = request.Headers["Accept-Encoding"];
            if (!string.IsNullOrEmpty(acceptEncoding) && (acceptEncoding.Contains("gzip") || acceptEncoding.Contains("deflate")))
            {
                return true;
            }

            return false;
        }
    }
}
