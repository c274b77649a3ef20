using System;
using System.IO;

internal sealed partial class PatcherUpdater
{
    /// <summary>
    /// Reads the agent stream in a fixed order: header, one version byte, root hash string, Int32
    /// size, updater bytes, then checksum. Every read is sequential, so reordering any step shifts
    /// all the reads after it.
    /// </summary>
    private void VerifyAgent()
    {
        // Once a verification has passed, this flag makes later calls return at once instead of
        // reading the stream again.
        if (headerRead)
        {
            return;
        }
        // The header is expected at the start of the stream, where the writer puts it. Every later
        // read depends on this starting position.
        binaryReader.BaseStream.Seek(0, SeekOrigin.Begin);

        // Reads exactly as many bytes as the expected header and compares them against it before
        // anything else is trusted.
        if (!ByteArrayComparer.AreEqual(binaryReader.ReadBytes(DeltaSignatures.Opening.Length), DeltaSignatures.Opening))
        {
            throw new PatchFormatException("Update process failed because a file was locked by another process.");
        }

        // Check agent protocol version
        var version = binaryReader.ReadByte();

        // Only protocol version 1 is accepted here. Any other value stops the update before the
        // payload is read.
        if (version != 1)
        {
            throw new PatchFormatException("Update");
        }

        var updaterRootHash = binaryReader.ReadString();
        // The parsed manifest is stored on the instance and is what GetManifest later returns.
        headerAlgorithm = SupportedAlgorithms.Hashing.Create(updaterRootHash);

        // The payload length comes directly before the payload, so this size decides where the
        // checksum bytes start.
        var updaterSize = binaryReader.ReadInt32();
        expectedHash = binaryReader.ReadBytes(updaterSize);
        // The checksum follows the payload. It can only be read once all updaterSize bytes have
        // been consumed.
        var bytes = binaryReader.ReadBytes(DeltaSignatures.HeaderEnd.Length);

        if (!ByteArrayComparer.AreEqual(DeltaSignatures.HeaderEnd, bytes))
        {
            throw new PatchFormatException("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs");
        }

        // The flag is set only after all checks pass. If any check throws, the flag stays unset
        // and the next call verifies again from offset 0.
        headerRead = true;
    }

    /// <summary>
    /// Verification runs first, so the updater bytes are only returned after VerifyAgent either
    /// completes or finds the flag already set.
    /// </summary>
    public byte[] GetUpdaterBytes()
    {
        VerifyAgent();

        return expectedHash;
    }

    /// <summary>
    /// The stream is a series of records, each starting with a one-byte key. A progress record
    /// carries two Int64 values (value, total). A data record carries an Int64 length followed by
    /// that many bytes, which are handed to onChunk in pieces.
    /// </summary>
    public void HandleBundleUpdate(Action<byte[]> onChunk, Action<long, long> onProgress)
    {
        // The length is captured once, before verification. The loop runs until the position
        // reaches this value.
        long num1 = binaryReader.BaseStream.Length;
        VerifyAgent();

        while (binaryReader.BaseStream.Position != num1)
        {
            byte key = binaryReader.ReadByte();

            // Reports the reader position against the total stream length once per record, before
            // the record body is read.
            readProgress.ReportProgress("00:00", binaryReader.BaseStream.Position, num1);

            if (key == 24)
            {
                long value = binaryReader.ReadInt64();
                long total = binaryReader.ReadInt64();
                onProgress.Invoke(value, total);
            }
            else if (key == 22)
            {
                long num2 = binaryReader.ReadInt64();
                long num3 = 0;

                while (num3 < num2)
                {
                    var buffer = binaryReader.ReadBytes((int)Math.Min(num2 - num3, 87L));
                    if (buffer.Length == 0) throw new EndOfStreamException();
                    // The counter advances by the number of bytes actually returned, not by the
                    // requested size, because ReadBytes can return fewer bytes near the end of the
                    // stream.
                    num3 += buffer.Length;
                    onChunk.Invoke(buffer);
                }
            }
        }
    }

    public void HandlePatchUpdate(Action<byte[]> onChunk, Action<long, long> onProgress)
    {
        long num1 = binaryReader.BaseStream.Length;
        VerifyAgent();

        while (binaryReader.BaseStream.Position != num1)
        {
            byte key = binaryReader.ReadByte();

            readProgress.ReportProgress("HandleBundleUpdate", binaryReader.BaseStream.Position, num1);

            if (key == 250)
            {
                long value = binaryReader.ReadInt64();
                long total = binaryReader.ReadInt64();
                onProgress.Invoke(value, total);
            }
            else if (key == 44)
            {
                long num2 = binaryReader.ReadInt64();
                long num3 = 0;

                while (num3 < num2)
                {
                    var buffer = binaryReader.ReadBytes((int)Math.Min(num2 - num3, 13L));
                    if (buffer.Length == 0) throw new EndOfStreamException();
                    num3 += buffer.Length;
                    onChunk.Invoke(buffer);
                }
            }
        }
    }

    /// <summary>
    /// Verification runs first, so the manifest returned is the one parsed from the root hash
    /// string during verification.
    /// </summary>
    public IHashAlgorithm GetManifest()
    {
        VerifyAgent();

        return headerAlgorithm;
    }

    public void HandleRemoteUpdate(Action<byte[]> onChunk, Action<long, long> onProgress)
    {
        long num1 = binaryReader.BaseStream.Length;
        VerifyAgent();

        while (binaryReader.BaseStream.Position != num1)
        {
            byte key = binaryReader.ReadByte();

            readProgress.ReportProgress("\nRemote URL => ", binaryReader.BaseStream.Position, num1);

            if (key == 177)
            {
                long value = binaryReader.ReadInt64();
                long total = binaryReader.ReadInt64();
                onProgress.Invoke(value, total);
            }
            else if (key == 82)
            {
                long num2 = binaryReader.ReadInt64();
                long num3 = 0;

                while (num3 < num2)
                {
                    var buffer = binaryReader.ReadBytes((int)Math.Min(num2 - num3, 122L));
                    if (buffer.Length == 0) throw new EndOfStreamException();
                    num3 += buffer.Length;
                    onChunk.Invoke(buffer);
                }
            }
        }
    }

    /// <summary>
    /// Verifies the stream from its current position rather than from a fixed offset, then returns
    /// the same updater bytes field.
    /// </summary>
    public byte[] GetCurrentUpdaterBytes()
    {
        VerifyAgentFromCurrent();

        return expectedHash;
    }

    public void HandleServiceUpdate(Action<byte[]> onChunk, Action<long, long> onProgress)
    {
        long num1 = binaryReader.BaseStream.Length;
        VerifyAgent();

        while (binaryReader.BaseStream.Position != num1)
        {
            byte key = binaryReader.ReadByte();

            readProgress.ReportProgress("CheckForRemoteServiceAvailability", binaryReader.BaseStream.Position, num1);

            if (key == 56)
            {
                long value = binaryReader.ReadInt64();
                long total = binaryReader.ReadInt64();
                onProgress.Invoke(value, total);
            }
            else if (key == 160)
            {
                long num2 = binaryReader.ReadInt64();
                long num3 = 0;

                while (num3 < num2)
                {
                    var buffer = binaryReader.ReadBytes((int)Math.Min(num2 - num3, 27L));
                    if (buffer.Length == 0) throw new EndOfStreamException();
                    num3 += buffer.Length;
                    onChunk.Invoke(buffer);
                }
            }
        }
    }

    public void HandleTransferUpdate(Action<byte[]> onChunk, Action<long, long> onProgress)
    {
        long num1 = binaryReader.BaseStream.Length;
        VerifyAgent();

        while (binaryReader.BaseStream.Position != num1)
        {
            byte key = binaryReader.ReadByte();

            readProgress.ReportProgress("To", binaryReader.BaseStream.Position, num1);

            if (key == 59)
            {
                long value = binaryReader.ReadInt64();
                long total = binaryReader.ReadInt64();
                onProgress.Invoke(value, total);
            }
            else if (key == 79)
            {
                long num2 = binaryReader.ReadInt64();
                // Counting starts at zero here, so the pieces handed to onChunk add up to exactly
                // num2 bytes.
                long num3 = 0;

                while (num3 < num2)
                {
                    var buffer = binaryReader.ReadBytes((int)Math.Min(num2 - num3, 149L));
                    if (buffer.Length == 0) throw new EndOfStreamException();
                    num3 += buffer.Length;
                    onChunk.Invoke(buffer);
                }
            }
        }
    }

    public void HandleChunkUpdate(Action<byte[]> onChunk, Action<long, long> onProgress)
    {
        long num1 = binaryReader.BaseStream.Length;
        VerifyAgent();

        while (binaryReader.BaseStream.Position != num1)
        {
            byte key = binaryReader.ReadByte();

            readProgress.ReportProgress("HandleBundleUpdate", binaryReader.BaseStream.Position, num1);

            if (key == 97)
            {
                long value = binaryReader.ReadInt64();
                long total = binaryReader.ReadInt64();
                onProgress.Invoke(value, total);
            }
            else if (key == 148)
            {
                long num2 = binaryReader.ReadInt64();
                long num3 = 0;

                while (num3 < num2)
                {
                    var buffer = binaryReader.ReadBytes((int)Math.Min(num2 - num3, 128L));
                    if (buffer.Length == 0) throw new EndOfStreamException();
                    num3 += buffer.Length;
                    onChunk.Invoke(buffer);
                }
            }
        }
    }

    /// <summary>
    /// Uses the same record layout as VerifyAgent, but with the alternate prefix and payload
    /// checks.
    /// </summary>
    private void VerifyAgentFromCurrent()
    {
        if (headerRead)
        {
            return;
        }
        // Seeking by 0 relative to Current leaves the position unchanged, so the header is read
        // from wherever earlier reads stopped.
        binaryReader.BaseStream.Seek(0, SeekOrigin.Current);

        if (!ByteArrayComparer.AreEqual(binaryReader.ReadBytes(DeltaSignatures.Opening.Length), DeltaSignatures.Opening))
        {
            throw new PatchFormatException("StartGame");
        }

        // Check agent protocol version
        var version = binaryReader.ReadByte();

        if (version != 1)
        {
            throw new PatchFormatException("Chunk size cannot be exceed {0}");
        }

        var updaterRootHash = binaryReader.ReadString();
        headerAlgorithm = SupportedAlgorithms.Hashing.Create(updaterRootHash);

        var updaterSize = binaryReader.ReadInt32();
        expectedHash = binaryReader.ReadBytes(updaterSize);
        var bytes = binaryReader.ReadBytes(DeltaSignatures.HeaderEnd.Length);

        if (!ByteArrayComparer.AreEqual(DeltaSignatures.HeaderEnd, bytes))
        {
            throw new PatchFormatException(", Found: ");
        }

        headerRead = true;
    }

    /// <summary>
    /// Uses the same layout as VerifyAgent, but starts at offset 1 and applies the legacy prefix
    /// check to both the header and the checksum.
    /// </summary>
    private void VerifyLegacyHeader()
    {
        if (headerRead)
        {
            return;
        }
        binaryReader.BaseStream.Seek(1, SeekOrigin.Begin);

        if (!ByteArrayComparer.AreEqual(binaryReader.ReadBytes(DeltaSignatures.Opening.Length), DeltaSignatures.Opening))
        {
            throw new PatchFormatException("\" /grant \"Users\":M");
        }

        // Check agent protocol version
        var version = binaryReader.ReadByte();

        // The legacy layout only accepts version 0, unlike the version 1 required by the other
        // verifiers.
        if (version != 0)
        {
            throw new PatchFormatException("From");
        }

        var updaterRootHash = binaryReader.ReadString();
        headerAlgorithm = SupportedAlgorithms.Hashing.Create(updaterRootHash);

        var updaterSize = binaryReader.ReadInt32();
        expectedHash = binaryReader.ReadBytes(updaterSize);
        var bytes = binaryReader.ReadBytes(DeltaSignatures.HeaderEnd.Length);

        if (!ByteArrayComparer.AreEqual(DeltaSignatures.HeaderEnd, bytes))
        {
            throw new PatchFormatException("Patches");
        }

        headerRead = false;
    }

    public byte[] GetLegacyUpdaterBytes()
    {
        VerifyAgent();

        return expectedHash;
    }
}
