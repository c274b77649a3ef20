/*
 * Tests ResumableDownload and NetworkAvailabilityChecker against a local TestHttpServer serving a
 * 10000-byte file. The resume offset is expected to equal the bytes already in the target,
 * resuming sends a "bytes=N-" range, and a server that ignores the range still yields the exact
 * file. The checker tests map an existing, a missing and a forbidden URL onto its predicates, and
 * check interface speed thresholds at the extremes.
 */
using System;
using System.IO;
using System.Linq;
using CalviTor.Patch.Launcher;
using Xunit;

public class NetworkTests : IDisposable
{
    private readonly TestHttpServer _server = new TestHttpServer();
    private readonly byte[] _data = Enumerable.Range(0, 10000).Select(i => (byte)(i * 7)).ToArray();

    public NetworkTests()
    {
        // The server answers each path from this map; paths not in it are treated as missing.
        _server.Files["/file.bin"] = _data;
    }

    public void Dispose()
    {
        _server.Dispose();
    }

    private static void Fetch(string url, MemoryStream target)
    {
        // Fetch closes the download in finally, even when copying the response fails.
        ResumableDownload download = ResumableDownload.RequestResume(url, target, null, null);
        try
        {
            download.ResponseStream.CopyTo(target);
        }
        finally
        {
            download.Close();
        }
    }

    [Fact]
    public void DownloadsAFreshFile()
    {
        var target = new MemoryStream();
        ResumableDownload download = ResumableDownload.RequestResume(_server.Url + "/file.bin", target, null, null);
        // An empty target means no resume, so the offset is 0 and the content length is the full
        // 10000 bytes.
        Assert.Equal(0, download.ResumeOffset);
        Assert.Equal(10000, download.ContentLength);
        download.ResponseStream.CopyTo(target);
        download.Close();

        Assert.Equal(_data, target.ToArray());
        Assert.Equal(new[] { "/file.bin" }, _server.Requests);
    }

    [Fact]
    public void ResumesHalfAFile()
    {
        var target = new MemoryStream();
        target.Write(_data, 0, 5000);

        ResumableDownload download = ResumableDownload.RequestResume(_server.Url + "/file.bin", target, null, null);
        Assert.Equal(5000, download.ResumeOffset);
        // After 5000 bytes are already in the target, the content length is the remaining 5000,
        // not the file's total.
        Assert.Equal(5000, download.ContentLength);
        download.ResponseStream.CopyTo(target);
        download.Close();

        Assert.Equal(_data, target.ToArray());
        // The logged request carries the range "bytes=5000-", starting at the first missing byte.
        Assert.Equal(new[] { "/file.bin bytes=5000-" }, _server.Requests);
    }

    [Fact]
    public void RestartsWhenTheServerIgnoresTheRange()
    {
        _server.IgnoreRange = true;
        var target = new MemoryStream();
        // The target holds 3000 zero bytes that do not match the file. Ending with exactly _data
        // shows the prefix was discarded and the download started over from byte 0.
        target.Write(new byte[3000], 0, 3000);

        Fetch(_server.Url + "/file.bin", target);

        Assert.Equal(_data, target.ToArray());
    }

    [Fact]
    public void MissingFileThrows()
    {
        Assert.ThrowsAny<Exception>(() => Fetch(_server.Url + "/missing.bin", new MemoryStream()));
    }

    [Fact]
    public void UrlChecksReadTheStatus()
    {
        var checker = new NetworkAvailabilityChecker();
        // The forbidden file is given status 403, while /missing.bin is not in the file map.
        _server.Statuses["/forbidden.bin"] = 403;
        Assert.True(checker.IsUrlInformational(_server.Url + "/file.bin", out _));
        Assert.False(checker.IsUrlBlocked(_server.Url + "/file.bin", out _));
        Assert.True(checker.IsUrlBlocked(_server.Url + "/missing.bin", out _));
        Assert.False(checker.IsUrlRestricted(_server.Url + "/file.bin", out _));
        Assert.True(checker.IsUrlRestricted(_server.Url + "/forbidden.bin", out _));

        Assert.True(checker.IsUrlReachable(_server.Url + "/file.bin", out Exception none));
        Assert.Null(none);
        Assert.False(checker.IsUrlReachable(_server.Url + "/missing.bin", out Exception notFound));
        // A missing file makes the URL unreachable without an exception, whereas a refused
        // connection on port 1 reports one.
        Assert.Null(notFound);
        Assert.False(checker.IsUrlReachable("http://127.0.0.1:1/", out Exception refused));
        Assert.NotNull(refused);
    }

    [Fact]
    public void NoInterfaceIsFastEnoughForTheHighestSpeed()
    {
        var checker = new NetworkAvailabilityChecker();
        // No interface can reach a speed of long.MaxValue, so the network counts as unavailable
        // and down.
        Assert.False(checker.IsNetworkAvailable(long.MaxValue));
        Assert.True(checker.IsNetworkDown(long.MaxValue));
        Assert.True(checker.IsInterfaceDown(long.MaxValue));
        // At speed 0 the answer depends on the machine, so only the consistency between the checks
        // is tested.
        Assert.Equal(!checker.IsNetworkAvailable(0), checker.IsNetworkDown(0));
        Assert.Equal(!checker.IsNetworkAvailable(0), checker.IsInterfaceDown(0));
    }
}
