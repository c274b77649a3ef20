/*
 * Exercises the Bridge file-system wrapper against a real temporary folder. It covers path
 * building, reading and writing, streams, copy, move, replace and delete, deleting by pattern,
 * attributes and write times, and recreating a file through a temporary copy. xUnit creates a new
 * instance for each test, so every test gets its own TempFolder from the field initializer, and
 * Dispose disposes it afterwards. Most expected values come straight from System.IO, so the
 * wrapper is checked against the framework's own answer on the platform running the tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

public class BridgeTests : IDisposable
{
    private readonly TempFolder _temp = new TempFolder();
    private readonly Bridge _fs = new Bridge();

    public void Dispose()
    {
        _temp.Dispose();
    }

    /// <summary>
    /// Builds a file path under the temporary root, joining the parts with TempFolder.Combine.
    /// </summary>
    private FilePath P(params string[] parts)
    {
        return FilePath.Create(_temp.Combine(parts));
    }

    [Fact]
    public void CombinesAndNormalisesPaths()
    {
        Assert.Equal(Path.Combine("a", "b"), _fs.Combine("a", "b").FullPath);
        Assert.Equal(Path.Combine("a", "b", "c"), _fs.Combine("a", "b", "c").FullPath);
        // For a combined file path, DirectoryPath is expected to be everything before the last
        // part. CombineDirectory treats the whole result as a directory, so its DirectoryPath is
        // the full "a/b".
        Assert.Equal("a", _fs.Combine("a", "b").DirectoryPath);
        Assert.Equal(Path.Combine("a", "b"), _fs.CombineDirectory("a", "b").DirectoryPath);
        // Join is expected to use forward slashes and to collapse the separators between pieces.
        // The trailing slash of the base and the leading slash of "/a.dat" yield
        // ".../1.0.0/Game/a.dat" with exactly one slash between each piece.
        Assert.Equal("http://host/builds/1.0.0/Game/a.dat", _fs.Join("http://host/builds/1.0.0/", "Game", "/a.dat").FullPath);
        // GetNormalizedPath is expected to give the absolute path with backslashes turned into
        // forward slashes. GetFullPath on the next line keeps the platform's separators.
        Assert.Equal(Path.GetFullPath("x.txt").Replace('\\', '/'), _fs.GetNormalizedPath(FilePath.Create("x.txt")).FullPath);
        Assert.Equal(Path.GetFullPath("x.txt"), _fs.GetFullPath(FilePath.Create("x.txt")).FullPath);
        Assert.Equal(Directory.GetCurrentDirectory(), _fs.GetCurrentDirectory().FullPath);
        Assert.Equal(_temp.Root, _fs.GetDirectory(P("f.txt")).FullPath);
        Assert.Equal("f.txt", _fs.GetFileName(P("f.txt")));
        // The temporary path is the file path with ".temp.delete_me" appended.
        // DeleteTemporaryFiles and RecreateFile below rely on the same suffix.
        Assert.Equal(_temp.Combine("f.txt") + ".temp.delete_me", _fs.GetTemporaryPath(P("f.txt")));
        Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Game", "save.dat"),
            _fs.GetApplicationDataPath(Path.Combine("Game", "save.dat")).FullPath);
    }

    [Fact]
    public void ReadsWritesAndTellsWhatExists()
    {
        FilePath file = P("sub", "f.txt");
        // The folder does not exist yet and is created before the first write, so the test does
        // not depend on WriteAllText creating parent folders.
        FilePath folder = FilePath.CreateDirectory(_temp.Combine("sub"));
        Assert.False(_fs.Exists(file));
        Assert.False(_fs.DirectoryExists(folder));

        _fs.CreateDirectory(folder);
        _fs.WriteAllText(file, "one");
        _fs.AppendText(file, " two");

        Assert.True(_fs.Exists(file) && _fs.IsFile(file));
        Assert.False(_fs.IsFile(folder));
        Assert.True(_fs.DirectoryExists(folder) && !_fs.DirectoryExists(file));
        Assert.True(_fs.IsAccessible(file) && _fs.IsAccessible(file, true));
        // A missing file is expected to report false rather than throw.
        Assert.False(_fs.IsAccessible(P("missing.txt")));
        Assert.Equal("one two", _fs.ReadAllText(file));

        // WriteAllBytes replaces the text entirely, so the length is 3, not 7 plus 3.
        _fs.WriteAllBytes(file, new byte[] { 1, 2, 3 });
        Assert.Equal(new byte[] { 1, 2, 3 }, _fs.ReadAllBytes(file));
        Assert.Equal(3, _fs.GetLength(file));

        // The folder still holds f.txt here, so DeleteDirectory is expected to remove a folder
        // together with its contents.
        _fs.DeleteDirectory(folder);
        Assert.False(_fs.DirectoryExists(folder));
    }

    [Fact]
    public void CreatesAndOpensStreams()
    {
        FilePath file = P("s.bin");
        using (Stream stream = _fs.CreateFile(file))
        {
            // Three bytes from CreateFile plus one appended byte make the 4 checked below.
            stream.Write(new byte[] { 9, 9, 9 }, 0, 3);
        }
        using (Stream stream = _fs.Open(file, FileMode.Append, FileAccess.Write))
        {
            stream.WriteByte(7);
        }
        // Two read streams are open on the same file at once, so Open without a mode is expected
        // to allow shared reading.
        using (Stream reader = _fs.Open(file))
        using (Stream stream = _fs.Open(file, FileMode.Open, FileAccess.Read))
        {
            Assert.Equal(4, stream.Length);
        }
        // Creating an existing file is expected to truncate it to zero bytes.
        using (_fs.CreateFile(file))
        {
        }
        Assert.Equal(0, _fs.GetLength(file));
    }

    [Fact]
    public void CopiesMovesReplacesAndDeletesFiles()
    {
        FilePath a = FilePath.Create(_temp.Write("a.txt", "A"));
        FilePath b = FilePath.Create(_temp.Write("b.txt", "B"));
        FilePath c = P("c.txt");

        // The target b already exists, so CopyFile is expected to overwrite it.
        _fs.CopyFile(a, b);
        Assert.Equal("A", _fs.ReadAllText(b));
        _fs.MoveFile(a, c);
        Assert.False(_fs.Exists(a));
        _fs.WriteAllText(b, "new");
        // ReplaceFile puts b's contents at c and removes b, as the next two checks show.
        _fs.ReplaceFile(b, c);
        Assert.False(_fs.Exists(b));
        Assert.Equal("new", _fs.ReadAllText(c));
        _fs.DeleteFile(c);
        Assert.False(_fs.Exists(c));
    }

    [Fact]
    public void DeletesByPatternAndCleansTemporaryCopies()
    {
        _temp.Write("keep.txt", "k");
        _temp.Write("x.log", "l");
        _temp.Write(Path.Combine("sub", "y.log"), "l");
        _temp.Write("a.dat.temp.delete_me", "t");

        // The count of 2 includes sub/y.log, so the pattern search is expected to go into
        // subfolders.
        Assert.Equal(2, _fs.DeleteFiles(FilePath.CreateDirectory(_temp.Root), "*.log"));
        // Only the file with the ".temp.delete_me" suffix is removed, giving 1.
        Assert.Equal(1, _fs.DeleteTemporaryFiles(FilePath.CreateDirectory(_temp.Root)));
        // After both deletions, sub is left empty and only keep.txt remains. GetAllFiles and
        // FindFiles are expected to list files only, not the empty folder.
        Assert.Equal(new[] { _temp.Combine("keep.txt") }, _fs.GetAllFiles(FilePath.CreateDirectory(_temp.Root)).Select(f => f.FullPath));
        Assert.Equal(new[] { _temp.Combine("keep.txt") }, _fs.FindFiles(FilePath.CreateDirectory(_temp.Root)).Select(f => f.FullPath));
    }

    [Fact]
    public void SetsAttributesAndWriteTimesAndListsEntries()
    {
        FilePath file = FilePath.Create(_temp.Write(Path.Combine("Game", "Data", "a.dat"), "12345"));
        var time = new DateTime(2024, 5, 1, 10, 15, 30, DateTimeKind.Utc);

        _fs.SetLastWriteTime(file, time);
        _fs.SetAttributes(file, FileAttributes.ReadOnly);

        FileEntry entry = _fs.GetEntry(file);
        Assert.Equal("a.dat", entry.Name);
        // The file was written with "12345", so its size is 5.
        Assert.Equal(5, entry.Size);
        Assert.Equal(time, entry.LastWriteTime);
        // The entry is expected to keep the UTC kind of the time it was given.
        Assert.Equal(DateTimeKind.Utc, entry.LastWriteTime.Kind);
        Assert.True(entry.Attributes.HasFlag(FileAttributes.ReadOnly));
        Assert.Equal(new[] { "a.dat" }, _fs.GetEntries(FilePath.CreateDirectory(_temp.Combine("Game", "Data"))).Select(e => e.Name));

        _temp.Write(Path.Combine("Game", "b.dat"), "b");
        // The keys are paths relative to the second folder, using forward slashes, and include
        // nested files. That gives "Game/Data/a.dat" and "Game/b.dat", two entries in all.
        _fs.GetEntries(FilePath.CreateDirectory(_temp.Combine("Game")), FilePath.CreateDirectory(_temp.Root), out FileEntry[] entries, out var byName);
        Assert.Equal(2, entries.Length);
        Assert.Equal(new[] { "Game/Data/a.dat", "Game/b.dat" }, byName.Keys.OrderBy(k => k, StringComparer.Ordinal));
        Assert.Equal(5, byName["Game/Data/a.dat"].Size);

        // A time of unspecified kind is compared with File.GetLastWriteTime, which returns local
        // time. Equality therefore shows that SetLastWriteTime treats an unspecified time as
        // local.
        var unspecified = new DateTime(2024, 5, 1, 10, 15, 30);
        _fs.SetLastWriteTime(file, unspecified);
        Assert.Equal(unspecified, File.GetLastWriteTime(file.FullPath));
        _fs.SetLastModified(file, unspecified.AddHours(1));
        Assert.Equal(unspecified.AddHours(1), File.GetLastWriteTime(file.FullPath));
    }

    [Fact]
    public void RecreatesAFileThroughATemporaryCopy()
    {
        FilePath file = FilePath.Create(_temp.Write("r.txt", "data"));
        // A stale temporary copy already exists at the suffixed path before RecreateFile runs.
        _temp.Write("r.txt.temp.delete_me", "stale");

        _fs.RecreateFile(file);

        Assert.Equal("data", _fs.ReadAllText(file));
        // The temporary path ends up holding "data", so the stale "stale" copy was overwritten,
        // and the file itself keeps its contents.
        Assert.Equal("data", File.ReadAllText(_fs.GetTemporaryPath(file)));
        // A directory path has no assertion; reaching the end without an exception is the check.
        _fs.RecreateFile(FilePath.CreateDirectory(_temp.Root));
    }
}
