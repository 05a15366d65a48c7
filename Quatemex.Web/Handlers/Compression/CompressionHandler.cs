/*
 * Compresses outgoing Web API response bodies. After the inner handlers produce a response, the
 * first Accept-Encoding entry selects a compressor from Compressors by case-insensitive name.
 * Compressors holds gzip and deflate by default and can be extended. Responses with no content, or
 * whose first listed encoding has no match, pass through unchanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Quatemex.Web.Handlers.Compression
{
  public class CompressionHandler : DelegatingHandler
  {
    public CompressionHandler()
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
      HttpResponseMessage response = await base.SendAsync(request, cancellationToken);
      if (response.Content == null)
        return response;

      if (!string.IsNullOrEmpty(request.Headers.AcceptEncoding.ToString()))
      {
        // Only the first entry counts and quality values are ignored, so "deflate;q=0.5, gzip"
        // picks deflate.
        StringWithQualityHeaderValue encoding = request.Headers.AcceptEncoding.First();

        ICompressor compressor = Compressors.FirstOrDefault(
          c => c.EncodingType.Equals(encoding.Value, StringComparison.InvariantCultureIgnoreCase)
        );

        if (compressor != null)
          response.Content = new CompressedContent(response.Content, compressor);
      }

      return response;
    }
  }
}
