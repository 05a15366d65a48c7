/*
 * Web API controller that demonstrates the library's results and exception filters. Two endpoints
 * return the same ten ASCII digit bytes, one as a raw byte array and one as a text/plain file
 * stream. Two endpoints throw, and their filter attributes register a 404 or a 409 response for
 * those exceptions.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using Quatemex.Web.Attributes;
using Quatemex.Web.Results;

namespace Quatemex.Example.Controllers
{
    public class FilesController : ApiController
    {
        /// <summary>
        /// The bytes of the characters 0 to 9, shared by both endpoints and never modified.
        /// </summary>
        private static readonly byte[] Digits = Encoding.ASCII.GetBytes("0123456789");

        [HttpGet, Route("api/files/bytes")]
        public IHttpActionResult Bytes() => new ByteArrayResult(Digits);

        [HttpGet, Route("api/files/digits")]
        public IHttpActionResult File() => new FileResult(Request, new MemoryStream(Digits), "text/plain");

        [HttpGet, Route("api/files/missing"), MissingFileFilter]
        public IHttpActionResult Missing() => throw new KeyNotFoundException("no such file");

        [HttpGet, Route("api/files/locked"), LockedFileFilter]
        public IHttpActionResult Locked() => throw new IOException("file is locked");

        private sealed class MissingFileFilterAttribute : UnhandledExceptionFilterAttribute
        {
            public MissingFileFilterAttribute()
            {
                Register<KeyNotFoundException>(HttpStatusCode.NotFound);
            }
        }

        private sealed class LockedFileFilterAttribute : GenericExceptionFilterAttribute
        {
            public LockedFileFilterAttribute()
            {
                // CreateErrorResponse puts the exception's message into the body of the 409
                // response.
                AddExceptionHandler<IOException>((context, ex) => context.Request.CreateErrorResponse(HttpStatusCode.Conflict, ex.Message));
            }
        }
    }
}
