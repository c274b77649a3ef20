using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Xunit;

public class DeltaTests
{
    private readonly byte[] _old = Enumerable.Range(0, 10000).Select(i => (byte)(i * 13 + i / 11)).ToArray();
    private readonly byte[] _added = Enumerable.Range(0, 700).Select(i => (byte)(255 - i % 200)).ToArray();

    private byte[] NewFile()
    {
        return _old.Skip(1000).Take(3000).Concat(_added).Concat(_old.Skip(6000).Take(3000)).ToArray();
    }

    private static byte[] Sha1(byte[] data)
    {
        using (SHA1 sha1 = SHA1.Create())
        {
            return sha1.ComputeHash(data);
        }
    }

    private byte[] WriteDelta()
    {
        var output = new MemoryStream();
        var writer = new VVVVWVWVWWVWWVVWWVWWWVWVVWWVWVVVVWWVWVVVWVVVWVV(output);
        writer.WriteFlaggedRecord(SupportedAlgorithms.Hashing.Default(), Sha1(NewFile()));
        writer.WriteStringPairB(new VVVWWWVVWWVWVWVWWWWWWWWVVVWVVVVWWVVWWWWVVWWWVVW { VWWWVVWVVVWVWVVVWWVWWWVWWVWVWVWWVWVVVVWWVVVWVWV = 1000, WWWWWVWVVVWWWVVWVVWWWWVVVWWVWWVVWWWWVVWWWVVVWVW = 3000 });
        var source = new MemoryStream(new byte[50].Concat(_added).ToArray());
        writer.WriteStreamSegment(source, 50, _added.Length);
        writer.WriteStringPairB(new VVVWWWVVWWVWVWVWWWWWWWWVVVWVVVVWWVVWWWWVVWWWVVW { VWWWVVWVVVWVWVVVWWVWWWVWWVWVWVWWVWVVVVWWVVVWVWV = 6000, WWWWWVWVVVWWWVVWVVWWWWVVVWWVWWVVWWWWVVWWWVVVWVW = 3000 });
        return output.ToArray();
    }

    [Fact]
    public void WritesAndAppliesADelta()
    {
        var reader = new PatcherUpdater(new MemoryStream(WriteDelta()), new NullProgressReporter());

        Assert.Equal("SHA1", reader.GetManifest().Id);
        Assert.Equal(Sha1(NewFile()), reader.GetUpdaterBytes());

        var rebuilt = new List<byte>();
        reader.ReadDeltaDefinition(
            data => rebuilt.AddRange(data),
            (start, length) => rebuilt.AddRange(_old.Skip((int)start).Take((int)length)));

        Assert.Equal(NewFile(), rebuilt.ToArray());
        Assert.Equal(Sha1(NewFile()), Sha1(rebuilt.ToArray()));
    }

    [Fact]
    public void OtherReadersReadTheSameHeader()
    {
        var other = new VWVWWVWWWVVVWWVVWVWWWVWVVVWVVVWVWWWWWVVVWWVVWWV(new MemoryStream(WriteDelta()), new NullProgressReporter());
        Assert.Equal("SHA1", other.GetMetadata().Id);
        Assert.Equal(Sha1(NewFile()), other.GetPayload());

        var context = new UpdatingContext(new MemoryStream(WriteDelta()), new NullProgressReporter());
        Assert.Equal("SHA1", context.Version.Id);
        Assert.Equal(Sha1(NewFile()), context.VersionBuffer);
    }

    [Fact]
    public void RejectsAWrongMagicOrFormatByte()
    {
        byte[] badMagic = WriteDelta();
        badMagic[0] ^= 0xFF;
        Assert.Throws<PatchFormatException>(() => new PatcherUpdater(new MemoryStream(badMagic), new NullProgressReporter()).GetUpdaterBytes());

        byte[] badFormat = WriteDelta();
        badFormat[VVVWWVWWVVVWVVVVWVVVVWWWWWWVWWVVWVWWVVVVWWVWVVV.VWVWVVVVVVVVVWVVVWVWVWVVVWWVWWWWVVVWWVWWWWWWWWW.Length] = 2;
        Assert.Throws<PatchFormatException>(() => new PatcherUpdater(new MemoryStream(badFormat), new NullProgressReporter()).GetManifest());
        Assert.Throws<PatchFormatException>(() => new UpdatingContext(new MemoryStream(badFormat), new NullProgressReporter()).Version);
    }
}
