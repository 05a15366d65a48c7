/*
 * Web API authorization filter that lets only HTTPS requests through. Plain GET and HEAD requests
 * are redirected with 302 to the HTTPS form of the same URI, and other methods are refused with
 * 403.
 */
namespace Quatemex.Web.Attributes
{
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using System.Web.Http.Controllers;
    using System.Web.Http.Filters;

    public class RequireHttpsAttribute : AuthorizationFilterAttribute
    {
        public RequireHttpsAttribute()
        {
            Port = 443;
        }

        public int Port { get; set; }
        
        public override void OnAuthorization(HttpActionContext actionContext)
        {
            var request = actionContext.Request;

            if (request.RequestUri.Scheme != Uri.UriSchemeHttps)
            {
                var response = new HttpResponseMessage();
                if (request.Method == HttpMethod.Get || request.Method == HttpMethod.Head)
                {
                    var builder = new UriBuilder(request.RequestUri)
                    {
                        Scheme = Uri.UriSchemeHttps,
                        Port = Port
                    };
                    response.StatusCode = HttpStatusCode.Found;
                    response.Headers.Location = builder.Uri;
                }
                else
                {
                    // Other methods get no Location header, only 403 with an empty body.
                    response.StatusCode = HttpStatusCode.Forbidden;
                }

                actionContext.Response = response;
            }
            else
            {
                base.OnAuthorization(actionContext);
            }
        }
    }
}
