// Stand-in for System.Web.Optimization (Microsoft.AspNet.Web.Optimization), which no registry
// here serves. It holds only the types that Quatemex.Web's bundling classes name.
using System.Collections.Generic;

namespace System.Web.Optimization
{
    public class BundleContext
    {
    }

    public class BundleFile
    {
    }

    public class BundleResponse
    {
    }

    public interface IBundleTransform
    {
        void Process(BundleContext context, BundleResponse response);
    }

    public interface IBundleOrderer
    {
        IEnumerable<BundleFile> OrderFiles(BundleContext context, IEnumerable<BundleFile> files);
    }
}
