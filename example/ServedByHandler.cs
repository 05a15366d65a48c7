using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Quatemex.Example
{
    /// <summary>
    /// Marks each Web API reply; the example resolves it per request through DelegatingHandlerProxy.
    /// </summary>
    public class ServedByHandler : DelegatingHandler
    {
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var response = await base.SendAsync(request, cancellationToken);
            response.Headers.Add("X-Served-By", "container");
            return response;
        }
    }
}
