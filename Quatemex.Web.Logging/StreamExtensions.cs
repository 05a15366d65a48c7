/*
 * Reads a stream to its end as text, first rewinding to the start when the stream can seek, and
 * otherwise starting from its current position.
 */
using System.IO;

namespace Quatemex.Web.Logging
{
    public static class StreamExtensions
    {
        public static string ReadToString(this Stream stream)
        {
            if (stream.CanSeek)
            {
                stream.Seek(0, SeekOrigin.Begin);
            }

            StreamReader reader = new StreamReader(stream);
            string contents = reader.ReadToEnd();
            return contents;
        }
    }
}
