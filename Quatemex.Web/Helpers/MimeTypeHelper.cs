using System.Web;

namespace Quatemex.Web.Helpers
{
    public static class MimeTypeHelper
    {
        /// <summary>
        /// MIME type of a file extension such as ".pdf"; unknown extensions give
        /// application/octet-stream.
        /// </summary>
        public static string GetMimeType(string extension)
        {
            return MimeMapping.GetMimeMapping(extension);
        }
    }
}
