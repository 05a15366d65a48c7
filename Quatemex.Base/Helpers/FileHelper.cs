/*
 * Creates a new file under the first free name in the series "name.ext", "name (1).ext", "name
 * (2).ext" and so on, and can turn that into a bare unique path by deleting the file again.
 */
namespace Quatemex.Base.Helpers {

    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Linq;

    public static class FileHelper {

        public static FileStream CreateFileWithUniqueName(string destinationFile, int maxAttempts = 1024) {
            var originalFileName = Path.GetFileNameWithoutExtension(destinationFile);
            var extension = Path.GetExtension(destinationFile);
            var directory = Path.GetDirectoryName(destinationFile);
            // The directory listing is taken once as a snapshot; files that appear after it are
            // caught instead by FileMode.CreateNew failing.
            var foundFiles = new HashSet<string>(string.IsNullOrEmpty(directory) ? Enumerable.Empty<string>() : Directory.GetFiles(directory));

            for (var i = 0; i < maxAttempts; i++) {
                var file = i == 0 ? Path.GetFileName(destinationFile) : $"{originalFileName} ({i}){extension}";
                var uniqueFileName = Path.Combine(directory ?? string.Empty, file);

                if (!foundFiles.Contains(uniqueFileName)) {
                    try {
                        return new FileStream(uniqueFileName, FileMode.CreateNew, FileAccess.Write);
                    } catch (DirectoryNotFoundException) {
                        throw;
                    } catch (DriveNotFoundException) {
                        throw;
                    } catch (IOException) {
                        // file still exists...
                        continue;
                    }
                }
            }
            // With maxAttempts 0 the loop never runs and this exception is thrown at once.
            throw new IOException($"Could not create unique filename in {maxAttempts} attempts. [{destinationFile}]");
        }

        public static string CreateUniqueFileName(string destinationFile) {
            var filename = string.Empty;
            using (var tmpFile = CreateFileWithUniqueName(destinationFile)) {
                filename = tmpFile.Name;
            }

            // delete temp file...
            File.Delete(filename);
            return filename;
        }
    }
}
