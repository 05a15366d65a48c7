/*
 * Classifies a path as an existing directory or an existing file; a missing path gives false from
 * both, which lets ExtendedEnumerateFiles fall back to treating it as a file-name pattern.
 */
namespace Quatemex.Base.Extensions {

    using System.IO;

    public static class PathExtensions {

        public static bool PathIsDirectory(string path) {
            if (!Directory.Exists(path)) {
                return false;
            }

            var attributes = File.GetAttributes(path);
            return (attributes & FileAttributes.Directory) == FileAttributes.Directory;
        }

        public static bool PathIsFile(string path) {
            if (!File.Exists(path)) {
                return false;
            }

            var attributes = File.GetAttributes(path);
            return (attributes & FileAttributes.Directory) != FileAttributes.Directory;
        }
    }
}
