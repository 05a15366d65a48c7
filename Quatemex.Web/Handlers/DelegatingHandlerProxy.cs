/*
 * Lets a handler built by the dependency container sit in the Web API pipeline. On each request
 * the proxy resolves the handler type, links it to the proxy's own inner handler, and sends the
 * request through it with an HttpMessageInvoker.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Quatemex.DependencyInjection;

namespace Quatemex.Web.Handlers
{
    public class DelegatingHandlerProxy<TDelegatingHandler> : DelegatingHandler
        where TDelegatingHandler : DelegatingHandler
    {
        private readonly IDependencyInjectionContainer _container;

        public DelegatingHandlerProxy(IDependencyInjectionContainer container)
        {
            _container = container;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
            CancellationToken token)
        {
            // The returned scope is not used; the call makes Web API create and store the
            // request's dependency scope if none exists yet.
            request.GetDependencyScope();
            var handler = _container.Resolve<TDelegatingHandler>();
            // A DelegatingHandler refuses a new InnerHandler once it has started sending, so a
            // reused instance is reassigned only when it points elsewhere.
            if (handler.InnerHandler != InnerHandler)
            {
                handler.InnerHandler = InnerHandler;
            }

            var invoker = new HttpMessageInvoker(handler);
            return await invoker.SendAsync(request, token);
        }
    }
}
