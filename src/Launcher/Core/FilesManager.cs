/*
 * Deletes each listed file by its full path; an exception from File.Delete ends the loop and
 * leaves the remaining files in place.
 */
using System.Collections.Generic;
using System.IO;

namespace Launcher.Core
{
    internal static class FilesManager
    {
        public static void Delete(List<FilePath> files)
        {
            foreach (FilePath file in files)
            {
                File.Delete(file.FullPath);
            }
        }
    }
}
