/*
 * Web API action result that sends a byte array as a binary download, or an empty 400 response
 * when the array is null.
 */
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace Quatemex.Web.Results
{
    public class ByteArrayResult : IHttpActionResult
    {
        private readonly byte[] _bytes;

        public ByteArrayResult(byte[] bytes)
        {
            _bytes = bytes;
        }

        public Task<HttpResponseMessage> ExecuteAsync(CancellationToken cancellationToken)
        {
            // The work runs on a thread-pool task; the token can cancel it only before the task
            // starts.
            return Task.Run(() =>
            {
                if (_bytes == null)
                {
                    return new HttpResponseMessage(HttpStatusCode.BadRequest);
                }
                var result = new HttpResponseMessage(HttpStatusCode.OK)
                {
                    Content = new ByteArrayContent(_bytes)
                };
                // The content type is always generic binary, whatever the bytes hold.
                result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                return result;
            }, cancellationToken);
        }
    }
}
