using System.Web.Mvc;

namespace Quatemex.Web.Results
{
    /// <summary>
    /// Allows GET and reads MaxJsonLength as int.MaxValue, set on the properties that MVC reads.
    /// </summary>
    public sealed class JsonAllowGetResult : JsonResult
    {
        public JsonAllowGetResult()
        {
            MaxJsonLength = int.MaxValue;
            JsonRequestBehavior = JsonRequestBehavior.AllowGet;
        }
    }
}
