using System.IO;
using System.Threading.Tasks;

namespace Quatemex.Web.Handlers.Compression
{
  /// <summary>
  /// Compresses and decompresses through the streams that a concrete encoding creates.
  /// </summary>
  public abstract class Compressor : ICompressor
  {
    public abstract string EncodingType { get; }

    public abstract Stream CreateCompressionStream(Stream output);

    public abstract Stream CreateDecompressionStream(Stream input);

    public virtual async Task Compress(Stream source, Stream destination)
    {
      // The compression stream closes the stream it writes to, so it writes to a buffer and the
      // destination stays open.
      var buffer = new MemoryStream();
      using (Stream compression = CreateCompressionStream(buffer))
        await source.CopyToAsync(compression);

      byte[] bytes = buffer.ToArray();
      await destination.WriteAsync(bytes, 0, bytes.Length);
    }

    public virtual async Task Decompress(Stream source, Stream destination)
    {
      using (Stream decompression = CreateDecompressionStream(source))
        await decompression.CopyToAsync(destination);
    }
  }
}
