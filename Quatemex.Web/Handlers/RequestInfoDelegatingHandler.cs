/*
 * Builds a log record for every Web API request and passes it to subclasses through
 * ProcessRequestInfoAsync. Before the inner handlers run, it fills in request details from the
 * route, the headers and the ASP.NET context; after the response it adds the status, content type
 * and timestamp. A faulted inner call is reported once at ERROR level and then rethrown. A
 * successful call is reported once at INFO level, and a cancelled call is not reported.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Routing;
using Quatemex.Web.Extensions;
using Quatemex.Web.Helpers;
using Quatemex.Web.Models;
using Newtonsoft.Json;

namespace Quatemex.Web.Handlers
{
    public abstract class RequestInfoDelegatingHandler : DelegatingHandler
    {
        private const string Source = "api";
        private const string ErrorLevel = "ERROR";
        private const string InfoLevel = "INFO";

        protected abstract Task ProcessRequestInfoAsync(RequestInfo requestInfo, CancellationToken cancellationToken);
        
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            DateTime requestDateTime = DateTime.Now;
            // The MS_HttpContext property exists only when the API is hosted on ASP.NET; under
            // another host the indexer throws.
            var context = (System.Web.HttpContextBase)request.Properties["MS_HttpContext"];
            var routeData = request.GetRouteData();
            // Attribute-routed requests carry subroutes whose "actions" data token holds the
            // matched action descriptors, and the first descriptor supplies the names.
            // Conventional routes have no subroutes, so the "action" and "controller" route values
            // are used instead; both are lower-cased.
            var actionDescriptor = (routeData.GetSubRoutes()?.FirstOrDefault()?.Route.DataTokens["actions"] as System.Web.Http.Controllers.HttpActionDescriptor[])?.FirstOrDefault();
            RequestInfo requestInfo = new RequestInfo
            {
                Action = actionDescriptor?.ActionName?.ToLower() ?? routeData?.GetValue<string>("action")?.ToLower(),
                Controller = actionDescriptor?.ControllerDescriptor.ControllerName?.ToLower() ??
                             routeData?.GetValue<string>("controller")?.ToLower(),
                Machine = Environment.MachineName,
                Referrer = request.Headers.Referrer?.AbsoluteUri ?? string.Empty
            };

            // The body is read before the inner handlers run, so it is captured even when the call
            // later fails.
            string requestBody = await request.Content.ReadAsStringAsync();
            requestInfo.RequestContentBody = GetRequestContentBody(requestBody, context.Request.ContentType, request.Method.Method);
            requestInfo.RequestContentType = context.Request.ContentType;
            // X-Forwarded-For, when present, is recorded instead of the direct peer address.
            requestInfo.RequestIp = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] ?? context.Request.UserHostAddress;
            requestInfo.RequestMethod = request.Method.Method;
            requestInfo.RequestTimestamp = requestDateTime;
            requestInfo.RequestUri = request.RequestUri.ToString();
            requestInfo.Source = Source;
            requestInfo.User = context.User.Identity.Name;
            requestInfo.UserAgent = request.Headers.UserAgent.ToString();
            requestInfo.Message = string.Empty;
            requestInfo.Thread = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();

            // The continuation runs on both success and failure. It fills in the exception and
            // level, then returns the original task, so this await yields that task without
            // throwing.
            var task = await base.SendAsync(request, cancellationToken).ContinueWith(sendTask =>
            {
                requestInfo.Exception = sendTask.Exception?.GetBaseException() ?? sendTask.Exception?.InnerExceptions.FirstOrDefault();
                requestInfo.ExceptionMessage = requestInfo.Exception?.StackTrace ?? string.Empty;
                requestInfo.Level = requestInfo.Exception != null ? ErrorLevel : InfoLevel;
                return sendTask;
            });

            // A faulted call is reported before its exception goes on up the pipeline.
            if (task.IsFaulted)
                await ProcessRequestInfoAsync(requestInfo, cancellationToken);

            // Awaiting a faulted task rethrows here, so the response fields and the second report
            // are skipped for failures.
            HttpResponseMessage responseMessage = await task;
            requestInfo.ResponseContentType = responseMessage.Content?.Headers.ContentType?.ToString();
            requestInfo.ResponseStatusCode = (int)responseMessage.StatusCode;
            requestInfo.ResponseTimestamp = DateTime.Now;

            await ProcessRequestInfoAsync(requestInfo, cancellationToken);
            return responseMessage;
        }

        /// <summary>
        /// Non-POST requests log no body. Form-encoded POST bodies are parsed and logged as JSON,
        /// and any other POST body is logged as received.
        /// </summary>
        protected virtual string GetRequestContentBody(string content, string contenttype, string method)
        {
            if (method != "POST")
            {
                return string.Empty;
            }

            if (contenttype.Contains(@"application/x-www-form-urlencoded"))
            {
                return
                    JsonConvert.SerializeObject(
                        QueryStringHelper.ParseQueryString(content));
            }

            return content;
        }
    }
}
