/*
 * Reads a typed value from Web API route data or from an MVC route dictionary, returning
 * default(T) when the key is absent. A present value of another type makes the cast throw.
 */
using System.Web.Http.Routing;
using System.Web.Routing;

namespace Quatemex.Web.Extensions
{
    public static class WebExtensions
    {
        public static T GetValue<T>(this IHttpRouteData data, string key)
        {
            object value;

            if (data.Values.TryGetValue(key, out value))
            {
                return (T)value;
            }

            return default(T);
        }

        public static T GetValue<T>(this RouteValueDictionary dictionary, string key)
        {
            if (dictionary.ContainsKey(key))
            {
                return (T)(dictionary[key]);
            }

            return default(T);
        }
    }
}
