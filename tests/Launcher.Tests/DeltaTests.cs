/*
 * Tests the delta format end to end. DeltaWriter writes a header record holding the hashing
 * algorithm and the SHA-1 of the target file, then copy-range records and inline data records.
 * PatcherUpdater, DeltaReader and UpdatingContext each read that header and replay the records
 * through two callbacks: one receives inline bytes, the other a start and length within the old
 * file. The rebuilt bytes are compared with the expected new file. Reflection theories repeat the
 * checks for every record reader and segment writer by name, including corrupted headers and a
 * truncated record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Xunit;

public class DeltaTests
{
    /// <summary>
    /// The old file is 10000 bytes from a fixed formula, and the added block is 700 bytes, so every
    /// run sees the same data.
    /// </summary>
    private readonly byte[] _old = Enumerable.Range(0, 10000).Select(i => (byte)(i * 13 + i / 11)).ToArray();
    private readonly byte[] _added = Enumerable.Range(0, 700).Select(i => (byte)(255 - i % 200)).ToArray();

    private byte[] NewFile()
    {
        // The new file is old bytes 1000 to 3999, then the 700 added bytes, then old bytes 6000 to
        // 8999: 6700 bytes in all.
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
        var writer = new DeltaWriter(output);
        // The header carries the hash of the expected result, which the readers later return as
        // the updater bytes or payload.
        writer.WriteFlaggedRecord(SupportedAlgorithms.Hashing.Default(), Sha1(NewFile()));
        writer.WriteCopyRangeB(new CopyRange { RangeStart = 1000, RangeLength = 3000 });
        // The source holds 50 zero bytes before the added block. Offset 50 with length 700
        // therefore has to skip the padding to copy exactly the added bytes.
        var source = new MemoryStream(new byte[50].Concat(_added).ToArray());
        writer.WriteStreamSegment(source, 50, _added.Length);
        writer.WriteCopyRangeB(new CopyRange { RangeStart = 6000, RangeLength = 3000 });
        return output.ToArray();
    }

    [Fact]
    public void WritesAndAppliesADelta()
    {
        var reader = new PatcherUpdater(new MemoryStream(WriteDelta()), new NullProgressReporter());

        Assert.Equal("SHA1", reader.GetManifest().Id);
        Assert.Equal(Sha1(NewFile()), reader.GetUpdaterBytes());

        var rebuilt = new List<byte>();
        // Inline data is appended as it arrives, and each range is copied out of the old file.
        // Replaying the records in order rebuilds NewFile.
        reader.ReadDeltaDefinition(
            data => rebuilt.AddRange(data),
            (start, length) => rebuilt.AddRange(_old.Skip((int)start).Take((int)length)));

        Assert.Equal(NewFile(), rebuilt.ToArray());
        Assert.Equal(Sha1(NewFile()), Sha1(rebuilt.ToArray()));
    }

    [Fact]
    public void OtherReadersReadTheSameHeader()
    {
        var other = new DeltaReader(new MemoryStream(WriteDelta()), new NullProgressReporter());
        Assert.Equal("SHA1", other.GetMetadata().Id);
        Assert.Equal(Sha1(NewFile()), other.GetPayload());

        var current = new PatcherUpdater(new MemoryStream(WriteDelta()), new NullProgressReporter());
        Assert.Equal(Sha1(NewFile()), current.GetCurrentUpdaterBytes());
        // A second call is expected to return the same bytes, so reading the header twice does not
        // consume more of the stream.
        Assert.Equal(Sha1(NewFile()), current.GetCurrentUpdaterBytes());

        var context = new UpdatingContext(new MemoryStream(WriteDelta()), new NullProgressReporter());
        Assert.Equal("SHA1", context.Version.Id);
        Assert.Equal(Sha1(NewFile()), context.VersionBuffer);
    }

    [Fact]
    public void RejectsAWrongMagicOrFormatByte()
    {
        byte[] badMagic = WriteDelta();
        // Flipping every bit of the first byte breaks the opening signature.
        badMagic[0] ^= 0xFF;
        Assert.Throws<PatchFormatException>(() => new PatcherUpdater(new MemoryStream(badMagic), new NullProgressReporter()).GetUpdaterBytes());

        byte[] badFormat = WriteDelta();
        // The byte right after the opening signature is the format byte. Changing it is expected
        // to make every header reader throw PatchFormatException.
        badFormat[DeltaSignatures.Opening.Length] = 2;
        Assert.Throws<PatchFormatException>(() => new PatcherUpdater(new MemoryStream(badFormat), new NullProgressReporter()).GetManifest());
        Assert.Throws<PatchFormatException>(() => new UpdatingContext(new MemoryStream(badFormat), new NullProgressReporter()).Version);
    }

    [Theory]
    [InlineData("ReadSmallChunks", 34, 19)]
    [InlineData("ReadOffsetChunks", 155, 101)]
    [InlineData("ReadBuildChunks", 25, 133)]
    [InlineData("ReadStageChunks", 221, 52)]
    [InlineData("ReadLineChunks", 254, 175)]
    [InlineData("ReadDeltaDefinition", 96, 128)]
    [InlineData("ReadDownloadChunks", 229, 168)]
    [InlineData("ReadRawChunks", 207, 139)]
    [InlineData("HandleBundleUpdate", 24, 22)]
    [InlineData("HandlePatchUpdate", 250, 44)]
    [InlineData("HandleRemoteUpdate", 177, 82)]
    [InlineData("HandleServiceUpdate", 56, 160)]
    [InlineData("HandleTransferUpdate", 59, 79)]
    [InlineData("HandleChunkUpdate", 97, 148)]
    [InlineData("ReadBlocks", 0xA5, 0x88)]
    [InlineData("LoadOperationsA", 16, 158)]
    [InlineData("LoadOperationsD", 223, 49)]
    [InlineData("LoadOperationsB", 229, 110)]
    [InlineData("LoadOperationsC", 58, 60)]
    public void EveryRecordReaderHandsOnPairsAndWholeDataAndStopsAtATruncatedRecord(string method, int pairTag, int dataTag)
    {
        // Builds a header followed by two raw records, with BinaryWriter writing each long as 8
        // bytes. The pair record is its tag byte, 1000 and 3000. The data record is its tag byte,
        // the declared length, and the 700 added bytes.
        byte[] Stream(long declared)
        {
            var output = new MemoryStream();
            new DeltaWriter(output).WriteFlaggedRecord(SupportedAlgorithms.Hashing.Default(), Sha1(NewFile()));
            var records = new BinaryWriter(output);
            records.Write((byte)pairTag);
            records.Write(1000L);
            records.Write(3000L);
            records.Write((byte)dataTag);
            records.Write(declared);
            records.Write(_added);
            return output.ToArray();
        }
        var pairs = new List<long>();
        var data = new List<byte>();
        // Chooses the reader type from the method name: ReadBlocks uses DeltaReader, names
        // starting with "Load" use UpdatingContext, and the rest use PatcherUpdater. It returns an
        // action that invokes the method with the data and pair callbacks.
        Action Read(byte[] delta)
        {
            var input = new MemoryStream(delta);
            object reader = method == "ReadBlocks" ? new DeltaReader(input, new NullProgressReporter())
                : method.StartsWith("Load") ? new UpdatingContext(input, new NullProgressReporter())
                : (object)new PatcherUpdater(input, new NullProgressReporter());
            return () => reader.GetType().GetMethod(method).Invoke(reader, new object[] { new Action<byte[]>(data.AddRange), new Action<long, long>((a, b) => pairs.AddRange(new[] { a, b })) });
        }

        // The declared length matches the 700 bytes that follow, so the reader should pass on the
        // pair and the whole data block.
        Read(Stream(_added.Length))();
        Assert.Equal(new[] { 1000L, 3000L }, pairs);
        Assert.Equal(_added, data);

        // This record declares 710 bytes but only 700 follow. Running it as a task with a
        // 10-second wait turns a reader that loops forever into a failed test instead of a stuck
        // run.
        var truncated = System.Threading.Tasks.Task.Run(Read(Stream(_added.Length + 10)));
        // Task.Wait wraps the failure in an AggregateException whose inner exception is the
        // reflection TargetInvocationException, which in turn wraps the EndOfStreamException. That
        // is why InnerException is taken twice. A timeout fails Assert.True instead of throwing
        // the expected type.
        var error = Assert.Throws<AggregateException>(() => Assert.True(truncated.Wait(TimeSpan.FromSeconds(10)), "the reader hangs"));
        Assert.IsType<EndOfStreamException>(error.InnerException.InnerException);
    }

    [Theory]
    [InlineData("WriteStreamSegmentA", true)]
    [InlineData("WriteStreamSegmentB", true)]
    [InlineData("WriteStreamSegmentC", true)]
    [InlineData("WriteStreamSegmentD", true)]
    [InlineData("WriteStreamSegmentE", true)]
    [InlineData("WriteStreamSegmentF", true)]
    [InlineData("WriteStreamSegmentG", true)]
    [InlineData("WriteSegmentFromStart", true)]
    [InlineData("WriteSegmentSkippingFirst", true)]
    [InlineData("WriteSegmentFromCurrent", false)]
    [InlineData("WriteSegmentWithOffset", false)]
    [InlineData("WriteSmallSegment", false)]
    [InlineData("WriteMediumSegment", false)]
    [InlineData("WriteLargeSegment", false)]
    public void EverySegmentWriterCopiesTheWholeSegmentAndPutsTheSourceBack(string method, bool fromStart)
    {
        // Each writer runs once with the full 700 bytes and once with a single byte.
        foreach (int length in new[] { _added.Length, 1 })
        {
            var output = new MemoryStream();
            // The source starts at position 20 so the test can check that the writer puts the
            // position back.
            var source = new MemoryStream(new byte[50].Concat(_added).ToArray()) { Position = 20 };

            // Writers marked fromStart take offset 50, counted from the stream's start. The others
            // take 30, counted from the current position: 20 plus 30 reaches the same byte 50.
            typeof(DeltaWriter).GetMethod(method).Invoke(new DeltaWriter(output), new object[] { source, fromStart ? 50L : 30L, (long)length });

            // The output is one tag byte, then the length as 8 bytes, then the copied data.
            Assert.Equal(BitConverter.GetBytes((long)length), output.ToArray().Skip(1).Take(8));
            Assert.Equal(_added.Take(length), output.ToArray().Skip(9));
            Assert.Equal(20, source.Position);
        }
    }
}
