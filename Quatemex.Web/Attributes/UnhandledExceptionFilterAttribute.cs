/*
 * Web API exception filter that maps exception types to response factories held in a concurrent
 * dictionary. When no entry matches, it falls back to a 500 response built from the exception's
 * messages. Register and Unregister change the map and return the filter, so calls can be chained.
 * Each factory receives the request and the exception returned by GetBaseException, and a stored
 * status code, when present, overwrites the status the factory set.
 */
namespace Quatemex.Web.Attributes
{
    using System;
    using System.Collections.Concurrent;
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using System.Web.Http.Filters;

    public class UnhandledExceptionFilterAttribute : ExceptionFilterAttribute
    {
        public override void OnException(HttpActionExecutedContext actionExecutedContext)
        {
            if (actionExecutedContext?.Exception == null)
            {
                return;
            }

            var exceptionType = actionExecutedContext.Exception.GetType();

            // Lookup uses the exact runtime type of the thrown exception, not the type of the base
            // exception that the factory is then given.
            if (Handlers.TryGetValue(exceptionType, out var handler))
            {
                var (statusCode, factory) = handler;

                var response = factory(actionExecutedContext.Exception.GetBaseException(), actionExecutedContext.Request);
                if (statusCode != null)
                {
                    response.StatusCode = statusCode.Value;
                }

                actionExecutedContext.Response = response;
                return;
            }

            actionExecutedContext.Response = DefaultHandler(actionExecutedContext.Exception.GetBaseException(), actionExecutedContext.Request);
        }

        /// <summary>
        /// Each entry pairs an optional status override with a factory. The status-code overload of
        /// Register stores DefaultHandler plus a code, while the handler overload stores null so
        /// the handler's own status stands.
        /// </summary>
        protected ConcurrentDictionary<Type, Tuple<HttpStatusCode?, Func<Exception, HttpRequestMessage, HttpResponseMessage>>> Handlers { get; }
            = new ConcurrentDictionary<Type, Tuple<HttpStatusCode?, Func<Exception, HttpRequestMessage, HttpResponseMessage>>>();

        public UnhandledExceptionFilterAttribute Register<TException>(HttpStatusCode statusCode) where TException : Exception
        {
            var exceptionType = typeof(TException);
            var factory = new Tuple<HttpStatusCode?, Func<Exception, HttpRequestMessage, HttpResponseMessage>>(statusCode, DefaultHandler);

            // When the type is already present, the entry is removed and added again, so a later
            // registration replaces the earlier one.
            if (!Handlers.TryAdd(exceptionType, factory))
            {
                if (Handlers.TryRemove(exceptionType, out _))
                {
                    Handlers.TryAdd(exceptionType, factory);
                }
            }

            return this;
        }

        public UnhandledExceptionFilterAttribute Register<TException>(Func<Exception, HttpRequestMessage, HttpResponseMessage> handler) where TException : Exception
        {
            if (handler == null)
            {
                throw new ArgumentNullException(nameof(handler));
            }

            var exceptionType = typeof(TException);
            var factory = new Tuple<HttpStatusCode?, Func<Exception, HttpRequestMessage, HttpResponseMessage>>(null, handler);

            // Same replace step as the status-code overload: the newest registration for a type
            // wins.
            if (!Handlers.TryAdd(exceptionType, factory))
            {
                if (Handlers.TryRemove(exceptionType, out _))
                {
                    Handlers.TryAdd(exceptionType, factory);
                }
            }

            return this;
        }

        public UnhandledExceptionFilterAttribute Unregister<TException>() where TException : Exception
        {
            Handlers.TryRemove(typeof(TException), out _);
            return this;
        }

        /// <summary>
        /// Builds a 500 response whose body is the message chain. CR and LF are stripped from
        /// ReasonPhrase because it is sent on the single-line HTTP status line. A null exception
        /// yields a null response.
        /// </summary>
        private static readonly Func<Exception, HttpRequestMessage, HttpResponseMessage> DefaultHandler = (exception, request) =>
        {
            if (exception == null)
                return null;

            var response = request.CreateResponse(HttpStatusCode.InternalServerError, GetContentOf(exception));
            response.ReasonPhrase = exception.Message.Replace("\r", string.Empty).Replace("\n", string.Empty);
            return response;
        };

        /// <summary>
        /// Each message is followed by a blank line, walking the InnerException chain. For an
        /// exception "A" with inner "B", the text is A, a blank line, B, a blank line. A null
        /// exception gives an empty string.
        /// </summary>
        private static readonly Func<Exception, string> GetContentOf = exception =>
        {
            if (exception == null)
                return string.Empty;

            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(exception.Message);
            stringBuilder.AppendLine();

            for (var ex = exception.InnerException; ex != null; ex = ex.InnerException)
            {
                stringBuilder.AppendLine(ex.Message);
                stringBuilder.AppendLine();
            }
            return stringBuilder.ToString();
        };
    }
}
