/*
 * Builds a delta-patching signature of a stream and hands it to an ISignatureWriter. It first
 * writes a metadata record holding the hash and rolling-checksum algorithms and a hash of the
 * stream, then one record per fixed-size block with the block's offset, length, strong hash and
 * rolling checksum. Each public Build method pairs one metadata step with one chunk step, always
 * metadata first. The chunk step reseeks before reading because the metadata hash consumes the
 * stream. The steps share the chunk size, algorithm and reporter fields set in the constructor,
 * and the stream must be seekable.
 */
using System;
using System.IO;

/// <summary>
/// Builds block signatures of a file for delta patching.
/// </summary>
internal sealed class SignatureBuilder
{
    /// <summary>
    /// Block length in bytes. The validating setters keep it within 128 to 31744, so a block's read
    /// count always fits the short Length field.
    /// </summary>
    private short chunkSize;
    private IProgressReporter progressReporter;
    private IHashAlgorithm hashAlgorithm;
    private IRollingChecksum rollingChecksum;

    /// <summary>
    /// Both metadata and chunks start at byte 1. Chunk offsets count from there, so the first chunk
    /// records StartOffset 0.
    /// </summary>
    public void BuildSkippingFirstByte(Stream source, ISignatureWriter writer)
    {
        this.WriteMetadataSkippingFirstByte(source, writer);
        this.WriteChunkSignaturesFromOffset(source, writer);
    }

    private void WriteChunkSignaturesFromOffset(Stream source, ISignatureWriter writer)
    {
        IRollingChecksum checksum = this.GetRollingChecksum();
        IHashAlgorithm hash = this.GetHashAlgorithm();
        // Reseeks because the metadata step left the position at the end; without it Read returns
        // 0 and no chunks are written.
        source.Seek(1L, SeekOrigin.Begin);
        long start = 0L;
        int read;
        byte[] block = new byte[this.ReadChunkSize()];
        // Read can return less than a full block, so the last chunk is shorter. A 5000-byte stream
        // read from byte 1 gives 4999 bytes, split 2048, 2048, 903 with the default size.
        while ((read = source.Read(block, 0, block.Length)) > 0)
        {
            // The hash and checksum cover only the first read bytes of the buffer, so stale bytes
            // from an earlier, longer read never enter the last chunk.
            writer.WriteChunk(new ChunkSignature
            {
                StartOffset = start,
                Length = (short)read,
                Hash = hash.HashBuffer1(block, 0, read),
                RollingChecksum = checksum.ComputeChecksum(block, 0, read)
            });
            start += read;
            // Progress is measured against the full stream length. Because reading began at byte
            // 1, the last report stops one byte short of the total.
            this.ReadProgressReporter().ReportProgress("Update process failed due to insufficient disk space.", start, source.Length);
        }
    }

    /// <summary>
    /// Hashes the whole stream from byte 0 for the metadata, then chunks it again from byte 0.
    /// </summary>
    public void Build(Stream source, ISignatureWriter writer)
    {
        this.WriteMetadata(source, writer);
        this.WriteChunkSignatures(source, writer);
    }

    /// <summary>
    /// Bounds are inclusive: 128 and 31744 are accepted, 127 throws UsageException and leaves the
    /// current size unchanged.
    /// </summary>
    public void SetChunkSize(short value)
    {
        if (value < SignatureBuilder.MinimumChunkSize)
        {
            throw new UsageException(string.Format("Update failed", SignatureBuilder.MinimumChunkSize));
        }
        if (value > SignatureBuilder.MaximumChunkSize)
        {
            throw new UsageException(string.Format("Unchanged file: {0}", SignatureBuilder.MaximumChunkSize));
        }
        this.chunkSize = value;
    }

    public IHashAlgorithm HashAlgorithm
    {
        get
        {
            return this.hashAlgorithm;
        }
        set
        {
            this.hashAlgorithm = value;
        }
    }

    /// <summary>
    /// Stores the value without a null check; a null checksum fails only when a build reaches it.
    /// </summary>
    public void SetRollingChecksum(IRollingChecksum value)
    {
        this.rollingChecksum = value;
    }

    public IRollingChecksum RollingChecksumAlgorithm
    {
        get
        {
            return this.rollingChecksum;
        }
        set
        {
            this.rollingChecksum = value;
        }
    }

    /// <summary>
    /// The metadata hash covers only the bytes from the current position onward, while the chunk
    /// pass still reseeks to 0 and covers the whole stream.
    /// </summary>
    public void BuildFromCurrentPosition(Stream source, ISignatureWriter writer)
    {
        this.WriteMetadataFromCurrent(source, writer);
        this.WriteChunkSignatures(source, writer);
    }

    public IProgressReporter GetProgressReporter()
    {
        return this.progressReporter;
    }

    public short GetChunkSize()
    {
        return this.chunkSize;
    }

    /// <summary>
    /// Same inclusive range check as the ChunkSize setter.
    /// </summary>
    public void UseChunkSize(short value)
    {
        if (value < SignatureBuilder.MinimumChunkSize)
        {
            throw new UsageException(string.Format("Chunk size cannot be less than {0}", SignatureBuilder.MinimumChunkSize));
        }
        if (value > SignatureBuilder.MaximumChunkSize)
        {
            throw new UsageException(string.Format("*/*", SignatureBuilder.MaximumChunkSize));
        }
        this.chunkSize = value;
    }

    private void WriteMetadataFromCurrent(Stream source, ISignatureWriter writer)
    {
        // Seeking by 0 from Current leaves the position where the caller put it.
        source.Seek(0L, SeekOrigin.Current);
        byte[] hash = this.HashAlgorithm.HashStream1(source);
        writer.WriteMetadata(this.HashAlgorithm, this.RollingChecksumAlgorithm, hash);
    }

    public void UseRollingChecksum(IRollingChecksum value)
    {
        this.rollingChecksum = value;
    }

    public void ChangeRollingChecksum(IRollingChecksum value)
    {
        this.rollingChecksum = value;
    }

    public void SetHashAlgorithm(IHashAlgorithm value)
    {
        this.hashAlgorithm = value;
    }

    public void UseHashAlgorithm(IHashAlgorithm value)
    {
        this.hashAlgorithm = value;
    }

    public IProgressReporter ProgressReporter
    {
        get
        {
            return this.progressReporter;
        }
        set
        {
            this.progressReporter = value;
        }
    }

    public void SetProgressReporter(IProgressReporter value)
    {
        this.progressReporter = value;
    }

    /// <summary>
    /// The range limits are 128 and 31744 bytes; the upper one stays below short.MaxValue, so the
    /// (short) casts of read counts never overflow.
    /// </summary>
    public static readonly short MinimumChunkSize = 128;
    /// <summary>
    /// The default of 2048 is inside the range and passes the ChunkSize setter's check in the
    /// constructor.
    /// </summary>
    public static readonly short DefaultChunkSize = 2048;
    public static readonly short MaximumChunkSize = 31744;

    public IProgressReporter FetchProgressReporter()
    {
        return this.progressReporter;
    }

    public void UseProgressReporter(IProgressReporter value)
    {
        this.progressReporter = value;
    }

    private void WriteMetadataFromStart(Stream source, ISignatureWriter writer)
    {
        // HashStream1 reads the stream to its end, leaving the position there.
        source.Seek(0L, SeekOrigin.Begin);
        byte[] hash = this.GetHashAlgorithm().HashStream1(source);
        writer.WriteMetadata(this.GetHashAlgorithm(), this.GetRollingChecksum(), hash);
    }

    /// <summary>
    /// Splits the whole stream into ChunkSize blocks from byte 0. A 5000-byte stream with size 2048
    /// yields offsets 0, 2048 and 4096 with lengths 2048, 2048 and 904. An empty stream yields no
    /// chunks and no progress reports.
    /// </summary>
    private void WriteChunkSignatures(Stream source, ISignatureWriter writer)
    {
        IRollingChecksum checksum = this.RollingChecksumAlgorithm;
        IHashAlgorithm hash = this.HashAlgorithm;
        source.Seek(0L, SeekOrigin.Begin);
        long start = 0L;
        int read;
        // The buffer is sized once per pass, so changing ChunkSize during a build does not affect
        // that build.
        byte[] block = new byte[this.ChunkSize];
        while ((read = source.Read(block, 0, block.Length)) > 0)
        {
            writer.WriteChunk(new ChunkSignature
            {
                StartOffset = start,
                Length = (short)read,
                Hash = hash.HashBuffer1(block, 0, read),
                RollingChecksum = checksum.ComputeChecksum(block, 0, read)
            });
            // The running offset advances by the actual read count, so every StartOffset equals
            // the sum of the earlier lengths.
            start += read;
            this.ProgressReporter.ReportProgress("Building signatures", start, source.Length);
        }
    }

    public void ChangeProgressReporter(IProgressReporter value)
    {
        this.progressReporter = value;
    }

    public IProgressReporter ReadProgressReporter()
    {
        return this.progressReporter;
    }

    public IHashAlgorithm GetHashAlgorithm()
    {
        return this.hashAlgorithm;
    }

    /// <summary>
    /// Metadata hashes the whole stream from byte 0, but chunking starts at byte 1.
    /// </summary>
    public void BuildWithOffsetChunks(Stream source, ISignatureWriter writer)
    {
        this.WriteMetadata(source, writer);
        this.WriteChunkSignaturesFromOffset(source, writer);
    }

    public void ChangeHashAlgorithm(IHashAlgorithm value)
    {
        this.hashAlgorithm = value;
    }

    /// <summary>
    /// Defaults go through the ChunkSize property, so the default size is range-checked. A
    /// NullProgressReporter avoids null dereferences in the chunk loops unless a setter later
    /// assigns null.
    /// </summary>
    public SignatureBuilder()
    {
        this.ChunkSize = SignatureBuilder.DefaultChunkSize;
        this.HashAlgorithm = SupportedAlgorithms.Hashing.Default();
        this.RollingChecksumAlgorithm = SupportedAlgorithms.Checksum.Default();
        this.ProgressReporter = new NullProgressReporter();
    }

    public void AssignHashAlgorithm(IHashAlgorithm value)
    {
        this.hashAlgorithm = value;
    }

    /// <summary>
    /// Same steps as Build, reading the algorithms through the getter methods rather than the
    /// properties.
    /// </summary>
    public void BuildSignatures(Stream source, ISignatureWriter writer)
    {
        this.WriteMetadataFromStart(source, writer);
        this.WriteChunkSignatures(source, writer);
    }

    public void AssignRollingChecksum(IRollingChecksum value)
    {
        this.rollingChecksum = value;
    }

    public IRollingChecksum GetRollingChecksum()
    {
        return this.rollingChecksum;
    }

    private void WriteMetadata(Stream source, ISignatureWriter writer)
    {
        source.Seek(0L, SeekOrigin.Begin);
        byte[] hash = this.HashAlgorithm.HashStream1(source);
        writer.WriteMetadata(this.HashAlgorithm, this.RollingChecksumAlgorithm, hash);
    }

    /// <summary>
    /// Inclusive 128 to 31744 check; out-of-range values throw and leave the field unchanged.
    /// </summary>
    public void ChangeChunkSize(short value)
    {
        if (value < SignatureBuilder.MinimumChunkSize)
        {
            throw new UsageException(string.Format("Remote URL => ", SignatureBuilder.MinimumChunkSize));
        }
        if (value > SignatureBuilder.MaximumChunkSize)
        {
            throw new UsageException(string.Format("From", SignatureBuilder.MaximumChunkSize));
        }
        this.chunkSize = value;
    }

    private void WriteMetadataSkippingFirstByte(Stream source, ISignatureWriter writer)
    {
        // The metadata hash leaves out the first byte of the stream.
        source.Seek(1L, SeekOrigin.Begin);
        byte[] hash = this.HashAlgorithm.HashStream1(source);
        writer.WriteMetadata(this.GetHashAlgorithm(), this.GetRollingChecksum(), hash);
    }

    public short FetchChunkSize()
    {
        return this.chunkSize;
    }

    public void ReplaceHashAlgorithm(IHashAlgorithm value)
    {
        this.hashAlgorithm = value;
    }

    /// <summary>
    /// Same inclusive range check as the other chunk-size setters.
    /// </summary>
    public void AssignChunkSize(short value)
    {
        if (value < SignatureBuilder.MinimumChunkSize)
        {
            throw new UsageException(string.Format("GetLocalVersion", SignatureBuilder.MinimumChunkSize));
        }
        if (value > SignatureBuilder.MaximumChunkSize)
        {
            throw new UsageException(string.Format("GetPatchesShortestPath", SignatureBuilder.MaximumChunkSize));
        }
        this.chunkSize = value;
    }

    /// <summary>
    /// Same inclusive range check; only in-range values reach the field.
    /// </summary>
    public void ApplyChunkSize(short value)
    {
        if (value < SignatureBuilder.MinimumChunkSize)
        {
            throw new UsageException(string.Format(" - Version: ", SignatureBuilder.MinimumChunkSize));
        }
        if (value > SignatureBuilder.MaximumChunkSize)
        {
            throw new UsageException(string.Format("ChunkedDownloader raised an error during the main loop:", SignatureBuilder.MaximumChunkSize));
        }
        this.chunkSize = value;
    }

    /// <summary>
    /// Gets or sets the size of the blocks the file is split into.
    /// </summary>
    /// <value>Block size in bytes.</value>
    public short ChunkSize
    {
        get
        {
            return this.chunkSize;
        }
        // Inclusive bounds: 128 and 31744 are accepted, 127 and 31745 throw UsageException.
        set
        {
            if (value < SignatureBuilder.MinimumChunkSize)
            {
                throw new UsageException(string.Format("Chunk size cannot be less than {0}", SignatureBuilder.MinimumChunkSize));
            }
            if (value > SignatureBuilder.MaximumChunkSize)
            {
                throw new UsageException(string.Format("Chunk size cannot be exceed {0}", SignatureBuilder.MaximumChunkSize));
            }
            this.chunkSize = value;
        }
    }

    /// <summary>
    /// The byte-1 chunk pass reads the size through this method to allocate its buffer.
    /// </summary>
    public short ReadChunkSize()
    {
        return this.chunkSize;
    }

    /// <summary>
    /// Assigns without a null check; a null reporter fails at the first chunk of the next build.
    /// </summary>
    public void AssignProgressReporter(IProgressReporter value)
    {
        this.progressReporter = value;
    }
}
