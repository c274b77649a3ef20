using System.Collections.Generic;
using System.IO;
using System.Linq;
using Launcher.Core;
using Launcher.Core.Versioning;

/// <summary>
/// What an update or a repair works on: the build, the settings, the file system, the logger, the
/// downloader, the files already in the game folder, and the progress shown to the user.
/// </summary>
public sealed partial class UpdatingContext
{
    private bool _repairNeeded;

    public BuildDefinition BuildDefinition { get; }

    public IVersion CurrentVersion { get; }

    public LauncherSettings Settings { get; }

    public IFileSystem FileSystem { get; }

    public ILogger Logger { get; }

    public Downloader Downloader { get; }

    /// <summary>
    /// The game folder's files, keyed by their path relative to RootPath with '/' separators, as
    /// found when the context was created.
    /// </summary>
    public Dictionary<string, FileEntry> ExistingFiles { get; }

    public LauncherStrings LocalizedMessages { get; } = new LauncherStrings();

    /// <summary>
    /// Max is the build's total size; Value grows as files are checked and downloaded.
    /// </summary>
    public ProgressTracker Progress { get; } = new ProgressTracker();

    /// <summary>
    /// Sends each progress message to the UI's listeners.
    /// </summary>
    public MessageManager Messages { get; } = new MessageManager();

    /// <summary>
    /// A repair context: it reads no delta file.
    /// </summary>
    public UpdatingContext(LauncherSettings settings, IFileSystem fileSystem, ILogger logger, BuildDefinition buildDefinition, IVersion currentVersion, Downloader downloader)
        : base(Stream.Null, new NullProgressReporter())
    {
        Settings = settings;
        FileSystem = fileSystem;
        Logger = logger;
        BuildDefinition = buildDefinition;
        CurrentVersion = currentVersion;
        Downloader = downloader;

        FilePath gamePath = FilePath.CreateDirectory(settings.GetGamePath());
        FileSystem.CreateDirectory(gamePath);
        FileSystem.GetEntries(gamePath, FilePath.CreateDirectory(settings.RootPath), out _, out Dictionary<string, FileEntry> existingFiles);
        ExistingFiles = existingFiles;

        Progress.Max = buildDefinition.Entries.Sum(entry => entry.Size);
    }

    /// <summary>
    /// Lets the host ask for a repair whatever the files look like.
    /// </summary>
    public void SetRepairNeeded(bool repairNeeded)
    {
        _repairNeeded = repairNeeded;
    }

    public bool IsRepairNeeded()
    {
        return _repairNeeded;
    }

    public void ReportProgress(string message, long size)
    {
        Progress.Add1(size);
        SetProgressMessage(message);
    }

    public void ReportProgress(long size)
    {
        Progress.Add1(size);
    }

    public void SetProgressMessage(string message)
    {
        Progress.Label = message;
        Messages.Report(new Message(message));
    }

    /// <summary>
    /// Throws NotEnoughDiskSpaceException when the game folder's drive has less free space than
    /// required.
    /// </summary>
    public void EnsureDiskSpace(long required)
    {
        long available = new DriveInfo(Path.GetFullPath(Settings.GetGamePath())).AvailableFreeSpace;
        if (available < required)
        {
            throw new NotEnoughDiskSpaceException(required, available);
        }
    }
}
