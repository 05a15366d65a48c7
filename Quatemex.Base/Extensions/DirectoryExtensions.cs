namespace Quatemex.Base.Extensions {
    using System.Collections.Generic;
    using System.IO;

    public static class DirectoryExtensions {

        /// <summary>
        /// Enumerates a directory. If the given path is a file, a file-enumeration is returned filtered with the file path
        /// </summary>
        /// <returns>A file-enumerable</returns>
        public static IEnumerable<string> ExtendedEnumerateFiles(string path) {
            // A path that is neither a directory nor a file is treated as a directory plus
            // wildcard pattern, e.g. "logs\*.txt".
            if (PathExtensions.PathIsDirectory(path)) {
                return Directory.EnumerateFiles(path);
            }

            if (PathExtensions.PathIsFile(path)) {
                return new[] { path };
            }

            var directory = Path.GetDirectoryName(path);
            var file = Path.GetFileName(path);

            // A pattern with no directory part is looked up in the current directory.
            return Directory.EnumerateFiles(string.IsNullOrEmpty(directory) ? "." : directory, file);
        }
    }
}
