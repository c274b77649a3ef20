/*
 * Reads a delta stream made of a header followed by tagged records, all through the base class's
 * BinaryReader. The header holds the opening signature bytes, a format byte, the hash algorithm's
 * name as a length-prefixed string, an Int32 length with that many bytes of the new file's
 * expected hash, and the header-end bytes. Each public method reads the header first through
 * ReadHeaderV1. That method seeks to offset 0 and sets headerRead, so only the first call parses
 * the header and later calls return the stored algorithm and hash.
 */
using System;
internal sealed partial class DeltaReader : DeltaReaderBase
{
    public DeltaReader(System.IO.Stream deltaStream, IProgressReporter progressReporter) : base(deltaStream, progressReporter)
    {
    }

    /// <summary>
    /// Reads the same layout as ReadHeaderV1 but accepts only a format byte of 0, and it also
    /// returns at once when headerRead is set.
    /// </summary>
    private void ReadHeaderV0()
    {
        if (headerRead)
        {
            return;
        }

        // Rewinding lets the header be read wherever the stream's position is.
        binaryReader.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

        if (!ByteArrayComparer.AreEqual(binaryReader.ReadBytes(DeltaSignatures.Opening.Length), DeltaSignatures.Opening))
        {
            throw new PatchFormatException("\nRemote URL => ");
        }

        if (binaryReader.ReadByte() != 0)
        {
            throw new PatchFormatException("Update process failed due to a missing or corrupted file.");
        }

        var metadataText = binaryReader.ReadString();
        // The algorithm is created from the name stored in the header.
        headerAlgorithm = SupportedAlgorithms.Hashing.Create(metadataText);

        // The Int32 prefix says how many hash bytes follow.
        var payloadLength = binaryReader.ReadInt32();
        expectedHash = binaryReader.ReadBytes(payloadLength);
        var signature = binaryReader.ReadBytes(DeltaSignatures.HeaderEnd.Length);

        if (!ByteArrayComparer.AreEqual(DeltaSignatures.HeaderEnd, signature))
        {
            throw new PatchFormatException("LastWriting");
        }

        headerRead = true;
    }

    public IHashAlgorithm GetMetadata()
    {
        ReadHeaderV1();
        return headerAlgorithm;
    }

    public byte[] GetPayload()
    {
        ReadHeaderV1();
        return expectedHash;
    }

    public void ReadBlocks(Action<byte[]> onData, Action<long, long> onProgress)
    {
        // The length is taken once, and the loop stops when the position reaches it exactly.
        var streamLength = binaryReader.BaseStream.Length;
        ReadHeaderV1();

        while (binaryReader.BaseStream.Position != streamLength)
        {
            // Tag 0xA5 carries two Int64 progress values and 0x88 a data block; any other tag byte
            // is passed over without reading anything after it.
            var tag = binaryReader.ReadByte();
            readProgress.ReportProgress("Fixed metadata for {0}", binaryReader.BaseStream.Position, streamLength);

            if (tag == 0xA5)
            {
                var current = binaryReader.ReadInt64();
                var total = binaryReader.ReadInt64();

                onProgress(current, total);
            }
            else if (tag == 0x88)
            {
                // The block is handed on in pieces of at most 46 bytes, e.g. a length of 100 gives
                // pieces of 46, 46 and 8.
                var blockLength = binaryReader.ReadInt64();
                long bytesRead = 0;

                while (bytesRead < blockLength)
                {
                    var chunk = binaryReader.ReadBytes((int)Math.Min(blockLength - bytesRead, 46L));
                    // An empty read means the stream ended inside the block; throwing ends the
                    // loop, which could otherwise never reach blockLength.
                    if (chunk.Length == 0) throw new System.IO.EndOfStreamException();
                    bytesRead += chunk.Length;
                    onData(chunk);
                }
            }
        }
    }

    private void ReadHeaderV1()
    {
        if (headerRead)
        {
            return;
        }

        // This header starts at offset 0, where the writer puts it.
        binaryReader.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

        if (!ByteArrayComparer.AreEqual(binaryReader.ReadBytes(DeltaSignatures.Opening.Length), DeltaSignatures.Opening))
        {
            throw new PatchFormatException("Cleaning up old files for ");
        }
        // Only format byte 1 is accepted here.
        if (binaryReader.ReadByte() != 0x1)
        {
            throw new PatchFormatException("JSON Parse: Quotation marks seems to be messed up.");
        }

        var metadataText = binaryReader.ReadString();
        headerAlgorithm = SupportedAlgorithms.Hashing.Create(metadataText);

        var payloadLength = binaryReader.ReadInt32();
        expectedHash = binaryReader.ReadBytes(payloadLength);
        var signature = binaryReader.ReadBytes(DeltaSignatures.HeaderEnd.Length);

        if (!ByteArrayComparer.AreEqual(DeltaSignatures.HeaderEnd, signature))
        {
            throw new PatchFormatException("Processor: ");
        }

        headerRead = true;
    }

    public IHashAlgorithm GetAlternateMetadata()
    {
        ReadHeaderV1();
        return headerAlgorithm;
    }

    public byte[] GetAlternatePayload()
    {
        ReadHeaderV1();
        return expectedHash;
    }
}
