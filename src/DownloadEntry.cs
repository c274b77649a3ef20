using Launcher.Core;

/// <summary>
/// One file to download: where it comes from, where it goes and the build entry it must match.
/// </summary>
public class DownloadEntry
{
    public string RemoteUrl { get; }

    /// <summary>
    /// The remote path without the remote URL.
    /// </summary>
    public string PartialRemoteUrl { get; }

    public string DestinationFolder { get; }

    public string DestinationFile { get; }

    public BuildDefinitionEntry Definition { get; }

    public DownloadEntry(string remoteUrl, string partialRemoteUrl, string destinationFolder, string destinationFile, BuildDefinitionEntry definition)
    {
        RemoteUrl = remoteUrl;
        PartialRemoteUrl = partialRemoteUrl;
        DestinationFolder = destinationFolder;
        DestinationFile = destinationFile;
        Definition = definition;
    }
}
