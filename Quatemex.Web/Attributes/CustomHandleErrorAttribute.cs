/*
 * Turns unhandled MVC exceptions into a 500 response when custom errors are on. AJAX requests get
 * a JSON error object and other requests get the InternalServerError view. Some cases are passed
 * to the base HandleErrorAttribute instead: an exception that is already handled, custom errors
 * turned off, a derived status other than 500, or an exception that does not match ExceptionType.
 * Once a result is chosen, the exception is marked handled, buffered output is cleared and the
 * status is set to 500.
 */
namespace Quatemex.Web.Attributes
{
    using System;
    using System.Collections;
    using System.Net;
    using System.Reflection;
    using System.Web;
    using System.Web.Http;
    using System.Web.Http.Controllers;
    using System.Web.Http.Filters;
    using System.Web.Http.Results;
    using System.Web.Mvc;
    using Exception = System.Exception;

    public class CustomHandleErrorAttribute : HandleErrorAttribute
    {
        public override void OnException(ExceptionContext filterContext)
        {
            // If custom errors are disabled, we need to let the normal ASP.NET exception handler
            // execute so that the user can see useful debugging information.
            if (filterContext.ExceptionHandled || !filterContext.HttpContext.IsCustomErrorEnabled)
            {
                base.OnException(filterContext);
                return;
            }

            // Wrapping the original exception as the inner exception lets GetHttpCode report a
            // status for it. Anything that does not come out as 500 is left to the base handling.
            var exception = new HttpException(null, filterContext.Exception);

            var httpCode = exception.GetHttpCode();

            if (httpCode != 500)
            {
                base.OnException(filterContext);
                return;
            }

            // ExceptionType is inherited from HandleErrorAttribute, and exceptions that are not
            // instances of it fall back to the base handling.
            if (!ExceptionType.IsInstanceOfType(filterContext.Exception))
            {
                base.OnException(filterContext);
                return;
            }

            // A request counts as AJAX only when its X-Requested-With header equals XMLHttpRequest
            // exactly.
            if (IsAjax(filterContext))
            {
                // AllowGet lets MVC serialize this JSON for GET requests too. The debug payload is
                // built with the empty constructor, so only its status code is filled and no
                // exception details are sent.
                filterContext.Result = new JsonResult
                {
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                    Data = new
                    {
                        error = true,
                        message = "An error occurred while processing your request.",
                        debugData = new JsonFriendlyException { HttpStatusCode = 500 }
                    }
                };
            }
            else
            {
                // The controller and action names from the route values go into HandleErrorInfo,
                // which becomes the error view's model.
                string controllerName = (string)filterContext.RouteData.Values["controller"];
                string actionName = (string)filterContext.RouteData.Values["action"];
                HandleErrorInfo model = new HandleErrorInfo(filterContext.Exception, controllerName, actionName);
                ViewResult result = new ViewResult
                {
                    ViewName = "InternalServerError",
                    ViewData = new ViewDataDictionary<HandleErrorInfo>(model),
                    TempData = filterContext.Controller.TempData
                };

                filterContext.Result = result;
            }


            // Prepare response status code and other stuffs
            filterContext.ExceptionHandled = true;
            // Clearing drops any output the action had buffered before it threw, so the response
            // holds only the error result.
            filterContext.HttpContext.Response.Clear();
            filterContext.HttpContext.Response.StatusCode = 500;
            // Asks IIS not to replace this 500 body with its own error page.
            filterContext.HttpContext.Response.TrySkipIisCustomErrors = true;
        }

        private bool IsAjax(ExceptionContext filterContext) => filterContext.HttpContext.Request.Headers["X-Requested-With"] == "XMLHttpRequest";

        /// <summary>
        /// Serializable shape for error details. The two-argument constructor copies message, stack
        /// trace, data and source from an exception, together with a status code.
        /// </summary>
        public class JsonFriendlyException
        {
            public JsonFriendlyException()
            {
            }

            public JsonFriendlyException(Exception exception, int httpStatusCode)
            {
                this.Message = exception.Message;
                this.StackTrace = exception.StackTrace;
                this.Data = exception.Data;
                this.Source = exception.Source;
                this.HttpStatusCode = httpStatusCode;
            }

            public string Message { get; set; }

            public string StackTrace { get; set; }

            public IDictionary Data { get; set; }

            public string Source { get; set; }

            public int HttpStatusCode { get; set; }
        }
    }
}
