/*
 * Checks chunked signatures. SignatureBuilder writes per-chunk records through RecordStreamWriter,
 * and ChunkedDownloader reads them back as an UpdateDefinition whose chunks carry a SHA-1 hash and
 * an Adler32 rolling checksum. The tests also check that the byte comparers finish, that rolling
 * the checksum one byte agrees with recomputing it, the chunk-size bounds, rejection of corrupt or
 * truncated files, each definition reader against a hand-written file, and rejection of an unknown
 * hash algorithm.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using CalviTor.Patch.Core.IO.Advanced.Chunked;
using Xunit;

public class SignatureTests : IDisposable
{
    private readonly TempFolder _temp = new TempFolder();
    /// <summary>
    /// A fixed, repeatable 5000-byte pattern, so the hashes and checksums are the same on every
    /// run.
    /// </summary>
    private readonly byte[] _data = Enumerable.Range(0, 5000).Select(i => (byte)(i * 31 + i / 7)).ToArray();

    public void Dispose()
    {
        _temp.Dispose();
    }

    /// <summary>
    /// The build method is chosen by name through reflection. Each signature file gets a unique
    /// name inside the temporary folder.
    /// </summary>
    private string WriteSignature(byte[] data, string build = "Build")
    {
        var output = new MemoryStream();
        typeof(SignatureBuilder).GetMethod(build).Invoke(new SignatureBuilder(), new object[] { new MemoryStream(data), new RecordStreamWriter(output) });
        string path = _temp.Combine(Guid.NewGuid().ToString("N") + ".sig");
        File.WriteAllBytes(path, output.ToArray());
        return path;
    }

    private static UpdateDefinition Read(string path)
    {
        // The reader is disposed after reading, which releases its handle on the file.
        using (var reader = new ChunkedDownloader(path, new NullProgressReporter()))
        {
            return reader.ReadSignatureDefinition();
        }
    }

    [Fact]
    public void BuildsWritesAndReadsBackASignature()
    {
        UpdateDefinition signature = Read(WriteSignature(_data));

        Assert.Equal("SHA1", signature.HashAlgorithm.Id);
        Assert.Equal("Adler32", signature.RollingChecksum.Id);
        Assert.Equal(20, signature.HashAlgorithm.RecordDataLength);
        Assert.Equal(20, ((NamedHashAlgorithm)signature.HashAlgorithm).GetHashSizePart7());
        Assert.Equal(20, ((NamedHashAlgorithm)signature.HashAlgorithm).GetHashSizePart10());
        // At the default chunk size of 2048, 5000 bytes split as 2048 + 2048 + 904.
        Assert.Equal(new short[] { 2048, 2048, 904 }, signature.LocalFilesFromPreviousUpdateQueue.Select(c => c.Length));
        var checksum = new ChecksumCalculator();
        using (SHA1 sha1 = SHA1.Create())
        {
            foreach (ChunkSignature chunk in signature.LocalFilesFromPreviousUpdateQueue)
            {
                // Each chunk's hash and checksum must equal a fresh computation over the same
                // slice of _data.
                Assert.Equal(sha1.ComputeHash(_data, (int)chunk.StartOffset, chunk.Length), chunk.Hash);
                Assert.Equal(checksum.ComputeChecksum(_data, (int)chunk.StartOffset, chunk.Length), chunk.RollingChecksum);
            }
        }
        // Offsets run contiguously: 0, then 2048, then 4096.
        Assert.Equal(new long[] { 0, 2048, 4096 }, signature.LocalFilesFromPreviousUpdateQueue.Select(c => c.StartOffset));
    }

    [Theory]
    [InlineData("BuildSkippingFirstByte")]
    [InlineData("BuildWithOffsetChunks")]
    public void OffsetBuildsSignEveryBlockAfterTheFirstByte(string build)
    {
        // 1 + 2048 + 2048 + 1 = 4098 bytes. Skipping the first byte leaves 4097, which splits as
        // 2048, 2048 and 1.
        byte[] data = _data.Take(1 + 2048 + 2048 + 1).ToArray();
        UpdateDefinition signature = Read(WriteSignature(data, build));

        Assert.Equal(new short[] { 2048, 2048, 1 }, signature.LocalFilesFromPreviousUpdateQueue.Select(c => c.Length));
        var checksum = new ChecksumCalculator();
        using (SHA1 sha1 = SHA1.Create())
        {
            foreach (ChunkSignature chunk in signature.LocalFilesFromPreviousUpdateQueue)
            {
                // Chunk offsets count from the second byte, so 1 is added to index into data.
                Assert.Equal(sha1.ComputeHash(data, 1 + (int)chunk.StartOffset, chunk.Length), chunk.Hash);
                Assert.Equal(checksum.ComputeChecksum(data, 1 + (int)chunk.StartOffset, chunk.Length), chunk.RollingChecksum);
            }
        }
    }

    [Theory]
    [InlineData("CompareVariant02")]
    [InlineData("CompareVariant03")]
    [InlineData("CompareVariant04")]
    [InlineData("CompareVariant06")]
    [InlineData("CompareVariant07")]
    [InlineData("CompareVariant10")]
    [InlineData("CompareVariant12")]
    [InlineData("CompareVariant14")]
    [InlineData("CompareVariant18")]
    [InlineData("CompareVariant21")]
    [InlineData("CompareVariant23")]
    [InlineData("CompareVariant24")]
    [InlineData("CompareVariant26")]
    [InlineData("CompareVariant27")]
    [InlineData("CompareVariant29")]
    [InlineData("CompareVariant32")]
    public void ComparingEqualArraysEnds(string variant)
    {
        // Each comparer variant runs on a task with a 10-second wait, so one that loops fails the
        // test instead of blocking it.
        var compare = System.Threading.Tasks.Task.Run(() => typeof(ByteArrayComparer).GetMethod(variant).Invoke(null, new object[] { new byte[] { 1, 2, 3 }, new byte[] { 1, 2, 3 } }));

        Assert.True(compare.Wait(TimeSpan.FromSeconds(10)), "the comparison hangs");
    }

    [Fact]
    public void RollingOneByteEqualsComputingAfresh()
    {
        var checksum = new ChecksumCalculator();
        uint first = checksum.ComputeChecksum(_data, 100, 2048);

        // Removes the byte at 100 and adds the byte at 2148 (100 + 2048), sliding the window to
        // 101..2148.
        uint rolled = checksum.RollChecksum1(first, _data[100], _data[2148], 2048);

        Assert.Equal(checksum.ComputeChecksum(_data, 101, 2048), rolled);
    }

    [Fact]
    public void ChunkSizeStaysInItsBounds()
    {
        var builder = new SignatureBuilder();
        // The default is 2048. Both 128 and 31744 are accepted, so the bounds are inclusive.
        Assert.Equal(2048, builder.ChunkSize);
        builder.ChunkSize = 128;
        builder.ChunkSize = 31744;
        Assert.Throws<UsageException>(() => builder.ChunkSize = 127);
        Assert.Throws<UsageException>(() => builder.ChunkSize = 31745);
        Assert.Throws<UsageException>(() => builder.UseChunkSize(127));
        // The rejected assignments left the last accepted value, 31744, in place.
        Assert.Equal(31744, builder.ChunkSize);
    }

    [Fact]
    public void RejectsCorruptFiles()
    {
        byte[] good = File.ReadAllBytes(WriteSignature(_data));

        byte[] badHeader = (byte[])good.Clone();
        // Flipping every bit of the first byte breaks the header.
        badHeader[0] ^= 0xFF;
        string badHeaderPath = _temp.Combine("header.sig");
        File.WriteAllBytes(badHeaderPath, badHeader);
        Assert.Equal("The signature file appears to be corrupt.", Assert.Throws<PatchFormatException>(() => Read(badHeaderPath)).Message);

        string shortPath = _temp.Combine("short.sig");
        // Dropping the last 5 bytes cuts the final record short.
        File.WriteAllBytes(shortPath, good.Take(good.Length - 5).ToArray());
        Assert.Contains("chunk has data missing", Assert.Throws<PatchFormatException>(() => Read(shortPath)).Message);
        // Opening with FileShare.None succeeds only if the reader released the file after
        // throwing.
        File.Open(shortPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
    }

    [Theory]
    [InlineData("ReadSafeModeDefinition", 1)]
    [InlineData("ReadAvailableUpdateDefinition", 0)]
    [InlineData("ReadCompletedUpdateDefinition", 0)]
    [InlineData("ReadRemoteUpdaterDefinition", 0)]
    [InlineData("ReadLauncherVersionDefinition", 1)]
    [InlineData("ReadCurrentVersionDefinition", 1)]
    [InlineData("ReadFileAttributesDefinition", 0)]
    [InlineData("ReadChunkSizeDefinition", 1)]
    [InlineData("ReadStageDefinition", 0)]
    [InlineData("ReadApplicationStartDefinition", 0)]
    [InlineData("ReadDownloadDefinition", 1)]
    [InlineData("ReadBundleArchiveDefinition", 0)]
    [InlineData("ReadWebRequestDefinition", 1)]
    [InlineData("ReadMoveDefinition", 1)]
    [InlineData("ReadRemoteUrlDefinition", 0)]
    [InlineData("ReadBuildDefinition", 1)]
    [InlineData("ReadRestoreDefinition", 0)]
    [InlineData("ReadTimeoutDefinition", 0)]
    [InlineData("ReadLocalFilesDefinition", 1)]
    public void EveryDefinitionReaderTakesRecordsOfSixBytesAndTheHash(string method, byte format)
    {
        // Hand-writes a signature file. It holds the header, a format byte and the two algorithm
        // names as BinaryWriter length-prefixed strings, then the marker and the records.
        string path = _temp.Combine(method + ".sig");
        using (var writer = new BinaryWriter(File.Create(path)))
        {
            writer.Write(PatchSignatures.Header);
            // Each reader is given the format byte listed beside it in the InlineData.
            writer.Write(format);
            writer.Write("SHA1");
            writer.Write("Adler32");
            writer.Write(PatchSignatures.Marker);
            // Each record is a 2-byte length and a 4-byte checksum (the six bytes), followed by a
            // 20-byte SHA-1-sized hash.
            foreach (short size in new short[] { 2048, 904 })
            {
                writer.Write(size);
                writer.Write(7u);
                writer.Write(new byte[20]);
            }
        }

        using (var reader = new ChunkedDownloader(path, new NullProgressReporter()))
        {
            var definition = (UpdateDefinition)typeof(ChunkedDownloader).GetMethod(method).Invoke(reader, null);
            Assert.Equal(new short[] { 2048, 904 }, definition.LocalFilesFromPreviousUpdateQueue.Select(c => c.Length));
        }
    }

    [Fact]
    public void RejectsAnUnknownAlgorithm()
    {
        string path = _temp.Combine("md5.sig");
        using (var writer = new BinaryWriter(File.Create(path)))
        {
            writer.Write(PatchSignatures.Header);
            writer.Write((byte)1);
            // MD5 is an algorithm the reader does not support, so it must throw
            // NotSupportedException.
            writer.Write("MD5");
            writer.Write("Adler32");
            writer.Write(PatchSignatures.Marker);
        }

        Assert.Throws<NotSupportedException>(() => Read(path));
    }
}
