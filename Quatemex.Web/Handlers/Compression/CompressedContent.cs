using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Quatemex.Web.Handlers.Compression
{
  /// <summary>
  /// Content that writes the inner content compressed by the compressor and names its encoding.
  /// </summary>
  public class CompressedContent : HttpContent
  {
    private readonly HttpContent _content;
    private readonly ICompressor _compressor;

    public CompressedContent(HttpContent content, ICompressor compressor)
    {
      _content = content;
      _compressor = compressor;

      // The length changes with compression, so Content-Length is not carried over.
      foreach (var header in content.Headers)
      {
        if (header.Key != "Content-Length")
          Headers.TryAddWithoutValidation(header.Key, header.Value);
      }

      Headers.ContentEncoding.Add(compressor.EncodingType);
    }

    protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
    {
      await _compressor.Compress(await _content.ReadAsStreamAsync(), stream);
    }

    protected override bool TryComputeLength(out long length)
    {
      length = -1;
      return false;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
        _content.Dispose();

      base.Dispose(disposing);
    }
  }
}
