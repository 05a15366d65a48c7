/*
 * Web API exception filter that picks a response by the exact runtime type of the thrown
 * exception. It uses a registered handler when one matches, and otherwise DefaultHandler, which by
 * default builds a 500 error response from the exception.
 */
namespace Quatemex.Web.Attributes
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http.Filters;

    public class GenericExceptionFilterAttribute : ExceptionFilterAttribute
    {
        /// <summary>
        /// Keyed by exact type, so a handler registered for a base exception type is not used for
        /// exceptions of derived types.
        /// </summary>
        private readonly Dictionary<Type, Func<HttpActionExecutedContext, Exception, HttpResponseMessage>> _exceptionHandlers = new Dictionary<Type, Func<HttpActionExecutedContext, Exception, HttpResponseMessage>>();

        public GenericExceptionFilterAttribute()
        {
            DefaultHandler = (context, ex) => context.Request.CreateErrorResponse(HttpStatusCode.InternalServerError, ex);
        }

        public Func<HttpActionExecutedContext, Exception, HttpResponseMessage> DefaultHandler { get; set; }

        /// <summary>
        /// Dictionary.Add throws when the same exception type is registered a second time.
        /// </summary>
        public void AddExceptionHandler<T>(Func<HttpActionExecutedContext, Exception, HttpResponseMessage> handler) where T : Exception => _exceptionHandlers.Add(typeof(T), handler);

        public override void OnException(HttpActionExecutedContext context)
        {
            if (context.Exception == null)
            {
                return;
            }

            try
            {
                var type = context.Exception.GetType();
                if (_exceptionHandlers.ContainsKey(type))
                {
                    context.Response = _exceptionHandlers[type](context, context.Exception);
                }

                // A handler that returns null falls through to DefaultHandler. If DefaultHandler
                // has been set to null, the response stays unset.
                if (context.Response == null && DefaultHandler != null)
                {
                    context.Response = DefaultHandler(context, context.Exception);
                }
            }
            catch (Exception x)
            {
                // If a handler or DefaultHandler throws, the response becomes a 500 built from
                // that new exception, not from the original one.
                context.Response = context.Request.CreateErrorResponse(HttpStatusCode.InternalServerError, x);
            }
        }
    }
}
