/*
 * Web API action result that streams a file and honours an HTTP Range request, choosing 206 for a
 * partial range, 200 for a whole file, and 416 for an unusable range, disposing the stream before
 * throwing.
 */
using Quatemex.Web.Extensions;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace Quatemex.Web.Results
{
    public class FileResult : IHttpActionResult
    {
        private readonly string _mediaType;
        private readonly HttpRequestMessage _request;
        private readonly Stream _stream;

        public FileResult(HttpRequestMessage request, Stream stream, string mediaType)
        {
            _request = request;
            _stream = stream;
            _mediaType = mediaType;
        }

        public Task<HttpResponseMessage> ExecuteAsync(CancellationToken cancellationToken)
        {
            return Task.Run(() => CreateResponse(), cancellationToken);
        }

        private HttpResponseMessage CreateResponse()
        {
            try
            {
                if (_request.HasRangeHeader())
                {
                    // Only the first range decides the status, but ByteRangeStreamContent still
                    // receives every listed range.
                    var range = _request.Headers.Range.Ranges.FirstOrDefault();
                    // From and To are nullable, and a comparison with null is false, so only
                    // explicit reversed bounds like bytes=9-2 fail here; a suffix range such as
                    // bytes=-500 passes.
                    if (range == null || range.To < range.From)
                    {
                        _stream.Dispose();
                        throw new HttpResponseException(HttpStatusCode.RequestedRangeNotSatisfiable);
                    }

                    // Example: for a 1000-byte stream, bytes=0-999 gets 200, while bytes=0-499 or
                    // open-ended bytes=0- gets 206.
                    if (range.From == 0 && range.To >= _stream.Length - 1)
                    {
                        return new HttpResponseMessage(HttpStatusCode.OK)
                        {
                            Content = new ByteRangeStreamContent(_stream, _request.Headers.Range, _mediaType)
                        };
                    }

                    return new HttpResponseMessage(HttpStatusCode.PartialContent)
                    {
                        Content = new ByteRangeStreamContent(_stream, _request.Headers.Range, _mediaType)
                    };
                }

                var response = new HttpResponseMessage(HttpStatusCode.OK)
                {
                    Content = new StreamContent(_stream)
                    {
                        Headers =
                        {
                            ContentType = new MediaTypeHeaderValue(_mediaType)
                        }
                    }
                };
                return response;
            }
            catch (InvalidByteRangeException ex)
            {
                _stream.Dispose();
                throw new HttpResponseException(_request.CreateErrorResponse(HttpStatusCode.RequestedRangeNotSatisfiable, ex));
            }
        }
    }
}
