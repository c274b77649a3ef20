/// <summary>
/// Writes each visited record to the stream in a fixed field order that a reader must follow
/// exactly. BinaryWriter picks its overload from each value's static type, so changing the type of
/// an Id, a tag or an entry field changes the byte layout. Multi-byte values go out little-endian.
/// </summary>
internal sealed class RecordStreamWriter : IRecordVisitor {
    private readonly System.IO.BinaryWriter writer;
    /// <summary>
    /// Layout is the begin tag, flag 1, source Id, target Id, then the end tag. Every Linked method
    /// writes these exact bytes.
    /// </summary>
    public void VisitLinked01(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        // A flag of 1 marks the link as set. Unlinked records write 0 at this same position, so
        // one reader can handle both kinds.
        writer.Write((byte)1);
        // If reading an Id throws, the begin tag and flag byte are already written, and the stream
        // is left holding a partial record with no end tag.
        writer.Write(source.Id);
        writer.Write(target.Id);
        // The end tag closes the record. Without it, a reader that scans for tags cannot tell
        // where this record stops.
        writer.Write(RecordTags.End);
    }
    /// <summary>
    /// Same layout as the linked records, except the flag byte is 0. Every Unlinked method writes
    /// these exact bytes.
    /// </summary>
    public void VisitUnlinked02(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        // The flag is cast to byte so it takes exactly one byte instead of the four an int literal
        // would take.
        writer.Write((byte)0);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    public void VisitLinked03(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    /// <summary>
    /// Writes First, Second and Third with no framing. Every Entry method shares this layout.
    /// </summary>
    public void VisitEntry04(RecordEntry entry) {
        // Entry records carry no begin or end tag, so a reader must know from context that the
        // next three values belong to an entry. Swapping these three writes silently changes what
        // each value means on read.
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitUnlinked05(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)0);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    public void VisitEntry06(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitLinked07(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    public void VisitLinked08(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    public void VisitLinked09(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    public void VisitUnlinked10(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)0);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    public void VisitEntry11(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitEntry12(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitEntry13(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitUnlinked14(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)0);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    public void VisitLinked15(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    /// <summary>
    /// The writer is never flushed or disposed here, so the caller keeps ownership of the stream
    /// and decides when it is flushed and closed.
    /// </summary>
    public RecordStreamWriter(System.IO.Stream stream) {
        this.writer = new System.IO.BinaryWriter(stream);
    }
    public void VisitEntry16(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitEntry17(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitUnlinked18(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)0);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    public void VisitEntry19(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitEntry20(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitEntry21(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitEntry22(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitEntry23(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitUnlinked24(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)0);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    public void VisitLinked25(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    public void VisitLinked26(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    public void VisitEntry27(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitLinked28(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    public void VisitLinked29(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    public void VisitEntry30(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitEntry31(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitEntry32(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitEntry33(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitEntry34(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitEntry35(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitUnlinked36(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)0);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    public void VisitUnlinked37(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)0);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    public void VisitEntry38(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitLinked39(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    public void VisitUnlinked40(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)0);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    public void VisitUnlinked41(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)0);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    public void VisitEntry42(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
    public void VisitLinked43(SourceRef source, TargetRef target, byte[] payload) {
        writer.Write(RecordTags.Begin);
        writer.Write((byte)1);
        writer.Write(source.Id);
        writer.Write(target.Id);
        writer.Write(RecordTags.End);
    }
    public void VisitEntry44(RecordEntry entry) {
        writer.Write(entry.First);
        writer.Write(entry.Second);
        writer.Write(entry.Third);
    }
}
