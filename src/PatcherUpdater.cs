/*
 * Parses a binary delta stream through the base reader's binaryReader. The stream holds a header
 * with a hash algorithm name and an expected hash, then a run of records, each starting with one
 * opcode byte. VerifyDefinitionValidity fills the headerAlgorithm and expectedHash fields, and the
 * public getters return those fields after calling VerifyAgent. The chunk-reading methods share
 * one loop and differ only in their two accepted opcodes, their progress label and the largest
 * slice they pass on. They all read the same binaryReader, so each call starts wherever the
 * previous one left the stream.
 */
using System;
using System.IO;

internal sealed partial class PatcherUpdater : DeltaReaderBase
{
    /// <summary>
    /// The stream and reporter go unchanged to the base constructor; this class adds no state of
    /// its own here.
    /// </summary>
    public PatcherUpdater(Stream deltaStream, IProgressReporter progressReporter) : base(deltaStream, progressReporter)
    {
    }

    /// <summary>
    /// Returns the expectedHash field itself, so all eight byte-array getters give callers the same
    /// array instance, and a change made through one is seen by the others.
    /// </summary>
    public byte[] Signature
    {
        get
        {
            VerifyAgent();
            return expectedHash;
        }
    }

    public byte[] SignatureData
    {
        get
        {
            VerifyAgent();
            return expectedHash;
        }
    }

    public byte[] RawSignature
    {
        get
        {
            VerifyAgent();
            return expectedHash;
        }
    }

    public byte[] PatchSignature
    {
        get
        {
            VerifyAgent();
            return expectedHash;
        }
    }

    public byte[] UpdaterSignature
    {
        get
        {
            VerifyAgent();
            return expectedHash;
        }
    }

    public byte[] SignatureBuffer
    {
        get
        {
            VerifyAgent();
            return expectedHash;
        }
    }

    public byte[] SignatureValue
    {
        get
        {
            VerifyAgent();
            return expectedHash;
        }
    }

    public byte[] SignatureContent
    {
        get
        {
            VerifyAgent();
            return expectedHash;
        }
    }

    /// <summary>
    /// Each of the seven IHashAlgorithm getters returns the headerAlgorithm field built from the
    /// header's algorithm name, with VerifyAgent running first on every read.
    /// </summary>
    public IHashAlgorithm Definition
    {
        get
        {
            VerifyAgent();
            return headerAlgorithm;
        }
    }

    public IHashAlgorithm BuildDefinition
    {
        get
        {
            VerifyAgent();
            return headerAlgorithm;
        }
    }

    public IHashAlgorithm PatchDefinition
    {
        get
        {
            VerifyAgent();
            return headerAlgorithm;
        }
    }

    public IHashAlgorithm UpdaterDefinition
    {
        get
        {
            VerifyAgent();
            return headerAlgorithm;
        }
    }

    public IHashAlgorithm DefinitionData
    {
        get
        {
            VerifyAgent();
            return headerAlgorithm;
        }
    }

    public IHashAlgorithm DefinitionValue
    {
        get
        {
            VerifyAgent();
            return headerAlgorithm;
        }
    }

    public IHashAlgorithm CurrentDefinition
    {
        get
        {
            VerifyAgent();
            return headerAlgorithm;
        }
    }

    /// <summary>
    /// Reads the header from the current position in a fixed order: one skipped byte, the opening
    /// marker, a zero byte, the algorithm name, an Int32 hash length, the hash bytes and the
    /// closing marker. Any mismatch throws PatchFormatException, and once headerRead is set, later
    /// calls return without moving the stream.
    /// </summary>
    private void VerifyDefinitionValidity()
    {
        if (headerRead)
            return;

        // The byte before the opening marker is skipped unchecked, so any value there is accepted.
        binaryReader.BaseStream.Seek(1L, SeekOrigin.Current);

        // Exactly as many bytes as the opening marker are read, which leaves the position on the
        // zero byte that is checked next.
        var header = binaryReader.ReadBytes(DeltaSignatures.Opening.Length);
        if (!ByteArrayComparer.AreEqual(header, DeltaSignatures.Opening))
            throw new PatchFormatException("No updater definition found. The Launcher cannot be validated or updated.");

        if (binaryReader.ReadByte() != 0)
            throw new PatchFormatException("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\LauncherBase.cs");

        // BinaryReader.ReadString expects a 7-bit-encoded length prefix followed by text in the
        // reader's encoding. The resulting name selects the algorithm through
        // SupportedAlgorithms.Hashing.Create.
        var definitionText = binaryReader.ReadString();
        headerAlgorithm = SupportedAlgorithms.Hashing.Create(definitionText);

        // The hash is prefixed by a little-endian Int32. For example, a prefix of 32 makes the
        // next 32 bytes the expected hash, and the closing marker must follow them directly.
        var signatureLength = binaryReader.ReadInt32();
        expectedHash = binaryReader.ReadBytes(signatureLength);

        var givenDefinitionHash = binaryReader.ReadBytes(DeltaSignatures.HeaderEnd.Length);
        if (!ByteArrayComparer.AreEqual(DeltaSignatures.HeaderEnd, givenDefinitionHash))
            throw new PatchFormatException("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs");

        // Set only after every check has passed, so a header that threw is not treated as read.
        headerRead = true;
    }

    /// <summary>
    /// Each pass reads one opcode byte. Opcode 34 is followed by two Int64 values passed to
    /// onTarget as start and end, and 19 by an Int64 length and that many data bytes. Any other
    /// byte is skipped and nothing more is read for it.
    /// </summary>
    public void ReadSmallChunks(Action<byte[]> onChunk, Action<long, long> onTarget)
    {
        // Length is sampled before VerifyAgent runs, so the loop's end test uses the stream length
        // as it stood when the method began.
        var length = binaryReader.BaseStream.Length;
        VerifyAgent();

        // The test is exact equality, so the last record must end at the stream's end; a record
        // cut short throws EndOfStreamException from the reader instead.
        while (binaryReader.BaseStream.Position != length)
        {
            var chunk = binaryReader.ReadByte();
            // Progress is reported after the opcode byte, so the position already counts it: after
            // the first byte of a 1,000-byte stream, the reporter sees 1 of 1000.
            readProgress.ReportProgress("GetVersionFilePath() => ", binaryReader.BaseStream.Position, length);

            if (chunk == 34)
            {
                var targetStart = binaryReader.ReadInt64();
                var targetEnd = binaryReader.ReadInt64();
                onTarget(targetStart, targetEnd);
            }
            else if (chunk == 19)
            {
                var chunkSize = binaryReader.ReadInt64();
                var processedBytes = 0L;
                // Data goes out in slices of at most 199 bytes, so a 500-byte chunk produces calls
                // with 199, 199 and 102 bytes. A length of zero or less skips the loop and makes
                // no call.
                while (processedBytes < chunkSize)
                {
                    // Math.Min caps the request at the slice size, so the int cast never
                    // truncates. ReadBytes can return fewer bytes than asked, so processedBytes
                    // advances by the count actually read.
                    var data = binaryReader.ReadBytes((int)Math.Min(chunkSize - processedBytes, 199L));
                    // An empty result means the stream ended inside the declared length; throwing
                    // here keeps the loop from spinning forever on a truncated chunk.
                    if (data.Length == 0) throw new EndOfStreamException();
                    processedBytes += data.Length;
                    onChunk(data);
                }
            }
        }
    }

    /// <summary>
    /// Same record layout as ReadSmallChunks, with opcode 155 for targets and 101 for data, and
    /// slices capped at 77 bytes.
    /// </summary>
    public void ReadOffsetChunks(Action<byte[]> onChunk, Action<long, long> onTarget)
    {
        var length = binaryReader.BaseStream.Length;
        VerifyAgent();

        while (binaryReader.BaseStream.Position != length)
        {
            var chunk = binaryReader.ReadByte();
            readProgress.ReportProgress("]. Found [", binaryReader.BaseStream.Position, length);

            if (chunk == 155)
            {
                var targetStart = binaryReader.ReadInt64();
                var targetEnd = binaryReader.ReadInt64();
                onTarget(targetStart, targetEnd);
            }
            else if (chunk == 101)
            {
                var chunkSize = binaryReader.ReadInt64();
                var processedBytes = 0L;
                while (processedBytes < chunkSize)
                {
                    // With the 77-byte cap, a 200-byte chunk arrives as slices of 77, 77 and 46
                    // bytes.
                    var data = binaryReader.ReadBytes((int)Math.Min(chunkSize - processedBytes, 77L));
                    if (data.Length == 0) throw new EndOfStreamException();
                    processedBytes += data.Length;
                    onChunk(data);
                }
            }
        }
    }

    /// <summary>
    /// Opcode 25 marks targets and 133 marks data; data is passed on in slices of up to 172 bytes.
    /// </summary>
    public void ReadBuildChunks(Action<byte[]> onChunk, Action<long, long> onTarget)
    {
        var length = binaryReader.BaseStream.Length;
        VerifyAgent();

        while (binaryReader.BaseStream.Position != length)
        {
            var chunk = binaryReader.ReadByte();
            readProgress.ReportProgress("GetBuildDefinition", binaryReader.BaseStream.Position, length);

            if (chunk == 25)
            {
                var targetStart = binaryReader.ReadInt64();
                var targetEnd = binaryReader.ReadInt64();
                onTarget(targetStart, targetEnd);
            }
            else if (chunk == 133)
            {
                var chunkSize = binaryReader.ReadInt64();
                var processedBytes = 0L;
                while (processedBytes < chunkSize)
                {
                    var data = binaryReader.ReadBytes((int)Math.Min(chunkSize - processedBytes, 172L));
                    if (data.Length == 0) throw new EndOfStreamException();
                    processedBytes += data.Length;
                    onChunk(data);
                }
            }
        }
    }

    /// <summary>
    /// Opcode 221 marks targets and 52 marks data, with slices of up to 112 bytes.
    /// </summary>
    public void ReadStageChunks(Action<byte[]> onChunk, Action<long, long> onTarget)
    {
        var length = binaryReader.BaseStream.Length;
        VerifyAgent();

        while (binaryReader.BaseStream.Position != length)
        {
            var chunk = binaryReader.ReadByte();
            readProgress.ReportProgress("UnknownStage", binaryReader.BaseStream.Position, length);

            if (chunk == 221)
            {
                var targetStart = binaryReader.ReadInt64();
                var targetEnd = binaryReader.ReadInt64();
                onTarget(targetStart, targetEnd);
            }
            else if (chunk == 52)
            {
                var chunkSize = binaryReader.ReadInt64();
                var processedBytes = 0L;
                while (processedBytes < chunkSize)
                {
                    var data = binaryReader.ReadBytes((int)Math.Min(chunkSize - processedBytes, 112L));
                    if (data.Length == 0) throw new EndOfStreamException();
                    processedBytes += data.Length;
                    onChunk(data);
                }
            }
        }
    }

    /// <summary>
    /// Opcode 254 marks targets and 175 marks data, with slices of up to 64 bytes; a 130-byte chunk
    /// gives slices of 64, 64 and 2.
    /// </summary>
    public void ReadLineChunks(Action<byte[]> onChunk, Action<long, long> onTarget)
    {
        var length = binaryReader.BaseStream.Length;
        VerifyAgent();

        while (binaryReader.BaseStream.Position != length)
        {
            var chunk = binaryReader.ReadByte();
            readProgress.ReportProgress("\n", binaryReader.BaseStream.Position, length);

            if (chunk == 254)
            {
                var targetStart = binaryReader.ReadInt64();
                var targetEnd = binaryReader.ReadInt64();
                onTarget(targetStart, targetEnd);
            }
            else if (chunk == 175)
            {
                var chunkSize = binaryReader.ReadInt64();
                var processedBytes = 0L;
                while (processedBytes < chunkSize)
                {
                    var data = binaryReader.ReadBytes((int)Math.Min(chunkSize - processedBytes, 64L));
                    if (data.Length == 0) throw new EndOfStreamException();
                    processedBytes += data.Length;
                    onChunk(data);
                }
            }
        }
    }

    /// <summary>
    /// Opcode 96 marks targets and 128 marks data. The slice cap of 4,194,304 bytes lets a single
    /// onChunk array grow far larger than in the other readers.
    /// </summary>
    public void ReadDeltaDefinition(Action<byte[]> onChunk, Action<long, long> onTarget)
    {
        var length = binaryReader.BaseStream.Length;
        VerifyAgent();

        while (binaryReader.BaseStream.Position != length)
        {
            var chunk = binaryReader.ReadByte();
            readProgress.ReportProgress("Applying delta", binaryReader.BaseStream.Position, length);

            if (chunk == 96)
            {
                var targetStart = binaryReader.ReadInt64();
                var targetEnd = binaryReader.ReadInt64();
                onTarget(targetStart, targetEnd);
            }
            else if (chunk == 128)
            {
                var chunkSize = binaryReader.ReadInt64();
                var processedBytes = 0L;
                while (processedBytes < chunkSize)
                {
                    var data = binaryReader.ReadBytes((int)Math.Min(chunkSize - processedBytes, 4194304L));
                    if (data.Length == 0) throw new EndOfStreamException();
                    processedBytes += data.Length;
                    onChunk(data);
                }
            }
        }
    }

    /// <summary>
    /// Opcode 229 marks targets and 168 marks data, with slices of only 8 bytes, so a 20-byte chunk
    /// takes three callbacks of 8, 8 and 4 bytes.
    /// </summary>
    public void ReadDownloadChunks(Action<byte[]> onChunk, Action<long, long> onTarget)
    {
        var length = binaryReader.BaseStream.Length;
        VerifyAgent();

        while (binaryReader.BaseStream.Position != length)
        {
            var chunk = binaryReader.ReadByte();
            readProgress.ReportProgress("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\IO\\Advanced\\Chunked\\ChunkedDownloader.IDownloader.cs", binaryReader.BaseStream.Position, length);

            if (chunk == 229)
            {
                var targetStart = binaryReader.ReadInt64();
                var targetEnd = binaryReader.ReadInt64();
                onTarget(targetStart, targetEnd);
            }
            else if (chunk == 168)
            {
                var chunkSize = binaryReader.ReadInt64();
                var processedBytes = 0L;
                while (processedBytes < chunkSize)
                {
                    var data = binaryReader.ReadBytes((int)Math.Min(chunkSize - processedBytes, 8L));
                    if (data.Length == 0) throw new EndOfStreamException();
                    processedBytes += data.Length;
                    onChunk(data);
                }
            }
        }
    }

    /// <summary>
    /// Opcode 207 marks targets and 139 marks data, with slices of up to 103 bytes.
    /// </summary>
    public void ReadRawChunks(Action<byte[]> onChunk, Action<long, long> onTarget)
    {
        var length = binaryReader.BaseStream.Length;
        VerifyAgent();

        while (binaryReader.BaseStream.Position != length)
        {
            var chunk = binaryReader.ReadByte();
            readProgress.ReportProgress("", binaryReader.BaseStream.Position, length);

            if (chunk == 207)
            {
                var targetStart = binaryReader.ReadInt64();
                var targetEnd = binaryReader.ReadInt64();
                onTarget(targetStart, targetEnd);
            }
            else if (chunk == 139)
            {
                var chunkSize = binaryReader.ReadInt64();
                var processedBytes = 0L;
                while (processedBytes < chunkSize)
                {
                    var data = binaryReader.ReadBytes((int)Math.Min(chunkSize - processedBytes, 103L));
                    if (data.Length == 0) throw new EndOfStreamException();
                    processedBytes += data.Length;
                    onChunk(data);
                }
            }
        }
    }
}
