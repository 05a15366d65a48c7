/*
 * Builds a query string beginning with "?" and holding one pair per value, so repeated keys
 * repeat. For example, a=[1,2] and b="x y" give ?a=1&a=2&b=x+y, and an empty collection gives "?".
 */
using System.Collections.Specialized;
using System.Linq;
using System.Web;

namespace Quatemex.Web.Extensions
{
    public static class NameValueCollectionExtensions
    {
        public static string ToQueryString(this NameValueCollection collection)
        {
            string[] parts = collection.AllKeys.SelectMany(key => collection.GetValues(key),
                (key, value) => HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(value)).ToArray();
            return "?" + string.Join("&", parts);
        }
    }
}
