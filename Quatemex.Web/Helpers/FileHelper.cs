/*
 * Resolves folders under the application's physical root; AppData returns the App_Data path after
 * trying to create it on each read.
 */
using System.IO;
using System.Web;

namespace Quatemex.Web.Helpers
{
    public static class FileHelper
    {
        public static string PhysicalApplicationPath => HttpRuntime.AppDomainAppPath;

        public static string AppData
        {
            get
            {
                var path = $@"{PhysicalApplicationPath}App_Data\";

                TryCreateFolder(path);

                return path;
            }
        }

        public static bool TryCreateFolder(string path)
        {
            try
            {
                Directory.CreateDirectory(path);
            }
            catch
            {
                // Any exception from creation is swallowed and reported only as false.
                return false;
            }

            return true;
        }
    }
}
