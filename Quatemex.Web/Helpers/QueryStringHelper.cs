using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Quatemex.Web.Helpers
{
    public static class QueryStringHelper
    {
        /// <summary>
        /// Fields of a query string or form body by name; a field given more than once keeps its
        /// values comma-separated.
        /// </summary>
        public static Dictionary<string, string> ParseQueryString(string query)
        {
            var fields = HttpUtility.ParseQueryString(query);
            return fields.AllKeys.Where(key => key != null).ToDictionary(key => key, key => fields[key]);
        }
    }
}
