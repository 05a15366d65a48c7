/*
 * Bundle transform whose empty Process leaves CSS bundle output unchanged.
 */
namespace Quatemex.Web.Bundling
{
    using System.Web.Optimization;

    public class NoCssTransform : IBundleTransform
    {
        public void Process(BundleContext context, BundleResponse response)
        {
        }
    }
}
