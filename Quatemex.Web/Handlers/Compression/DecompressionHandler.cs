/*
 * Decompresses HTTP responses on the client side. The first Content-Encoding value selects a gzip
 * or deflate compressor by case-insensitive name, and the body is replaced with decompressed
 * content. Responses without content, or with an encoding that has no matching compressor, are
 * returned as received.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Quatemex.Web.Handlers.Compression
{
  public class DecompressionHandler : DelegatingHandler
  {
    public DecompressionHandler()
    {
      Compressors = new Collection<ICompressor>
      {
        new GZipCompressor(),
        new DeflateCompressor()
      };
    }

    public Collection<ICompressor> Compressors { get; }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
      CancellationToken cancellationToken)
    {
      HttpResponseMessage response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);

      if (!string.IsNullOrEmpty(response.Content?.Headers.ContentEncoding.ToString()))
      {
        var encoding = response.Content.Headers.ContentEncoding.First();

        var compressor =
          Compressors.FirstOrDefault(
            c => c.EncodingType.Equals(encoding, StringComparison.InvariantCultureIgnoreCase));

        if (compressor != null)
          response.Content = await DecompressContentAsync(response.Content, compressor).ConfigureAwait(false);
      }

      return response;
    }

    private static async Task<HttpContent> DecompressContentAsync(HttpContent compressedContent, ICompressor compressor)
    {
      // The compressed content is disposed as soon as its stream has been decompressed, since only
      // the new content is handed on.
      using (compressedContent)
      {
        var decompressed = new MemoryStream();

        // The whole decompressed body is held in memory before the response is returned.
        await compressor.Decompress(await compressedContent.ReadAsStreamAsync(), decompressed).ConfigureAwait(false);

        // The position is rewound so that readers start at the first decompressed byte rather than
        // at the end.
        decompressed.Position = 0;
        // Only Content-Type is copied across. Content-Encoding stays behind, so the new body is no
        // longer marked as compressed.
        var decompressedContent = new StreamContent(decompressed)
        {
          Headers =
          {
            ContentType = compressedContent.Headers.ContentType
          }
        };

        return decompressedContent;
      }
    }
  }
}
