/*
 * Bundle orderer that returns the files in the order it receives them, with no sorting.
 */
namespace Quatemex.Web.Bundling
{
    using System.Collections.Generic;
    using System.Web.Optimization;

    public class NonOrderingBundleOrderer : IBundleOrderer
    {
        public IEnumerable<BundleFile> OrderFiles(BundleContext context, IEnumerable<BundleFile> files) => files;
    }
}
