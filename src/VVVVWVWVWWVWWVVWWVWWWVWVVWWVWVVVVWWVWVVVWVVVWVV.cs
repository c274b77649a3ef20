using System;
using System.IO;
using UnityEngine;

internal sealed partial class VVVVWVWVWWVWWVVWWVWWWVWVVWWVWVVVVWWVWVVVWVVVWVV : VVWWVVVWWVWWVVVWWVWVWVVVVVWVVVVVVWVWVVVVWVVWVWV
{
    public VVVVWVWVWWVWWVVWWVWWWVWVVWWVWVVVVWWVWVVVWVVVWVV(Stream output) : base(output)
    {
    }

    public void WriteSegmentFromStart(Stream os, long v0, long v1)
    {
        // The tag byte comes first and the length second, so a reader knows the record type and
        // the declared size before any copied bytes follow.
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(unchecked((byte)(0x5f)));
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(v1);
        // The source position is saved before any seek so the finally block can put the stream
        // back where the caller left it, even if a read throws.
        var p = os.Position;
        try {
            // The offset counts from the start of the stream, so this copy does not depend on
            // where the caller's stream was.
            os.Seek(v0, SeekOrigin.Begin);
            var buf = new byte[Math.Min((int)v1, 66)];
            var l = 0L;
            while (true) {
                // The read is capped at the bytes still owed (v1 - l), so the copy never takes
                // more than v1 bytes from the source even when the buffer is larger.
                var n = os.Read(buf, 0, (int)Math.Min(v1 - l, (long)buf.Length));
                // A read of zero means the stream has ended. The loop stops there and writes only
                // what was read, even if that is less than the length already recorded.
                if (n <= 0) break;
                l += n;
                VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(buf, 0, n);
            }
        } finally {
            // The stream is restored in finally, so the caller's position is kept whether the copy
            // finishes, ends early or throws.
            os.Seek(p, SeekOrigin.Begin);
        }
    }

    public void Reset1()
    {
    }

    public void WriteSegmentFromCurrent(Stream os, long v0, long v1)
    {
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(unchecked((byte)(0x56)));
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(v1);
        // The position is saved before the relative seek, so the seek below moves from the
        // caller's position and the finally block can return to it.
        var p = os.Position;
        try {
            // The offset is relative to the current position. For example, v0 = 16 from position
            // 100 starts the copy at 116.
            os.Seek(v0, SeekOrigin.Current);
            var buf = new byte[Math.Min((int)v1, 83)];
            var l = 0L;
            while (true) {
                var n = os.Read(buf, 0, (int)Math.Min(v1 - l, (long)buf.Length));
                if (n <= 0) break;
                l += n;
                VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(buf, 0, n);
            }
        } finally {
            // The saved position is absolute, so it is restored from Begin whatever seek was done
            // above.
            os.Seek(p, SeekOrigin.Begin);
        }
    }

    public void WriteStringPairA(VVVWWWVVWWVWVWVWWWWWWWWVVVWVVVVWWVVWWWWVVWWWVVW b)
    {
        // Each string-pair writer uses the same field order after its tag byte. Only the tag tells
        // the three kinds apart, so a reader must follow the same order.
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(unchecked((byte)(0xac)));
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(b.VWWWVVWVVVWVWVVVWWVWWWVWWVWVWVWWVWVVVVWWVVVWVWV);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(b.WWWWWVWVVVWWWVVWVVWWWWVVVWWVWWVVWWWWVVWWWVVVWVW);
    }

    public void WriteStringPairB(VVVWWWVVWWVWVWVWWWWWWWWVVVWVVVVWWVVWWWWVVWWWVVW b)
    {
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(unchecked((byte)(0x60)));
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(b.VWWWVVWVVVWVWVVVWWVWWWVWWVWVWVWWVWVVVVWWVVVWVWV);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(b.WWWWWVWVVVWWWVVWVVWWWWVVVWWVWWVVWWWWVVWWWVVVWVW);
    }

    public void Reset2()
    {
    }

    public void WriteStringPairC(VVVWWWVVWWVWVWVWWWWWWWWVVVWVVVVWWVVWWWWVVWWWVVW b)
    {
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(unchecked((byte)(0xfc)));
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(b.VWWWVVWVVVWVWVVVWWVWWWVWWVWVWVWWVWVVVVWWVVVWVWV);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(b.WWWWWVWVVVWWWVVWVVWWWWVVVWWVWWVVWWWWVVWWWVVVWVW);
    }

    public void WriteRecordA(IHashAlgorithm entry, byte[] payload)
    {
        // Every record shares this leading value and the trailing value written last. A reader can
        // use them to frame each record.
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(VVVWWVWWVVVWVVVVWVVVVWWWWWWVWWVVWVWWVVVVWWVWVVV.VWVWVVVVVVVVVWVVVWVWVWVVVWWVWWWWVVVWWVWWWWWWWWW);
        // This flag byte is the only thing that sets this record apart from WriteRecordB, which
        // writes 0 here. The rest of the layout is the same.
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(unchecked((byte)(1)));
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(entry.Id);
        // The length goes before the bytes so a reader knows how many bytes follow. For example, a
        // 3-byte payload writes 3 and then those 3 bytes. A null payload throws here, after the
        // leading bytes are already written.
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(payload.Length);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(payload);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(VVVWWVWWVVVWVVVVWVVVVWWWWWWVWWVVWVWWVVVVWWVWVVV.WWWVVWVVWWVWVWWWVWWWWWWVVWWWWVWWWVWWVVWWVWWVVVV);
    }

    public void WriteSegmentWithOffset(Stream os, long v0, long v1)
    {
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(unchecked((byte)(0xbf)));
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(v1);
        // The caller's position is saved so the finally block can return to it after the relative
        // seek and the reads.
        var p = os.Position;
        try {
            os.Seek(v0, SeekOrigin.Current);
            var buf = new byte[Math.Min((int)v1, 140)];
            var l = 0L;
            while (true) {
                var n = os.Read(buf, 0, (int)Math.Min(v1 - l, (long)buf.Length));
                if (n <= 0) break;
                l += n;
                VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(buf, 0, n);
            }
        } finally {
            os.Seek(p, SeekOrigin.Begin);
        }
    }

    public void Reset3()
    {
    }

    public void WriteRecordB(IHashAlgorithm entry, byte[] payload)
    {
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(VVVWWVWWVVVWVVVVWVVVVWWWWWWVWWVVWVWWVVVVWWVWVVV.VWVWVVVVVVVVVWVVVWVWVWVVVWWVWWWWVVVWWVWWWWWWWWW);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(unchecked((byte)(0)));
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(entry.Id);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(payload.Length);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(payload);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(VVVWWVWWVVVWVVVVWVVVVWWWWWWVWWVVWVWWVVVVWWVWVVV.WWWVVWVVWWVWVWWWVWWWWWWVVWWWWVWWWVWWVVWWVWWVVVV);
    }

    public void WriteSegmentSkippingFirst(Stream os, long v0, long v1)
    {
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(unchecked((byte)(0x4e)));
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(v1);
        var p = os.Position;
        try {
            // This variant seeks from the start of the stream, not from the current position.
            os.Seek(v0, SeekOrigin.Begin);
            var buf = new byte[Math.Min((int)v1, 40)];
            var l = 0L;
            while (true) {
                var n = os.Read(buf, 0, (int)Math.Min(v1 - l, (long)buf.Length));
                if (n <= 0) break;
                l += n;
                VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(buf, 0, n);
            }
        } finally {
            os.Seek(p, SeekOrigin.Begin);
        }
    }

    public void WriteRecordC(IHashAlgorithm entry, byte[] payload)
    {
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(VVVWWVWWVVVWVVVVWVVVVWWWWWWVWWVVWVWWVVVVWWVWVVV.VWVWVVVVVVVVVWVVVWVWVWVVVWWVWWWWVVVWWVWWWWWWWWW);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(unchecked((byte)(1)));
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(entry.Id);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(payload.Length);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(payload);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(VVVWWVWWVVVWVVVVWVVVVWWWWWWVWWVVWVWWVVVVWWVWVVV.WWWVVWVVWWVWVWWWVWWWWWWVVWWWWVWWWVWWVVWWVWWVVVV);
    }

    public void WriteSmallSegment(Stream os, long v0, long v1)
    {
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(unchecked((byte)(0xc5)));
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(v1);
        // The position is saved before the seek so the stream can be put back in the finally
        // block.
        var p = os.Position;
        try {
            os.Seek(v0, SeekOrigin.Current);
            var buf = new byte[Math.Min((int)v1, 5)];
            var l = 0L;
            while (true) {
                var n = os.Read(buf, 0, (int)Math.Min(v1 - l, (long)buf.Length));
                if (n <= 0) break;
                l += n;
                VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(buf, 0, n);
            }
        } finally {
            os.Seek(p, SeekOrigin.Begin);
        }
    }

    public void WriteMediumSegment(Stream os, long v0, long v1)
    {
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(unchecked((byte)(0x56)));
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(v1);
        // The position is saved before the relative seek so the finally block can restore it.
        var p = os.Position;
        try {
            os.Seek(v0, SeekOrigin.Current);
            var buf = new byte[Math.Min((int)v1, 161)];
            var l = 0L;
            while (true) {
                var n = os.Read(buf, 0, (int)Math.Min(v1 - l, (long)buf.Length));
                if (n <= 0) break;
                l += n;
                VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(buf, 0, n);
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
        // Flag 0 marks this record. The rest of the framing matches the other record writers.
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(VVVWWVWWVVVWVVVVWVVVVWWWWWWVWWVVWVWWVVVVWWVWVVV.VWVWVVVVVVVVVWVVVWVWVWVVVWWVWWWWVVVWWVWWWWWWWWW);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(unchecked((byte)(0)));
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(entry.Id);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(payload.Length);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(payload);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(VVVWWVWWVVVWVVVVWVVVVWWWWWWVWWVVWVWWVVVVWWVWVVV.WWWVVWVVWWVWVWWWVWWWWWWVVWWWWVWWWVWWVVWWVWWVVVV);
    }

    public void WriteRecordE(IHashAlgorithm entry, byte[] payload)
    {
        // The layout is the same as WriteRecordD. Keep the two in step if the record format
        // changes.
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(VVVWWVWWVVVWVVVVWVVVVWWWWWWVWWVVWVWWVVVVWWVWVVV.VWVWVVVVVVVVVWVVVWVWVWVVVWWVWWWWVVVWWVWWWWWWWWW);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(unchecked((byte)(0)));
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(entry.Id);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(payload.Length);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(payload);
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(VVVWWVWWVVVWVVVVWVVVVWWWWWWVWWVVWVWWVVVVWWVWVVV.WWWVVWVVWWVWVWWWVWWWWWWVVWWWWVWWWVWWVVWWVWWVVVV);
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

    public void WriteLargeSegment(Stream os, long v0, long v1)
    {
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(unchecked((byte)(0x51)));
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(v1);
        // The position is saved so the stream is returned to the caller's place after the copy.
        var p = os.Position;
        try {
            os.Seek(v0, SeekOrigin.Current);
            var buf = new byte[Math.Min((int)v1, 171)];
            var l = 0L;
            while (true) {
                var n = os.Read(buf, 0, (int)Math.Min(v1 - l, (long)buf.Length));
                if (n <= 0) break;
                l += n;
                VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV.Write(buf, 0, n);
            }
        } finally {
            os.Seek(p, SeekOrigin.Begin);
        }
    }
}
