/*
 * Reads an uploaded file's input stream from its current position into a new byte array, and
 * returns null when the file is null.
 */
using System.IO;
using System.Web;

namespace Quatemex.Web.Helpers
{
    public static class HttpPostedFileBaseExtensions
    {
        public static byte[] ToByteArray(this HttpPostedFileBase fileBase)
        {
            if (fileBase == null)
                return null;

            using (var target = new MemoryStream())
            {
                fileBase.InputStream.CopyTo(target);
                return target.ToArray();
            }
        }
    }
}
