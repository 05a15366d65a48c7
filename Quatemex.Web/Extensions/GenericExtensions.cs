/*
 * Serializes any value to indented JSON with Json.NET and default settings; a null value becomes
 * the text null.
 */
using Newtonsoft.Json;

namespace Quatemex.Web.Extensions
{
    public static class GenericExtensions
    {
        public static string ToJson<T>(this T obj)
        {
            return JsonConvert.SerializeObject(obj, typeof(T), Formatting.Indented, new JsonSerializerSettings() { });
        }
    }
}
