using System.Web.Mvc;

namespace Quatemex.Web.Results
{
    /// <summary>
    /// MaxJsonLength has no setter and always reads int.MaxValue.
    /// </summary>
    public sealed class JsonAllowGetResult : JsonResult
    {
        public int MaxJsonLength { get; } = int.MaxValue;

        public JsonRequestBehavior JsonRequestBehavior { get; }
    }
}
