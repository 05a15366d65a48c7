/*
 * MVC JSON result that writes Data with Json.NET as indented text, defaulting the content type to
 * application/json.
 */
using Newtonsoft.Json;
using System;
using System.Web.Mvc;

namespace Quatemex.Web.Results
{
    public class JsonNetResult : JsonResult
    {
        public override void ExecuteResult(ControllerContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            var response = context.HttpContext.Response;
            // An empty ContentType counts as unset.
            response.ContentType = !string.IsNullOrEmpty(ContentType) ? ContentType : "application/json";
            if (ContentEncoding != null)
                response.ContentEncoding = ContentEncoding;

            // RecursionLimit inherited from JsonResult becomes Json.NET's MaxDepth, and reference
            // loops are skipped instead of throwing.
            string output = JsonConvert.SerializeObject(Data, Formatting.Indented, new JsonSerializerSettings
            {
                MaxDepth = RecursionLimit,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore
            });

            response.Write(output);
        }
    }
}
