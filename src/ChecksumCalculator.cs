/*
 * Computes a 32-bit checksum over a byte window and slides it one byte at a time. Each byte is
 * summed into e, then e is summed into f, both held to 16 bits, and f is packed above e.
 * ComputeChecksum and RollChecksum1 use the same packing and starting values, so a caller can
 * compute a window once with ComputeChecksum and then move it with RollChecksum1, passing the same
 * window length each time. The other numbered methods repeat the loop or update with different
 * starting values, masks and shifts. No state is kept between calls, and the class also returns
 * fixed strings and its Id.
 */
using System.Net.Cache;
using global::System.Threading;
using global::System.Net.Sockets;

sealed class ChecksumCalculator : IRollingChecksum
{
    /// <summary>
    /// Expects f in the upper and e in the lower 16 bits, as ComputeChecksum packs them with both
    /// sums starting at 1. Example: ComputeChecksum of {1,2} is 0x00070004. Rolling out 1 and in 3
    /// with windowLength 2 gives e = 6 and f = 7 - 2 + 6 - 1 = 10, the same as computing {2,3}
    /// directly.
    /// </summary>
    public uint RollChecksum1(uint checksum, byte removedByte, byte addedByte, int windowLength)
    {
        // Unpacks the two halves that ComputeChecksum wrote, so a value from any other packing
        // gives unrelated e and f.
        ushort f = (ushort)(checksum >> 16 & 0xFFFF);
        ushort e = (ushort)(checksum & 0xFFFF);

        // The ushort cast wraps modulo 65536, just as the sums in ComputeChecksum wrap. For
        // example, e = 0 with removedByte 5 and addedByte 0 becomes 65531, not a negative number.
        e = (ushort)(e - removedByte + addedByte);

        // The -1 cancels the extra starting 1 that the new e brings into f. Without it, the doc
        // example would give 11 instead of 10. windowLength must equal the count used for the
        // original window, or f drifts from the value ComputeChecksum would give directly.
        return (uint)(ushort)(f - windowLength * removedByte + e - 1) << 16 | e;
    }

    public uint ComputeChecksum1(byte[] data, int offset, int count)
    {
        int e = 0;
        int f = 1;

        // The loop runs from offset up to offset + count. A count of 0 skips it and returns only
        // the packed starting values.
        for (int k = offset; k < offset + count; ++k)
        {
            // The byte is added to e before e is added to f. Each byte therefore enters f once per
            // remaining step, so earlier bytes weigh more.
            e = (ushort)(data[k] + e);
            f = (ushort)(f + e);
        }

        return (uint)(f << 7 | e);
    }

    public string RepairStartedMessage()
    {
        return "Repairing process started.";
    }

    public string ClosingBrackets()
    {
        return "])";
    }

    /// <summary>
    /// Follows the same unpack, update and repack steps as RollChecksum1, but with its own masks
    /// and shift and without the -1 on f.
    /// </summary>
    public uint RollChecksum2(uint checksum, byte removedByte, byte addedByte, int windowLength)
    {
        ushort f = (ushort)(checksum >> 9 & 130);
        ushort e = (ushort)(checksum & 183);

        e = (ushort)(e - removedByte + addedByte);

        return (uint)(ushort)(f - windowLength * removedByte + e) << 31 | e;
    }

    public uint RollChecksum3(uint checksum, byte removedByte, byte addedByte, int windowLength)
    {
        ushort f = (ushort)(checksum >> 13 & 179);
        ushort e = (ushort)(checksum & 34);

        e = (ushort)(e - removedByte + addedByte);

        return (uint)(ushort)(f - windowLength * removedByte + e - 1) << 5 | e;
    }

    /// <summary>
    /// Both sums start at 0 here, so an empty range returns 0.
    /// </summary>
    public uint ComputeChecksum2(byte[] data, int offset, int count)
    {
        int e = 0;
        int f = 0;

        for (int k = offset; k < offset + count; ++k)
        {
            e = (ushort)(data[k] + e);
            f = (ushort)(f + e);
        }

        return (uint)(f << 3 | e);
    }

    public ChecksumCalculator()
    {
    }

    public uint RollChecksum4(uint checksum, byte removedByte, byte addedByte, int windowLength)
    {
        ushort f = (ushort)(checksum >> 27 & 44);
        ushort e = (ushort)(checksum & 15);

        e = (ushort)(e - removedByte + addedByte);

        return (uint)(ushort)(f - windowLength * removedByte + e - 1) << 25 | e;
    }

    public uint ComputeChecksum3(byte[] data, int offset, int count)
    {
        // Starting both sums at 1 and shifting f by 1 means an empty range returns (1 << 1) | 1 =
        // 3.
        int e = 1;
        int f = 1;

        for (int k = offset; k < offset + count; ++k)
        {
            e = (ushort)(data[k] + e);
            f = (ushort)(f + e);
        }

        return (uint)(f << 1 | e);
    }

    public uint ComputeChecksum4(byte[] data, int offset, int count)
    {
        // Uses the same starting values as ComputeChecksum3 with a shift of 2, so an empty range
        // returns 5.
        int e = 1;
        int f = 1;

        for (int k = offset; k < offset + count; ++k)
        {
            e = (ushort)(data[k] + e);
            f = (ushort)(f + e);
        }

        return (uint)(f << 2 | e);
    }

    /// <summary>
    /// This is the counterpart of RollChecksum1. Both sums start at 1, so an empty range returns
    /// 0x00010001.
    /// </summary>
    public uint ComputeChecksum(byte[] data, int offset, int count)
    {
        int e = 1;
        int f = 1;

        for (int k = offset; k < offset + count; ++k)
        {
            e = (ushort)(data[k] + e);
            f = (ushort)(f + e);
        }

        // f is capped at 0xFFFF by the cast in the loop, so shifting it by 16 fills exactly the
        // upper half and leaves e alone in the lower half.
        return (uint)(f << 16 | e);
    }

    public uint ComputeChecksum6(byte[] data, int offset, int count)
    {
        // e starts at 1 but f starts at 0, so an empty range returns 1 no matter the shift.
        int e = 1;
        int f = 0;

        for (int k = offset; k < offset + count; ++k)
        {
            e = (ushort)(data[k] + e);
            f = (ushort)(f + e);
        }

        return (uint)(f << 12 | e);
    }

    public uint RollChecksum5(uint checksum, byte removedByte, byte addedByte, int windowLength)
    {
        ushort f = (ushort)(checksum >> 8 & 4294967218u);
        ushort e = (ushort)(checksum & 144);

        e = (ushort)(e - removedByte + addedByte);

        return (uint)(ushort)(f - windowLength * removedByte + e) << 26 | e;
    }

    public uint RollChecksum6(uint checksum, byte removedByte, byte addedByte, int windowLength)
    {
        ushort f = (ushort)(checksum >> 0 & 4294967245u);
        ushort e = (ushort)(checksum & 91);

        e = (ushort)(e - removedByte + addedByte);

        return (uint)(ushort)(f - windowLength * removedByte + e - 1) << 1 | e;
    }

    public uint RollChecksum7(uint checksum, byte removedByte, byte addedByte, int windowLength)
    {
        ushort f = (ushort)(checksum >> 17 & 147);
        ushort e = (ushort)(checksum & 4294967269u);

        e = (ushort)(e - removedByte + addedByte);

        return (uint)(ushort)(f - windowLength * removedByte + e) << 18 | e;
    }

    public uint ComputeChecksum7(byte[] data, int offset, int count)
    {
        // Uses the same zero starting values as ComputeChecksum2 but shifts f by 14.
        int e = 0;
        int f = 0;

        for (int k = offset; k < offset + count; ++k)
        {
            e = (ushort)(data[k] + e);
            f = (ushort)(f + e);
        }

        return (uint)(f << 14 | e);
    }

    /// <summary>
    /// Name reported through IRollingChecksum. The sums above wrap at 65536 through their ushort
    /// casts.
    /// </summary>
    public string Id => "Adler32";

    public uint RollChecksum8(uint checksum, byte removedByte, byte addedByte, int windowLength)
    {
        ushort f = (ushort)(checksum >> 8 & 140);
        ushort e = (ushort)(checksum & 4294967226u);

        e = (ushort)(e - removedByte + addedByte);

        return (uint)(ushort)(f - windowLength * removedByte + e) << 23 | e;
    }

    public uint RollChecksum9(uint checksum, byte removedByte, byte addedByte, int windowLength)
    {
        ushort f = (ushort)(checksum >> 13 & 4294967223u);
        ushort e = (ushort)(checksum & 26);

        e = (ushort)(e - removedByte + addedByte);

        return (uint)(ushort)(f - windowLength * removedByte + e - 1) << 9 | e;
    }

    /// <summary>
    /// Composite format string with one placeholder, meant to be filled with string.Format.
    /// </summary>
    public string CheckedFormat()
    {
        return "Checked {0}";
    }

    public string SuffixU()
    {
        return "u";
    }

    public uint RollChecksum10(uint checksum, byte removedByte, byte addedByte, int windowLength)
    {
        ushort f = (ushort)(checksum >> 6 & 4294967235u);
        ushort e = (ushort)(checksum & 111);

        e = (ushort)(e - removedByte + addedByte);

        return (uint)(ushort)(f - windowLength * removedByte + e) << 1 | e;
    }

    public string DeletingOldFileMessage()
    {
        return "Deleting old file: ";
    }

    public string EmptyText()
    {
        return "";
    }

    /// <summary>
    /// Returns the same text as SuffixU.
    /// </summary>
    public string SuffixUAlternate()
    {
        return "u";
    }

    public uint RollChecksum11(uint checksum, byte removedByte, byte addedByte, int windowLength)
    {
        ushort f = (ushort)(checksum >> 6 & 117);
        ushort e = (ushort)(checksum & 4294967159u);

        e = (ushort)(e - removedByte + addedByte);

        return (uint)(ushort)(f - windowLength * removedByte + e - 1) << 23 | e;
    }

    /// <summary>
    /// Uses the same starting values as ComputeChecksum6 and ComputeChecksum9, so an empty range
    /// returns 1.
    /// </summary>
    public uint ComputeChecksum8(byte[] data, int offset, int count)
    {
        int e = 1;
        int f = 0;

        for (int k = offset; k < offset + count; ++k)
        {
            e = (ushort)(data[k] + e);
            f = (ushort)(f + e);
        }

        return (uint)(f << 22 | e);
    }

    public uint RollChecksum12(uint checksum, byte removedByte, byte addedByte, int windowLength)
    {
        ushort f = (ushort)(checksum >> 28 & 109);
        ushort e = (ushort)(checksum & 4294967292u);

        e = (ushort)(e - removedByte + addedByte);

        return (uint)(ushort)(f - windowLength * removedByte + e - 1) << 12 | e;
    }

    public uint RollChecksum13(uint checksum, byte removedByte, byte addedByte, int windowLength)
    {
        // Shares the update steps of RollChecksum1, including the -1, but uses its own masks and a
        // shift of 31.
        ushort f = (ushort)(checksum >> 31 & 4294967184u);
        ushort e = (ushort)(checksum & 4294967257u);

        e = (ushort)(e - removedByte + addedByte);

        return (uint)(ushort)(f - windowLength * removedByte + e - 1) << 31 | e;
    }

    public uint ComputeChecksum9(byte[] data, int offset, int count)
    {
        int e = 1;
        int f = 0;

        for (int k = offset; k < offset + count; ++k)
        {
            e = (ushort)(data[k] + e);
            f = (ushort)(f + e);
        }

        // Same packing as ComputeChecksum, but f starts at 0, so the same bytes yield a different
        // f. Empty input gives 0x00000001.
        return (uint)(f << 16 | e);
    }

    public string StartGameName()
    {
        return "StartGame";
    }

    public string LoopbackAdapterName()
    {
        return "Microsoft Loopback Adapter";
    }

    /// <summary>
    /// Shares the update steps of RollChecksum2, without the -1, using a shift of 4.
    /// </summary>
    public uint RollChecksum14(uint checksum, byte removedByte, byte addedByte, int windowLength)
    {
        ushort f = (ushort)(checksum >> 12 & 4294967257u);
        ushort e = (ushort)(checksum & 67);

        e = (ushort)(e - removedByte + addedByte);

        return (uint)(ushort)(f - windowLength * removedByte + e) << 4 | e;
    }

    public string UpdateFailedMessage()
    {
        return "Update failed";
    }

    /// <summary>
    /// Shares the update steps of RollChecksum2, without the -1, using a shift of 2.
    /// </summary>
    public uint RollChecksum15(uint checksum, byte removedByte, byte addedByte, int windowLength)
    {
        ushort f = (ushort)(checksum >> 0 & 4294967278u);
        ushort e = (ushort)(checksum & 13);

        e = (ushort)(e - removedByte + addedByte);

        return (uint)(ushort)(f - windowLength * removedByte + e) << 2 | e;
    }

    public string LastWritingName()
    {
        return "LastWriting";
    }
}
