using System.IO;
using Launcher.Core.Versioning;

namespace Launcher.Core
{
    /// <summary>
    /// Where the game lives on this machine and where its builds are published.
    /// </summary>
    public class LauncherSettings
    {
        /// <summary>
        /// The launcher's root folder, as a full path.
        /// </summary>
        public string RootPath { get; set; }

        /// <summary>
        /// The game's folder under RootPath, and under each build's remote URL.
        /// </summary>
        public string GameFolderName { get; set; }

        /// <summary>
        /// The URL under which the builds are published, e.g. "http://127.0.0.1:8000".
        /// </summary>
        public string RemoteUrl { get; set; }

        /// <summary>
        /// Whether repairing deletes the game folder's files that the build does not list.
        /// </summary>
        public bool DeleteUnusedFiles { get; set; }

        public string GetGamePath()
        {
            return Path.Combine(RootPath, GameFolderName);
        }

        /// <summary>
        /// A version's build under RemoteUrl, e.g. "http://127.0.0.1:8000/builds/1.0.0".
        /// </summary>
        public string GetRemoteBuildUrl(IVersion version)
        {
            return PathUtility.Join(RemoteUrl, GetPartialRemoteBuildUrl(version));
        }

        /// <summary>
        /// The same path without RemoteUrl, e.g. "builds/1.0.0".
        /// </summary>
        public string GetPartialRemoteBuildUrl(IVersion version)
        {
            return PathUtility.Join("builds", version.ToString());
        }
    }
}
