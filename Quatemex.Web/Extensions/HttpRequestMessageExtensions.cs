/*
 * True only when a Range header lists at least one range, such as bytes=0-499; a missing header
 * gives false.
 */
using System.Net.Http;

namespace Quatemex.Web.Extensions
{
    public static class HttpRequestMessageExtensions
    {
        public static bool HasRangeHeader(this HttpRequestMessage request)
        {
            return request.Headers.Range != null && request.Headers.Range.Ranges.Count > 0;
        }
    }
}
