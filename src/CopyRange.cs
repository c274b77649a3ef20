/// <summary>
/// A range of the old file that a delta copies: its start, then its length.
/// </summary>
internal sealed class CopyRange
{
    public long RangeStart;
    public long RangeLength;
}
