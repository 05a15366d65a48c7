namespace Quatemex.Web.Handlers.Compression
{
    using System.IO;
    using System.Threading.Tasks;

    /// <summary>
    /// A compression scheme that writes its output from the source stream into the destination
    /// stream.
    /// </summary>
    public interface ICompressor
    {
        /// <summary>
        /// The encoding name, as used in Accept-Encoding and Content-Encoding headers.
        /// </summary>
        string EncodingType { get; }

        Task Compress(Stream source, Stream destination);

        Task Decompress(Stream source, Stream destination);
    }
}
