using Quatemex.Web.Extensions;
using Newtonsoft.Json;
using System.IO;
using System.Text;
using System.Web.Mvc;

namespace Quatemex.Web.ModelBinders
{
    /// <summary>
    /// Binds the posted JSON to a type using Json.NET instead of
    /// the JavaScriptSerialiser. This means you can have properties
    /// of interface types etc
    /// </summary>
    public class JsonNetModelBinder : IModelBinder
    {
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            // Rewinds first, because earlier pipeline steps may already have read the body.
            controllerContext.HttpContext.Request.InputStream.Position = 0;
            var reader = new StreamReader(controllerContext.RequestContext.HttpContext.Request.InputStream, Encoding.UTF8);
            // Uses the target type from the binding context, so the body must be JSON for that
            // type.
            return JsonConvert.DeserializeObject(reader.ReadToEnd(), bindingContext.ModelType);
        }
    }
}
