/*
 * Drives Repairer against a local HTTP server and a temporary game folder. Five build files are
 * served under /builds/1.0.0/Game/, and DamageTheGame spoils the local copies in different ways.
 * The tests then check that a repair restores content, write time and attributes, and downloads
 * only the files whose content differs. Further tests cover the repair-needed flag, the refusal of
 * an escaping path, the disk-space check, the downloader's three attempts and how ChunkQueue cuts
 * files into inclusive byte ranges.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Launcher.Core;
using LauncherPatcher;
using Xunit;

public class RepairerTests : IDisposable
{
    /// <summary>
    /// This one UTC time is the LastWriting of every definition entry and the default local write
    /// time. Only the files a test deliberately ages differ in time.
    /// </summary>
    private static readonly DateTime Published = new DateTime(2024, 5, 1, 10, 15, 0, DateTimeKind.Utc);
    private readonly TempFolder _temp = new TempFolder();
    private readonly TestHttpServer _server = new TestHttpServer();
    /// <summary>
    /// Each file's content names the damage DamageTheGame applies to it. Data/a.dat is never
    /// written locally, so it is missing.
    /// </summary>
    private readonly Dictionary<string, byte[]> _build = new Dictionary<string, byte[]>
    {
        ["Data/a.dat"] = Encoding.ASCII.GetBytes("missing file"),
        ["Data/b.dat"] = Encoding.ASCII.GetBytes("file of the wrong size"),
        ["c.dat"] = Encoding.ASCII.GetBytes("wrong attributes"),
        ["d.dat"] = Encoding.ASCII.GetBytes("other time, same hash"),
        ["e.dat"] = Encoding.ASCII.GetBytes("other time, other hash"),
    };

    public RepairerTests()
    {
        foreach (var file in _build)
        {
            // The served path is builds, then the version, then the game folder, then the relative
            // path. It matches Version(1, 0, 0) and GameFolderName "Game" passed in Context.
            _server.Files["/builds/1.0.0/Game/" + file.Key] = file.Value;
        }
    }

    public void Dispose()
    {
        _server.Dispose();
        _temp.Dispose();
    }

    /// <summary>
    /// Lowercase hex SHA-1 of the bytes, two characters per byte (0x0A becomes "0a"), in the form
    /// the definition's Hash field carries.
    /// </summary>
    private static string Sha1Hex(byte[] data)
    {
        using (SHA1 sha1 = SHA1.Create())
        {
            return string.Concat(sha1.ComputeHash(data).Select(b => b.ToString("x2")));
        }
    }

    private BuildDefinition Definition()
    {
        // Describes the intact build: every file with its true size and hash, Normal attributes
        // and the Published time.
        return new BuildDefinition
        {
            Entries = _build.Select(file => new BuildDefinitionEntry
            {
                RelativePath = file.Key,
                Size = file.Value.Length,
                LastWriting = Published,
                Hash = Sha1Hex(file.Value),
                Attributes = FileAttributes.Normal
            }).ToArray()
        };
    }

    /// <summary>
    /// Writes a file under Game and sets its UTC write time, defaulting to Published so no
    /// unintended time difference appears.
    /// </summary>
    private string Local(string relativePath, string text, DateTime? time = null)
    {
        string path = _temp.Write(Path.Combine("Game", relativePath), text);
        File.SetLastWriteTimeUtc(path, time ?? Published);
        return path;
    }

    private UpdatingContext Context(bool deleteUnusedFiles, ILogger logger, BuildDefinition definition = null)
    {
        // The root is the temporary folder and RemoteUrl is the test server, so every download
        // goes to _server.
        var settings = new LauncherSettings { RootPath = _temp.Root, GameFolderName = "Game", RemoteUrl = _server.Url, DeleteUnusedFiles = deleteUnusedFiles };
        return new UpdatingContext(settings, new Bridge(), logger, definition ?? Definition(), new Launcher.Core.Versioning.Version(1, 0, 0), new Downloader());
    }

    private void Repair(bool deleteUnusedFiles)
    {
        using (var logger = new Logger(new Bridge(), _temp.Combine("logs", "launcher.log"), true))
        {
            UpdatingContext context = Context(deleteUnusedFiles, logger);
            var messages = new List<string>();
            // Message texts are collected so the assertions below can check the progress strings
            // the repair reports.
            context.Messages.Handler.AddListener(message => messages.Add(message.Text));

            new Repairer(context).Update();

            // Three files need downloading (a, b and e, per the request list in
            // RepairsEveryKindOfDamage), hence the counts 1/3 and 3/3.
            Assert.Contains("Downloading File 1/3", messages);
            Assert.Contains("Updated file: File 3/3", messages);
            Assert.Equal(100, context.Progress.Percent);
        }
    }

    private void DamageTheGame()
    {
        // b.dat is shorter than its definition size.
        Local("Data/b.dat", "short");
        // c.dat has correct content and time but is ReadOnly, so only its attributes differ.
        File.SetAttributes(Local("c.dat", "wrong attributes"), FileAttributes.ReadOnly);
        // d.dat differs only in time. Its hash still matches, and the request list shows it is
        // fixed without a download.
        Local("d.dat", "other time, same hash", Published.AddHours(-3));
        // e.dat differs in both time and content, so it has to be downloaded again.
        Local("e.dat", "other time, OTHER hash", Published.AddDays(-1));
        // extra.txt is not in the definition, so it is deleted only when DeleteUnusedFiles is
        // true.
        Local("extra.txt", "not in the build");
    }

    [Fact]
    public void RepairsEveryKindOfDamage()
    {
        DamageTheGame();

        Repair(true);

        foreach (var file in _build)
        {
            string path = _temp.Combine("Game", file.Key);
            Assert.Equal(file.Value, File.ReadAllBytes(path));
            Assert.Equal(Published, File.GetLastWriteTimeUtc(path));
            Assert.Equal(FileAttributes.Normal, File.GetAttributes(path));
        }
        Assert.False(File.Exists(_temp.Combine("Game", "extra.txt")));
        // No request carries a Range suffix. c.dat and d.dat are absent, so their attributes and
        // times were restored locally.
        Assert.Equal(
            new[] { "/builds/1.0.0/Game/Data/a.dat", "/builds/1.0.0/Game/Data/b.dat", "/builds/1.0.0/Game/e.dat" },
            _server.Requests.OrderBy(r => r, StringComparer.Ordinal));
    }

    [Fact]
    public void KeepsUnlistedFilesUnlessAsked()
    {
        DamageTheGame();

        Repair(false);

        Assert.True(File.Exists(_temp.Combine("Game", "extra.txt")));
    }

    [Fact]
    public void TellsWhetherARepairIsNeeded()
    {
        using (var logger = new Logger(new Bridge(), _temp.Combine("logs", "launcher.log"), false))
        {
            // Only d.dat exists locally, with matching content but the default time, and the other
            // files are missing, so a repair is needed.
            Local("d.dat", "other time, same hash");
            Assert.True(new Repairer(Context(false, logger)).IsRepairNeeded());

            new Repairer(Context(false, logger)).Update();

            // A fresh context after the repair reports nothing to repair until
            // SetRepairNeeded(true) forces it.
            UpdatingContext after = Context(false, logger);
            Assert.False(new Repairer(after).IsRepairNeeded());
            after.SetRepairNeeded(true);
            Assert.True(new Repairer(after).IsRepairNeeded());
        }
    }

    [Fact]
    public void RefusesAPathOutsideTheGameFolder()
    {
        BuildDefinition definition = Definition();
        // A path with ".." resolves outside the Game folder. Update must throw
        // InvalidDataException before it sends any request.
        definition.Entries[0].RelativePath = "../escape.dat";

        using (var logger = new Logger(new Bridge(), _temp.Combine("logs", "launcher.log"), false))
        {
            Assert.Throws<InvalidDataException>(() => new Repairer(Context(false, logger, definition)).Update());
        }
        Assert.Empty(_server.Requests);
    }

    [Fact]
    public void StopsWhenTheDiskIsTooSmall()
    {
        BuildDefinition definition = Definition();
        // 1 << 60 bytes is about 1.15 × 10^18, far beyond any disk, so the space check fails
        // before any download.
        definition.Entries[0].Size = 1L << 60;

        using (var logger = new Logger(new Bridge(), _temp.Combine("logs", "launcher.log"), false))
        {
            var error = Assert.Throws<NotEnoughDiskSpaceException>(() => new Repairer(Context(false, logger, definition)).Update());
            Assert.True(error.RequiredSpace > error.AvailableSpace);
        }
        Assert.Empty(_server.Requests);
    }

    [Fact]
    public void DownloaderRetriesThenFails()
    {
        // /missing.dat is not in Files, so the server answers 404 on every try.
        var entry = new DownloadEntry(_server.Url + "/missing.dat", "missing.dat", _temp.Root, _temp.Combine("missing.dat"), new BuildDefinitionEntry());
        var tries = new List<int>();

        // The second callback receives the attempt index. Three attempts (0, 1, 2) are expected
        // before the exception escapes.
        Assert.ThrowsAny<Exception>(() => new Downloader().Download(new List<DownloadEntry> { entry }, (e, i) => tries.Add(i), size => { }, (e, i) => { }));

        Assert.Equal(new[] { 0, 1, 2 }, tries);
    }

    /// <summary>
    /// Every Build variant is paired with TryTakeC, and BuildH with every TryTake variant, so each
    /// builder and each taker meets the same expectation.
    /// </summary>
    [Theory]
    [InlineData("BuildH", "TryTakeC")]
    [InlineData("BuildA", "TryTakeC")]
    [InlineData("BuildB", "TryTakeC")]
    [InlineData("BuildC", "TryTakeC")]
    [InlineData("BuildD", "TryTakeC")]
    [InlineData("BuildE", "TryTakeC")]
    [InlineData("BuildF", "TryTakeC")]
    [InlineData("BuildG", "TryTakeC")]
    [InlineData("BuildH", "TryTakeA")]
    [InlineData("BuildH", "TryTakeB")]
    [InlineData("BuildH", "TryTakeD")]
    [InlineData("BuildH", "TryTakeE")]
    [InlineData("BuildH", "TryTakeF")]
    [InlineData("BuildH", "TryTakeG")]
    [InlineData("BuildH", "TryTakeH")]
    public void ChunkQueueCutsFilesIntoInclusivePieces(string build, string take)
    {
        DownloadEntry File(long size)
        {
            return new DownloadEntry("", "", "", "", new BuildDefinitionEntry { Size = size });
        }
        // File sizes are 5 and 3 bytes. Source identity, not content, tells the pieces apart.
        DownloadEntry first = File(5), second = File(3);

        // The builder is static, so it is invoked with a null target.
        var queue = (ChunkQueue)typeof(ChunkQueue).GetMethod(build).Invoke(null, new object[] { new List<DownloadEntry> { first, second }, new ChunkSettings { SplitCount = 2, MinChunkSize = 2, MaxChunkSize = 4 } });
        // The out parameter comes back through the reflection argument array, which is why args[0]
        // is read after Invoke.
        bool Take(out ChunkQueue.DequeueResult taken)
        {
            var args = new object[1];
            bool result = (bool)typeof(ChunkQueue).GetMethod(take).Invoke(queue, args);
            taken = (ChunkQueue.DequeueResult)args[0];
            return result;
        }

        Assert.Equal(5, queue.Count);
        var pieces = new List<string>();
        for (int i = 0; i < 5 && Take(out ChunkQueue.DequeueResult taken); i++)
        {
            pieces.Add(string.Format("{0}:{1}-{2}{3}{4}", taken.Chunk.Source == first ? "a" : "b", taken.Chunk.Start, taken.Chunk.End, taken.IsFirst ? " first" : "", taken.IsLast ? " last" : ""));
        }
        // Ranges are inclusive. With these settings each piece holds at most 2 bytes, so 5 bytes
        // split into 0-1, 2-3 and 4-4, and 3 bytes split into 0-1 and 2-2. IsFirst and IsLast mark
        // the ends of each file.
        Assert.Equal(new[] { "a:0-1 first", "a:2-3", "a:4-4 last", "b:0-1 first", "b:2-2 last" }, pieces);
        Assert.True(queue.IsEmpty);
        // On an empty queue the take returns false and a default result whose Chunk is null.
        Assert.False(Take(out ChunkQueue.DequeueResult none));
        Assert.Null(none.Chunk);
    }
}
