internal sealed partial class DeltaWriter : DeltaWriterBase
{
    /// <summary>
    /// Writes one record framed by the opening and header-end signatures: a fixed byte 1, the
    /// entry's Id, then the data's length ahead of the data bytes, so a reader learns how many
    /// bytes to take before the end signature.
    /// </summary>
    public void WriteFlaggedRecord(IHashAlgorithm entry, byte[] data)
    {
        binaryWriter.Write(DeltaSignatures.Opening);
        binaryWriter.Write((byte)1);
        binaryWriter.Write(entry.Id);
        binaryWriter.Write(data.Length);
        binaryWriter.Write(data);
        binaryWriter.Write(DeltaSignatures.HeaderEnd);
    }

    /// <summary>
    /// Empty body; calling it writes nothing to the output.
    /// </summary>
    public void Reserved1()
    {
    }

    /// <summary>
    /// Writes tag byte 104 and the declared length, then copies length bytes from source starting
    /// at offset, using a buffer of at most 3 bytes. For example, length 10 reads 3, 3, 3 and 1
    /// bytes, then asks for Min(0, 3) = 0 bytes, gets 0 and stops.
    /// </summary>
    public void WriteStreamSegmentA(System.IO.Stream source, long offset, long length)
    {
        binaryWriter.Write((byte)104);
        binaryWriter.Write(length);
        // Saves the caller's position so the finally block can restore it, even when Seek or Read
        // throws partway through the copy.
        long start = source.Position;
        try
        {
            source.Seek(offset, System.IO.SeekOrigin.Begin);
            // The buffer is sized to the smaller of length and the cap, so a length of 0 gives an
            // empty buffer and the loop writes no bytes.
            byte[] buffer = new byte[System.Math.Min((int)length, 3)];
            int read;
            long copied = 0L;
            // Each read is capped at the bytes still owed. The loop also ends when Read returns 0
            // at the end of the source, in which case fewer bytes follow than the length already
            // written.
            while ((read = source.Read(buffer, 0, (int)System.Math.Min(length - copied, (long)buffer.Length))) > 0)
            {
                copied += read;
                binaryWriter.Write(buffer, 0, read);
            }
        }
        finally { source.Seek(start, System.IO.SeekOrigin.Begin); }
    }

    /// <summary>
    /// Same layout as WriteStreamSegmentA, but with tag byte 144 and a copy buffer of at most 168
    /// bytes.
    /// </summary>
    public void WriteStreamSegmentB(System.IO.Stream source, long offset, long length)
    {
        binaryWriter.Write((byte)144);
        binaryWriter.Write(length);
        long start = source.Position;
        try
        {
            source.Seek(offset, System.IO.SeekOrigin.Begin);
            byte[] buffer = new byte[System.Math.Min((int)length, 168)];
            int read;
            long copied = 0L;
            while ((read = source.Read(buffer, 0, (int)System.Math.Min(length - copied, (long)buffer.Length))) > 0)
            {
                copied += read;
                binaryWriter.Write(buffer, 0, read);
            }
        }
        finally { source.Seek(start, System.IO.SeekOrigin.Begin); }
    }

    /// <summary>
    /// Writes tag byte 11, then the range start and range length, with no payload bytes. The
    /// reference's fields are written in that order.
    /// </summary>
    public void WriteReference(CopyRange reference)
    {
        binaryWriter.Write((byte)11);
        binaryWriter.Write(reference.RangeStart);
        binaryWriter.Write(reference.RangeLength);
    }

    /// <summary>
    /// Same two fields as WriteReference, but under tag byte 156, so a reader tells the two apart
    /// by the tag alone.
    /// </summary>
    public void WriteReferenceAlt(CopyRange reference)
    {
        binaryWriter.Write((byte)156);
        binaryWriter.Write(reference.RangeStart);
        binaryWriter.Write(reference.RangeLength);
    }

    /// <summary>
    /// Same layout as the other segment writers, but with tag byte 128 and a buffer of up to
    /// 1048576 bytes, so large segments are copied in fewer reads.
    /// </summary>
    public void WriteStreamSegment(System.IO.Stream source, long offset, long length)
    {
        binaryWriter.Write((byte)128);
        binaryWriter.Write(length);
        long start = source.Position;
        try
        {
            source.Seek(offset, System.IO.SeekOrigin.Begin);
            byte[] buffer = new byte[System.Math.Min((int)length, 1048576)];
            int read;
            long copied = 0L;
            while ((read = source.Read(buffer, 0, (int)System.Math.Min(length - copied, (long)buffer.Length))) > 0)
            {
                copied += read;
                binaryWriter.Write(buffer, 0, read);
            }
        }
        finally { source.Seek(start, System.IO.SeekOrigin.Begin); }
    }

    /// <summary>
    /// Same layout as the other segment writers, but with tag byte 202 and a buffer of at most 125
    /// bytes.
    /// </summary>
    public void WriteStreamSegmentC(System.IO.Stream source, long offset, long length)
    {
        binaryWriter.Write((byte)202);
        binaryWriter.Write(length);
        long start = source.Position;
        try
        {
            source.Seek(offset, System.IO.SeekOrigin.Begin);
            byte[] buffer = new byte[System.Math.Min((int)length, 125)];
            int read;
            long copied = 0L;
            while ((read = source.Read(buffer, 0, (int)System.Math.Min(length - copied, (long)buffer.Length))) > 0)
            {
                copied += read;
                binaryWriter.Write(buffer, 0, read);
            }
        }
        finally { source.Seek(start, System.IO.SeekOrigin.Begin); }
    }

    /// <summary>
    /// Same layout as the other segment writers, but with tag byte 88 and a buffer of at most 132
    /// bytes.
    /// </summary>
    public void WriteStreamSegmentD(System.IO.Stream source, long offset, long length)
    {
        binaryWriter.Write((byte)88);
        binaryWriter.Write(length);
        long start = source.Position;
        try
        {
            source.Seek(offset, System.IO.SeekOrigin.Begin);
            byte[] buffer = new byte[System.Math.Min((int)length, 132)];
            int read;
            long copied = 0L;
            while ((read = source.Read(buffer, 0, (int)System.Math.Min(length - copied, (long)buffer.Length))) > 0)
            {
                copied += read;
                binaryWriter.Write(buffer, 0, read);
            }
        }
        finally { source.Seek(start, System.IO.SeekOrigin.Begin); }
    }

    /// <summary>
    /// Same layout as the other segment writers, but with tag byte 124 and a buffer of at most 40
    /// bytes.
    /// </summary>
    public void WriteStreamSegmentE(System.IO.Stream source, long offset, long length)
    {
        binaryWriter.Write((byte)124);
        binaryWriter.Write(length);
        long start = source.Position;
        try
        {
            source.Seek(offset, System.IO.SeekOrigin.Begin);
            byte[] buffer = new byte[System.Math.Min((int)length, 40)];
            int read;
            long copied = 0L;
            while ((read = source.Read(buffer, 0, (int)System.Math.Min(length - copied, (long)buffer.Length))) > 0)
            {
                copied += read;
                binaryWriter.Write(buffer, 0, read);
            }
        }
        finally { source.Seek(start, System.IO.SeekOrigin.Begin); }
    }

    /// <summary>
    /// Empty body; calling it writes nothing to the output.
    /// </summary>
    public void Reserved2()
    {
    }

    /// <summary>
    /// Same layout as the other segment writers, but with tag byte 178 and a buffer of at most 99
    /// bytes.
    /// </summary>
    public void WriteStreamSegmentF(System.IO.Stream source, long offset, long length)
    {
        binaryWriter.Write((byte)178);
        binaryWriter.Write(length);
        long start = source.Position;
        try
        {
            source.Seek(offset, System.IO.SeekOrigin.Begin);
            byte[] buffer = new byte[System.Math.Min((int)length, 99)];
            int read;
            long copied = 0L;
            while ((read = source.Read(buffer, 0, (int)System.Math.Min(length - copied, (long)buffer.Length))) > 0)
            {
                copied += read;
                binaryWriter.Write(buffer, 0, read);
            }
        }
        finally { source.Seek(start, System.IO.SeekOrigin.Begin); }
    }

    /// <summary>
    /// Same layout as the other segment writers, but with tag byte 27 and a buffer of at most 109
    /// bytes. The source must support seeking, since the position is moved and then restored.
    /// </summary>
    public void WriteStreamSegmentG(System.IO.Stream source, long offset, long length)
    {
        binaryWriter.Write((byte)27);
        binaryWriter.Write(length);
        long start = source.Position;
        try
        {
            source.Seek(offset, System.IO.SeekOrigin.Begin);
            byte[] buffer = new byte[System.Math.Min((int)length, 109)];
            int read;
            long copied = 0L;
            while ((read = source.Read(buffer, 0, (int)System.Math.Min(length - copied, (long)buffer.Length))) > 0)
            {
                copied += read;
                binaryWriter.Write(buffer, 0, read);
            }
        }
        finally { source.Seek(start, System.IO.SeekOrigin.Begin); }
    }

    /// <summary>
    /// Empty body; calling it writes nothing to the output.
    /// </summary>
    public void Reserved3()
    {
    }
}
