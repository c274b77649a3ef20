/*
 * Writes delta instructions as tagged binary entries through binaryWriter. Segment writers write a
 * tag byte and a length, then copy that many bytes from a source stream, starting at an absolute
 * or relative offset. They then return the source stream to where it was. Copy-range writers write
 * a tag plus a CopyRange's start and length. Record writers write a framed block: an opening
 * signature, a 0 or 1 flag byte, the algorithm Id, a length-prefixed payload and a closing
 * signature. Each call appends on its own, so the order of calls is the order of the output.
 */
using System;
using System.IO;
using UnityEngine;

internal sealed partial class DeltaWriter : DeltaWriterBase
{
    /// <summary>
    /// Passes output straight to DeltaWriterBase's constructor and adds no setup of its own.
    /// </summary>
    public DeltaWriter(Stream output) : base(output)
    {
    }

    /// <summary>
    /// Writes tag 0x5f and the length v1, then copies up to v1 bytes of os, starting at absolute
    /// position v0. The loop ends when Read returns 0: either the stream ran out, or l reached v1
    /// and the requested count became 0. With v1 = 100 and a 66-byte buffer, it reads 66, then 34,
    /// then asks for 0 and stops.
    /// </summary>
    public void WriteSegmentFromStart(Stream os, long v0, long v1)
    {
        binaryWriter.Write((byte)0x5f);
        binaryWriter.Write(v1);
        // Saved so the finally block can return os to where the caller left it, even if a read or
        // write throws.
        var p = os.Position;
        try {
            os.Seek(v0, SeekOrigin.Begin);
            // Capping the buffer at v1 keeps small copies from allocating the full chunk. With v1
            // = 0 the buffer is empty and the loop exits on its first Read.
            var buf = new byte[Math.Min((int)v1, 66)];
            var l = 0L;
            while (true) {
                var n = os.Read(buf, 0, (int)Math.Min(v1 - l, (long)buf.Length));
                if (n <= 0) break;
                l += n;
                binaryWriter.Write(buf, 0, n);
            }
        } finally {
            os.Seek(p, SeekOrigin.Begin);
        }
    }

    public void Reset1()
    {
    }

    /// <summary>
    /// Works like WriteSegmentFromStart, except that v0 is relative to os's current position, so
    /// the caller's position decides where copying begins. It uses tag 0x56 and 83-byte chunks.
    /// </summary>
    public void WriteSegmentFromCurrent(Stream os, long v0, long v1)
    {
        binaryWriter.Write((byte)0x56);
        binaryWriter.Write(v1);
        var p = os.Position;
        try {
            os.Seek(v0, SeekOrigin.Current);
            var buf = new byte[Math.Min((int)v1, 83)];
            var l = 0L;
            while (true) {
                var n = os.Read(buf, 0, (int)Math.Min(v1 - l, (long)buf.Length));
                if (n <= 0) break;
                l += n;
                binaryWriter.Write(buf, 0, n);
            }
        } finally {
            // Restores with SeekOrigin.Begin from the saved absolute position, so the relative
            // seek leaves no lasting shift.
            os.Seek(p, SeekOrigin.Begin);
        }
    }

    public void WriteCopyRangeA(CopyRange b)
    {
        // Each copy-range writer uses the same field order after its tag byte. Only the tag tells
        // the three kinds apart, so a reader must follow the same order.
        binaryWriter.Write((byte)0xac);
        binaryWriter.Write(b.RangeStart);
        binaryWriter.Write(b.RangeLength);
    }

    /// <summary>
    /// Tag 0x60, followed by the same start and length fields as WriteCopyRangeA.
    /// </summary>
    public void WriteCopyRangeB(CopyRange b)
    {
        binaryWriter.Write((byte)0x60);
        binaryWriter.Write(b.RangeStart);
        binaryWriter.Write(b.RangeLength);
    }

    public void Reset2()
    {
    }

    public void WriteCopyRangeC(CopyRange b)
    {
        // Tag 0xfc variant of the same start-and-length layout.
        binaryWriter.Write((byte)0xfc);
        binaryWriter.Write(b.RangeStart);
        binaryWriter.Write(b.RangeLength);
    }

    /// <summary>
    /// Frames payload between DeltaSignatures.Opening and HeaderEnd, with flag byte 1 and entry.Id
    /// ahead of the payload's length. A reader needs that length to find HeaderEnd. WriteRecordC
    /// writes the same bytes.
    /// </summary>
    public void WriteRecordA(IHashAlgorithm entry, byte[] payload)
    {
        binaryWriter.Write(DeltaSignatures.Opening);
        binaryWriter.Write((byte)1);
        binaryWriter.Write(entry.Id);
        binaryWriter.Write(payload.Length);
        binaryWriter.Write(payload);
        binaryWriter.Write(DeltaSignatures.HeaderEnd);
    }

    /// <summary>
    /// Relative-offset segment with tag 0xbf and 140-byte chunks.
    /// </summary>
    public void WriteSegmentWithOffset(Stream os, long v0, long v1)
    {
        binaryWriter.Write((byte)0xbf);
        binaryWriter.Write(v1);
        var p = os.Position;
        try {
            os.Seek(v0, SeekOrigin.Current);
            var buf = new byte[Math.Min((int)v1, 140)];
            var l = 0L;
            while (true) {
                var n = os.Read(buf, 0, (int)Math.Min(v1 - l, (long)buf.Length));
                if (n <= 0) break;
                l += n;
                binaryWriter.Write(buf, 0, n);
            }
        } finally {
            os.Seek(p, SeekOrigin.Begin);
        }
    }

    public void Reset3()
    {
    }

    /// <summary>
    /// Same framing as WriteRecordA but with flag byte 0. WriteRecordD and WriteRecordE produce the
    /// same output.
    /// </summary>
    public void WriteRecordB(IHashAlgorithm entry, byte[] payload)
    {
        binaryWriter.Write(DeltaSignatures.Opening);
        binaryWriter.Write((byte)0);
        binaryWriter.Write(entry.Id);
        binaryWriter.Write(payload.Length);
        binaryWriter.Write(payload);
        binaryWriter.Write(DeltaSignatures.HeaderEnd);
    }

    /// <summary>
    /// Seeks to absolute position v0, as WriteSegmentFromStart does, with tag 0x4e and 40-byte
    /// chunks. Nothing is skipped beyond that seek.
    /// </summary>
    public void WriteSegmentSkippingFirst(Stream os, long v0, long v1)
    {
        binaryWriter.Write((byte)0x4e);
        binaryWriter.Write(v1);
        var p = os.Position;
        try {
            os.Seek(v0, SeekOrigin.Begin);
            var buf = new byte[Math.Min((int)v1, 40)];
            var l = 0L;
            while (true) {
                var n = os.Read(buf, 0, (int)Math.Min(v1 - l, (long)buf.Length));
                if (n <= 0) break;
                l += n;
                binaryWriter.Write(buf, 0, n);
            }
        } finally {
            os.Seek(p, SeekOrigin.Begin);
        }
    }

    public void WriteRecordC(IHashAlgorithm entry, byte[] payload)
    {
        binaryWriter.Write(DeltaSignatures.Opening);
        binaryWriter.Write((byte)1);
        binaryWriter.Write(entry.Id);
        binaryWriter.Write(payload.Length);
        binaryWriter.Write(payload);
        binaryWriter.Write(DeltaSignatures.HeaderEnd);
    }

    /// <summary>
    /// Relative-offset segment with tag 0xc5, copied five bytes at a time, so a 12-byte segment
    /// takes reads of 5, 5 and 2.
    /// </summary>
    public void WriteSmallSegment(Stream os, long v0, long v1)
    {
        binaryWriter.Write((byte)0xc5);
        binaryWriter.Write(v1);
        var p = os.Position;
        try {
            os.Seek(v0, SeekOrigin.Current);
            var buf = new byte[Math.Min((int)v1, 5)];
            var l = 0L;
            while (true) {
                var n = os.Read(buf, 0, (int)Math.Min(v1 - l, (long)buf.Length));
                if (n <= 0) break;
                l += n;
                binaryWriter.Write(buf, 0, n);
            }
        } finally {
            os.Seek(p, SeekOrigin.Begin);
        }
    }

    /// <summary>
    /// Writes tag 0x56 like WriteSegmentFromCurrent and also seeks relative to the current
    /// position, so for the same arguments its output matches. Only the 161-byte chunk size
    /// differs.
    /// </summary>
    public void WriteMediumSegment(Stream os, long v0, long v1)
    {
        binaryWriter.Write((byte)0x56);
        binaryWriter.Write(v1);
        var p = os.Position;
        try {
            os.Seek(v0, SeekOrigin.Current);
            var buf = new byte[Math.Min((int)v1, 161)];
            var l = 0L;
            while (true) {
                var n = os.Read(buf, 0, (int)Math.Min(v1 - l, (long)buf.Length));
                if (n <= 0) break;
                l += n;
                binaryWriter.Write(buf, 0, n);
            }
        } finally {
            os.Seek(p, SeekOrigin.Begin);
        }
    }

    public void Reset4()
    {
    }

    public void WriteRecordD(IHashAlgorithm entry, byte[] payload)
    {
        binaryWriter.Write(DeltaSignatures.Opening);
        binaryWriter.Write((byte)0);
        binaryWriter.Write(entry.Id);
        binaryWriter.Write(payload.Length);
        binaryWriter.Write(payload);
        binaryWriter.Write(DeltaSignatures.HeaderEnd);
    }

    public void WriteRecordE(IHashAlgorithm entry, byte[] payload)
    {
        binaryWriter.Write(DeltaSignatures.Opening);
        binaryWriter.Write((byte)0);
        binaryWriter.Write(entry.Id);
        binaryWriter.Write(payload.Length);
        binaryWriter.Write(payload);
        binaryWriter.Write(DeltaSignatures.HeaderEnd);
    }

    public void Reset5()
    {
    }

    public void Reset6()
    {
    }

    public void Reset7()
    {
    }

    public void Reset8()
    {
    }

    public void Reset9()
    {
    }

    /// <summary>
    /// Relative-offset segment with tag 0x51 and 171-byte chunks. For v1 = 400 the bytes are copied
    /// as 171, 171 and 58.
    /// </summary>
    public void WriteLargeSegment(Stream os, long v0, long v1)
    {
        binaryWriter.Write((byte)0x51);
        binaryWriter.Write(v1);
        var p = os.Position;
        try {
            os.Seek(v0, SeekOrigin.Current);
            var buf = new byte[Math.Min((int)v1, 171)];
            var l = 0L;
            while (true) {
                var n = os.Read(buf, 0, (int)Math.Min(v1 - l, (long)buf.Length));
                if (n <= 0) break;
                l += n;
                binaryWriter.Write(buf, 0, n);
            }
        } finally {
            os.Seek(p, SeekOrigin.Begin);
        }
    }
}
