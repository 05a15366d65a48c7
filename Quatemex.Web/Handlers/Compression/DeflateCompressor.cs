/*
 * Pairs the "deflate" encoding name with Ionic.Zlib DeflateStream wrappers, one compressing into
 * an output stream and one decompressing from an input stream.
 */
using System.IO;
using Ionic.Zlib;

namespace Quatemex.Web.Handlers.Compression
{
  public class DeflateCompressor : Compressor
  {
    private const string DeflateEncoding = @"deflate";

    public override string EncodingType
    {
      get { return DeflateEncoding; }
    }


    public override Stream CreateCompressionStream(Stream output)
    {
      return new DeflateStream(output, CompressionMode.Compress);
    }

    public override Stream CreateDecompressionStream(Stream input)
    {
      return new DeflateStream(input, CompressionMode.Decompress);
    }

  }
}
