using System.Collections.Generic;
using System.Linq;

namespace Launcher.Core
{
    internal static class UnusedFilesCollector
    {
        /// <summary>
        /// The files under the game folder that the build does not list.
        /// </summary>
        public static List<FilePath> Collect(BuildDefinition buildDefinition, IFileSystem fileSystem, ILogger logger, string gamePath)
        {
            // Build paths and disk paths both pass through GetNormalizedPath, so two spellings of
            // one file compare equal, and duplicate build entries collapse into one set item.
            var used = new HashSet<string>(buildDefinition.Entries.Select(entry =>
                fileSystem.GetNormalizedPath(fileSystem.Combine(gamePath, entry.RelativePath)).FullPath));
            var unused = new List<FilePath>();
            foreach (FilePath file in fileSystem.GetAllFiles(FilePath.CreateDirectory(gamePath)))
            {
                if (!used.Contains(fileSystem.GetNormalizedPath(file).FullPath))
                {
                    logger.Debug("Unused file: " + file.FullPath);
                    unused.Add(file);
                }
            }
            // An empty game folder gives an empty list, not null.
            return unused;
        }
    }
}
