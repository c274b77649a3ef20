// The host's part of a repair: given the URL the builds are published under, the game's root
// folder and a local copy of the published build, repair the game folder and show the progress.
//
//   dotnet run --project examples/Example -- <remote URL> <root folder> <local copy of builds/1.0.0/Game>
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using Launcher.Core;
using Launcher.Launcher.Scripts.UI;
using LauncherPatcher;
using UnityEngine;

// Arguments are positional, so fewer than three throws before anything is read, and both folders
// are turned into absolute paths.
string remoteUrl = args[0];
string root = Path.GetFullPath(args[1]);
string publishedGame = Path.GetFullPath(args[2]);

// The build definition comes from the local copy: each file there becomes an entry with its
// forward-slash relative path, size, UTC write time, lowercase hex SHA-1 and attributes.
var buildDefinition = new BuildDefinition
{
    Entries = Directory.GetFiles(publishedGame, "*", SearchOption.AllDirectories).Select(file =>
    {
        using var sha1 = SHA1.Create();
        using var stream = File.OpenRead(file);
        return new BuildDefinitionEntry
        {
            RelativePath = Path.GetRelativePath(publishedGame, file).Replace('\\', '/'),
            Size = stream.Length,
            LastWriting = File.GetLastWriteTimeUtc(file),
            Hash = Convert.ToHexString(sha1.ComputeHash(stream)).ToLowerInvariant(),
            Attributes = File.GetAttributes(file)
        };
    }).ToArray()
};

var fileSystem = new Bridge();
using var logger = new Logger(fileSystem, Path.Combine(root, "logs", "launcher.log"), true);
var settings = new LauncherSettings { RootPath = root, GameFolderName = "Game", RemoteUrl = remoteUrl, DeleteUnusedFiles = true };
var context = new UpdatingContext(settings, fileSystem, logger, buildDefinition, new Launcher.Core.Versioning.Version(1, 0, 0), new Downloader());

var bar = new ProgressBar { fill = new RectTransform() };
// Update is nonpublic, so it is fetched by reflection and invoked on every message, which runs the
// bar's per-frame code once per message.
MethodInfo frame = typeof(ProgressBar).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic);
context.Messages.Handler.AddListener(message =>
{
    // Percent is divided by 100 for the bar, e.g. 45 gives 0.45.
    bar.progress = context.Progress.Percent / 100f;
    frame.Invoke(bar, null);
    Console.WriteLine("[{0,3}%] {1}", context.Progress.Percent, message.Text);
});

var repairer = new Repairer(context);
Console.WriteLine(repairer.IsRepairNeeded() ? "Repairing {0} files..." : "All {0} files look right; checking them.", buildDefinition.Entries.Length);
try
{
    repairer.Update();
}
catch (Exception ex)
{
    // An exception without a user-friendly message is rethrown with its stack; otherwise it is
    // shown, logged and ends the run with exit code 1.
    if (!UpdateErrorHandler.TryShowUserFriendlyMessage(ex, settings.GetGamePath(), out var message))
    {
        throw;
    }
    Console.WriteLine(message.Title);
    Console.WriteLine(message.Message);
    logger.Error(ex, message.LogText);
    return 1;
}
// P0 prints the fill's anchorMax.x as a whole percent, e.g. 1 shows as 100 percent.
Console.WriteLine("Done. Progress bar at {0:P0}.", bar.fill.anchorMax.x);
return 0;
