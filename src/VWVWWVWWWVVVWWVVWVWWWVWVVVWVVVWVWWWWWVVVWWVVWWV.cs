using System;
internal sealed partial class VWVWWVWWWVVVWWVVWVWWWVWVVVWVVVWVWWWWWVVVWWVVWWV : VVWWWWWWVWVVWVVWWWWWWWVWWWWWVVWVWWWVWWVVVWWVWWV
{
    public VWVWWVWWWVVVWWVVWVWWWVWVVVWVVVWVWWWWWVVVWWVVWWV(System.IO.Stream deltaStream, IProgressReporter progressReporter) : base(deltaStream, progressReporter)
    {
    }

    private void ReadHeaderV0()
    {
        if (VWVVVWWVWWVVVWWVWVWWWVWWWVVVWWVWWWVWWWVVVVWVWWW)
        {
            return;
        }

        WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

        if (!ByteArrayComparer.AreEqual(WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.ReadBytes(VVVWWVWWVVVWVVVVWVVVVWWWWWWVWWVVWVWWVVVVWWVWVVV.VWVWVVVVVVVVVWVVVWVWVWVVVWWVWWWWVVVWWVWWWWWWWWW.Length), VVVWWVWWVVVWVVVVWVVVVWWWWWWVWWVVWVWWVVVVWWVWVVV.VWVWVVVVVVVVVWVVVWVWVWVVVWWVWWWWVVVWWVWWWWWWWWW))
        {
            throw new PatchFormatException("\nRemote URL => ");
        }

        if (WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.ReadByte() != 0)
        {
            throw new PatchFormatException("Update process failed due to a missing or corrupted file.");
        }

        var metadataText = WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.ReadString();
        WWVVWWWWWVVWVWVVVVWWWWWWWWWVWVVWWWWVWVVWVVWWVVW = SupportedAlgorithms.Hashing.Create(metadataText);

        var payloadLength = WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.ReadInt32();
        // The payload is read completely into memory in one call.
        VWWWWVVWWWVVWWVWVWWVWVVVWWWVVVVWVWWVVVWVWWVVVVV = WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.ReadBytes(payloadLength);
        var signature = WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.ReadBytes(VVVWWVWWVVVWVVVVWVVVVWWWWWWVWWVVWVWWVVVVWWVWVVV.WWWVVWVVWWVWVWWWVWWWWWWVVWWWWVWWWVWWVVWWVWWVVVV.Length);

        if (!ByteArrayComparer.AreEqual(VVVWWVWWVVVWVVVVWVVVVWWWWWWVWWVVWVWWVVVVWWVWVVV.WWWVVWVVWWVWVWWWVWWWWWWVVWWWWVWWWVWWVVWWVWWVVVV, signature))
        {
            throw new PatchFormatException("LastWriting");
        }

        VWVVVWWVWWVVVWWVWVWWWVWWWVVVWWVWWWVWWWVVVVWVWWW = true;
    }

    public IHashAlgorithm GetMetadata()
    {
        ReadHeaderV1();
        return WWVVWWWWWVVWVWVVVVWWWWWWWWWVWVVWWWWVWVVWVVWWVVW;
    }

    public byte[] GetPayload()
    {
        ReadHeaderV1();
        return VWWWWVVWWWVVWWVWVWWVWVVVWWWVVVVWVWWVVVWVWWVVVVV;
    }

    public void ReadBlocks(Action<byte[]> onData, Action<long, long> onProgress)
    {
        var streamLength = WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.BaseStream.Length;
        ReadHeaderV1();

        // The loop runs until the position equals the stream length, so the base stream must be
        // seekable to report a Length. Tags are read back to back, and any byte other than 0xA5 or
        // 0x88 is passed over, with the next byte then read as a tag.
        while (WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.BaseStream.Position != streamLength)
        {
            var tag = WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.ReadByte();
            WWWVWWWVWWVVVWWVVVVWVVWVVWWWVVWVWWWVWVVVVVVWVWW.ReportProgress("Fixed metadata for {0}", WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.BaseStream.Position, streamLength);

            // A progress record is the tag followed by two little-endian Int64 values, current
            // then total, passed through to onProgress unchanged.
            if (tag == 0xA5)
            {
                var current = WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.ReadInt64();
                var total = WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.ReadInt64();

                onProgress(current, total);
            }
            else if (tag == 0x88)
            {
                // A data record is the tag, an Int64 byte count, and then that many bytes.
                var blockLength = WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.ReadInt64();
                long bytesRead = 0;

                while (bytesRead < blockLength)
                {
                    // Each read asks for at most 46 bytes, so onData always gets chunks of 46
                    // bytes or fewer. A 100-byte block arrives as 46, 46 and 8.
                    var chunk = WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.ReadBytes((int)Math.Min(blockLength - bytesRead, 46L));
                    if (chunk.Length == 0) throw new System.IO.EndOfStreamException();
                    // The count is advanced by the bytes actually returned, because ReadBytes
                    // returns fewer than requested at the end of the stream.
                    bytesRead += chunk.Length;
                    onData(chunk);
                }
            }
        }
    }

    private void ReadHeaderV1()
    {
        // If the header has already been read, the method returns without touching the stream
        // position.
        if (VWVVVWWVWWVVVWWVWVWWWVWWWVVVWWVWWWVWWWVVVVWVWWW)
        {
            return;
        }

        // This header starts at offset 0, where the writer puts it.
        WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

        if (!ByteArrayComparer.AreEqual(WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.ReadBytes(VVVWWVWWVVVWVVVVWVVVVWWWWWWVWWVVWVWWVVVVWWVWVVV.VWVWVVVVVVVVVWVVVWVWVWVVVWWVWWWWVVVWWVWWWWWWWWW.Length), VVVWWVWWVVVWVVVVWVVVVWWWWWWVWWVVWVWWVVVVWWVWVVV.VWVWVVVVVVVVVWVVVWVWVWVVVWWVWWWWVVVWWVWWWWWWWWW))
        {
            throw new PatchFormatException("Cleaning up old files for ");
        }
        // The byte after the magic must be 1 here, while ReadHeaderV0 requires 0.
        if (WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.ReadByte() != 0x1)
        {
            throw new PatchFormatException("JSON Parse: Quotation marks seems to be messed up.");
        }

        // BinaryReader.ReadString expects a 7-bit encoded length prefix followed by the string
        // bytes.
        var metadataText = WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.ReadString();
        WWVVWWWWWVVWVWVVVVWWWWWWWWWVWVVWWWWVWVVWVVWWVVW = SupportedAlgorithms.Hashing.Create(metadataText);

        // A negative length makes ReadBytes throw ArgumentOutOfRangeException.
        var payloadLength = WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.ReadInt32();
        VWWWWVVWWWVVWWVWVWWVWVVVWWWVVVVWVWWVVVWVWWVVVVV = WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.ReadBytes(payloadLength);
        // The signature length is fixed by the length of the stored reference array, not by
        // anything in the stream.
        var signature = WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV.ReadBytes(VVVWWVWWVVVWVVVVWVVVVWWWWWWVWWVVWVWWVVVVWWVWVVV.WWWVVWVVWWVWVWWWVWWWWWWVVWWWWVWWWVWWVVWWVWWVVVV.Length);

        // The signature is checked only after the metadata and payload are read, because it
        // follows them in the stream.
        if (!ByteArrayComparer.AreEqual(VVVWWVWWVVVWVVVVWVVVVWWWWWWVWWVVWVWWVVVVWWVWVVV.WWWVVWVVWWVWVWWWVWWWWWWVVWWWWVWWWVWWVVWWVWWVVVV, signature))
        {
            throw new PatchFormatException("Processor: ");
        }

        VWVVVWWVWWVVVWWVWVWWWVWWWVVVWWVWWWVWWWVVVVWVWWW = true;
    }

    public IHashAlgorithm GetAlternateMetadata()
    {
        ReadHeaderV1();
        return WWVVWWWWWVVWVWVVVVWWWWWWWWWVWVVWWWWVWVVWVVWWVVW;
    }

    public byte[] GetAlternatePayload()
    {
        ReadHeaderV1();
        return VWWWWVVWWWVVWWVWVWWVWVVVWWWVVVVWVWWVVVWVWWVVVVV;
    }
}
