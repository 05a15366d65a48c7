/*
 * Adapts one ExampleRequest to ASP.NET's worker request interface so that the runtime can process
 * it without IIS. ASP.NET calls the Get methods to read the request and the Send methods to write
 * the reply, which is buffered in _body. EndOfRequest copies that buffer into Response and sets
 * Done, which a waiting caller blocks on before it reads Response.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Quatemex.Example.Hosting
{
    /// <summary>
    /// Hands one request to ASP.NET and collects its reply.
    /// </summary>
    internal sealed class ExampleWorkerRequest : SimpleWorkerRequest
    {
        private readonly ExampleRequest _request;
        private readonly MemoryStream _body = new MemoryStream();

        public ExampleWorkerRequest(ExampleRequest request)
            : base(request.Path.TrimStart('/'), request.Query, TextWriter.Null)
        {
            _request = request;
        }

        /// <summary>
        /// Status stays 200 unless ASP.NET calls SendStatus.
        /// </summary>
        public ExampleResponse Response { get; } = new ExampleResponse { Status = 200 };

        public ManualResetEventSlim Done { get; } = new ManualResetEventSlim();

        public override string GetHttpVerbName() => _request.Method;

        // The whole path is the file path here; SimpleWorkerRequest would take all past the first
        // segment as path info.
        public override string GetUriPath() => _request.Path;

        public override string GetFilePath() => _request.Path;

        public override string GetPathInfo() => string.Empty;

        /// <summary>
        /// Maps the URL path onto the application folder; for example, /Content/sample.txt becomes
        /// the app path joined with Content/sample.txt.
        /// </summary>
        public override string GetFilePathTranslated() => Path.Combine(GetAppPathTranslated(), _request.Path.TrimStart('/'));

        /// <summary>
        /// Query is held without its '?', so the '?' is added back only when the query is not
        /// empty: path /api/files/bytes with query a=1 gives /api/files/bytes?a=1.
        /// </summary>
        public override string GetRawUrl() => _request.Query.Length == 0 ? _request.Path : _request.Path + "?" + _request.Query;

        public override string GetRemoteAddress() => _request.RemoteAddress;

        public override string GetLocalAddress() => "127.0.0.1";

        public override string GetKnownRequestHeader(int index) => Header(GetKnownRequestHeaderName(index));

        public override string GetUnknownRequestHeader(string name) => Header(name);

        /// <summary>
        /// ASP.NET reads the headers it knows by index through GetKnownRequestHeader, so only the
        /// remaining headers are listed here.
        /// </summary>
        public override string[][] GetUnknownRequestHeaders() => _request.Headers
            .Where(x => GetKnownRequestHeaderIndex(x.Key) < 0)
            .Select(x => new[] { x.Key, x.Value }).ToArray();

        public override byte[] GetPreloadedEntityBody() => _request.Body;

        public override bool IsEntireEntityBodyIsPreloaded() => true;

        public override int GetTotalEntityBodyLength() => _request.Body.Length;

        public override void SendStatus(int statusCode, string statusDescription) => Response.Status = statusCode;

        public override void SendKnownResponseHeader(int index, string value) => SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);

        public override void SendUnknownResponseHeader(string name, string value) =>
            Response.Headers.Add(new System.Collections.Generic.KeyValuePair<string, string>(name, value));

        public override void SendResponseFromMemory(byte[] data, int length) => _body.Write(data, 0, length);

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var file = File.OpenRead(filename))
            {
                file.Seek(offset, SeekOrigin.Begin);
                // A negative length means the rest of the file after offset; for example, offset 4
                // in a ten-byte file gives a buffer of 6 bytes.
                var buffer = new byte[length < 0 ? file.Length - offset : length];
                file.Read(buffer, 0, buffer.Length);
                _body.Write(buffer, 0, buffer.Length);
            }
        }

        /// <summary>
        /// Nothing is flushed here; the body stays in memory until EndOfRequest.
        /// </summary>
        public override void FlushResponse(bool finalFlush)
        {
        }

        public override void EndOfRequest()
        {
            // Body is assigned before Done is set, so a caller released by Done always finds the
            // complete body.
            Response.Body = _body.ToArray();
            Done.Set();
        }

        private string Header(string name) => ExampleResponse.Find(_request.Headers, name);
    }
}
