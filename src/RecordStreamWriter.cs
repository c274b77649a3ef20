/// <summary>
/// Serializes signature data through one BinaryWriter over a caller-supplied stream, as a preamble
/// from one of the header methods and fixed-layout chunk records from the Entry methods, with no
/// length prefixes or separators between them. Every header method writes Header, a one-byte flag
/// (1 in WriteMetadata and the Linked methods, 0 in the Unlinked ones), source.Id, target.Id, then
/// Marker. Every chunk method writes Length, RollingChecksum and Hash in that order. The writer is
/// the only state and nothing is validated, so the bytes on the stream follow the order of calls
/// exactly.
/// </summary>
internal sealed class RecordStreamWriter : ISignatureWriter {
    /// <summary>
    /// Created once in the constructor. BinaryWriter writes numbers little-endian, and each field's
    /// width comes from the declared type of the value passed to Write.
    /// </summary>
    private readonly System.IO.BinaryWriter writer;
    /// <summary>
    /// Output is byte-for-byte the same as any Linked method given the same arguments, since the
    /// flag byte is 1 here too.
    /// </summary>
    public void WriteMetadata(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        // The cast selects the one-byte Write overload; a bare 1 is an int and would emit four
        // bytes, shifting every later field by three.
        writer.Write((byte)1);
        // Source Id always precedes target Id; swapping these two lines would swap the roles a
        // reader assigns to the ids.
        writer.Write(source.Id);
        writer.Write(target.Id);
        // Marker ends the preamble, and any chunk record written next starts right after it.
        writer.Write(PatchSignatures.Marker);
    }
    /// <summary>
    /// Differs from WriteMetadata only in the flag byte, which is 0.
    /// </summary>
    public void WriteUnlinked02(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        // This 0 is the only byte that separates an Unlinked preamble from a Linked one for the
        // same arguments.
        writer.Write((byte)0);
        // If source is null, this access throws after Header and the flag byte were already
        // written, leaving a partial preamble on the stream.
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    /// <summary>
    /// Same output as WriteMetadata: for ids 3 and 7 the bytes are Header, 1, 3, 7, Marker.
    /// </summary>
    public void WriteLinked03(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    /// <summary>
    /// Writes Length, RollingChecksum and Hash with no framing. Every Entry method shares this layout.
    /// </summary>
    public void WriteChunk(ChunkSignature entry) {
        // Each Entry method repeats these three writes instead of calling this one, so a change to
        // the record layout must be copied into all of them to keep records identical.
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    public void WriteUnlinked05(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        writer.Write((byte)0);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    /// <summary>
    /// Identical output to WriteChunk for the same entry.
    /// </summary>
    public void WriteEntry06(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    public void WriteLinked07(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        // Flag 1 again, so this preamble cannot be told apart from WriteMetadata's in the stream.
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    public void WriteLinked08(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    public void WriteLinked09(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    public void WriteUnlinked10(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        // Flag 0, matching the other Unlinked methods.
        writer.Write((byte)0);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    public void WriteEntry11(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    public void WriteEntry12(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    public void WriteEntry13(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    public void WriteUnlinked14(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        writer.Write((byte)0);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    public void WriteLinked15(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    /// <summary>
    /// BinaryWriter here encodes strings as UTF-8 and throws if stream is null or not writable;
    /// this class never flushes or disposes the writer, so closing the stream is left to the
    /// caller.
    /// </summary>
    public RecordStreamWriter(System.IO.Stream stream) {
        this.writer = new System.IO.BinaryWriter(stream);
    }
    public void WriteEntry16(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    public void WriteEntry17(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    public void WriteUnlinked18(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        writer.Write((byte)0);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    public void WriteEntry19(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    /// <summary>
    /// A null entry throws NullReferenceException at the first field access, before any bytes of
    /// the record are written.
    /// </summary>
    public void WriteEntry20(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    public void WriteEntry21(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    public void WriteEntry22(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    /// <summary>
    /// Calling this twice with the same entry emits the same record twice, since nothing tracks
    /// duplicates.
    /// </summary>
    public void WriteEntry23(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    public void WriteUnlinked24(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        writer.Write((byte)0);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    /// <summary>
    /// Flag 1 preamble; calling a header method again after chunks appends a second preamble
    /// mid-stream, as nothing tracks what was already written.
    /// </summary>
    public void WriteLinked25(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    public void WriteLinked26(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    public void WriteEntry27(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    public void WriteLinked28(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    public void WriteLinked29(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    /// <summary>
    /// Whatever Length holds, including 0, is written as given.
    /// </summary>
    public void WriteEntry30(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    public void WriteEntry31(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    public void WriteEntry32(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    public void WriteEntry33(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    public void WriteEntry34(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    public void WriteEntry35(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    /// <summary>
    /// Flag 0 preamble, with the same five fields as every header method.
    /// </summary>
    public void WriteUnlinked36(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        writer.Write((byte)0);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    public void WriteUnlinked37(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        writer.Write((byte)0);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    public void WriteEntry38(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    /// <summary>
    /// Flag 1, same as WriteMetadata.
    /// </summary>
    public void WriteLinked39(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    /// <summary>
    /// Flag 0, same as WriteUnlinked02.
    /// </summary>
    public void WriteUnlinked40(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        writer.Write((byte)0);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    public void WriteUnlinked41(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        writer.Write((byte)0);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    public void WriteEntry42(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
    /// <summary>
    /// Writes the Linked preamble; the byte after Header is 1.
    /// </summary>
    public void WriteLinked43(IHashAlgorithm source, IRollingChecksum target, byte[] payload) {
        writer.Write(PatchSignatures.Header);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(PatchSignatures.Marker);
    }
    /// <summary>
    /// Last of the Entry methods; its record follows the WriteChunk layout like all the others,
    /// Length first.
    /// </summary>
    public void WriteEntry44(ChunkSignature entry) {
        writer.Write(entry.Length);
        writer.Write(entry.RollingChecksum);
        writer.Write(entry.Hash);
    }
}
