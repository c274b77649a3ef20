/*
 * Exercises ZipHelper's archive creators and extractors inside a temporary folder. Each test
 * builds a three-file source tree, one file nested, through Source, archives and extracts it, then
 * compares sorted relative listings. xUnit disposes the folder after each test.
 */
using System;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

public class ZipTests : IDisposable
{
    private readonly TempFolder _temp = new TempFolder();

    public void Dispose()
    {
        _temp.Dispose();
    }

    private string Source()
    {
        _temp.Write(Path.Combine("source", "a.txt"), "alpha");
        _temp.Write(Path.Combine("source", "skip.log"), "log");
        _temp.Write(Path.Combine("source", "sub", "b.bin"), new string('b', 5000));
        return _temp.Combine("source");
    }

    /// <summary>
    /// Paths are made relative, use forward slashes and are sorted ordinally, so listings compare
    /// the same on any path separator or culture.
    /// </summary>
    private static string[] Files(string folder)
    {
        return Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
            .Select(f => Path.GetRelativePath(folder, f).Replace('\\', '/')).OrderBy(f => f, StringComparer.Ordinal).ToArray();
    }

    [Theory]
    [InlineData("CreateZipC", "ExtractZipB")]
    [InlineData("CreateZipA", "ExtractZipA")]
    [InlineData("CreateZipB", "ExtractZipC")]
    [InlineData("CreateZipC", "ExtractZipE")]
    [InlineData("CreateZipC", "ExtractZipD")]
    public void CompressesAndExtractsWithAPassword(string compress, string extract)
    {
        string source = Source();
        string zip = _temp.Combine("out.zip");

        // The theory data names each creator and extractor pairing, which is called by reflection
        // with the archive path, the password "secret", the source folder, 9 and a null filter.
        typeof(ZipHelper).GetMethod(compress).Invoke(null, new object[] { zip, "secret", source, 9, null });
        typeof(ZipHelper).GetMethod(extract).Invoke(null, new object[] { zip, "secret", _temp.Combine("target") });

        Assert.Equal(new[] { "a.txt", "skip.log", "sub/b.bin" }, Files(_temp.Combine("target")));
        foreach (string file in Files(source))
        {
            Assert.Equal(File.ReadAllBytes(Path.Combine(source, file)), File.ReadAllBytes(Path.Combine(_temp.Combine("target"), file)));
        }
        // With FileShare.None, this open throws if either helper still holds the archive.
        File.Open(zip, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        File.Delete(zip);
    }

    [Fact]
    public void FilterLeavesFilesOut()
    {
        string zip = _temp.Combine("filtered.zip");

        // The predicate rejects paths ending in .log, so only two files reach the archive.
        ZipHelper.CreateZipC(zip, null, Source(), 5, path => !path.EndsWith(".log"));
        ZipHelper.ExtractZipB(zip, null, _temp.Combine("target"));

        Assert.Equal(new[] { "a.txt", "sub/b.bin" }, Files(_temp.Combine("target")));
    }

    [Fact]
    public void RefusesAnEntryOutsideTheOutputFolder()
    {
        string zip = _temp.Combine("evil.zip");
        // The only entry's name climbs one level above whatever folder it is extracted into.
        using (var stream = new ZipOutputStream(File.Create(zip)))
        {
            stream.PutNextEntry(new ZipEntry("../outside.txt"));
            stream.Write(new byte[] { 1, 2, 3 }, 0, 3);
            stream.CloseEntry();
        }
        // Extracting into deep/target would put ../outside.txt in deep, which the final check
        // looks at.
        string target = _temp.Combine("deep", "target");

        Assert.Throws<IOException>(() => ZipHelper.ExtractZipB(zip, null, target));

        Assert.False(File.Exists(_temp.Combine("deep", "outside.txt")));
        File.Delete(zip);
    }
}
