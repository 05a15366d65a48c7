/*
 * Pairs the "gzip" encoding name with Ionic.Zlib GZipStream wrappers, one compressing into an
 * output stream and one decompressing from an input stream.
 */
using System.IO;
using Ionic.Zlib;

namespace Quatemex.Web.Handlers.Compression
{
  public class GZipCompressor : Compressor
  {
    private const string GZipEncoding = @"gzip";

    public override string EncodingType
    {
      get { return GZipEncoding; }
    }


    public override Stream CreateCompressionStream(Stream output)
    {
      return new GZipStream(output, CompressionMode.Compress);
    }

    public override Stream CreateDecompressionStream(Stream input)
    {
      return new GZipStream(input, CompressionMode.Decompress);
    }
  }
}
