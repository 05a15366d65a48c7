/*
 * Bundle transform whose empty Process leaves JavaScript bundle output unchanged.
 */
namespace Quatemex.Web.Bundling
{
    using System.Web.Optimization;

    public class NoJsTransform : IBundleTransform
    {
        public void Process(BundleContext context, BundleResponse response)
        {
        }
    }
}
