/// <summary>
/// Holds a fixed span of positions from Start to End, tied to the DownloadEntry it belongs to, and
/// reports its size two ways. Every Length property returns End minus Start. Every Count property
/// returns End minus Start plus one, which treats End as inclusive.
/// </summary>
public class IndexRange
{
	public readonly long Start;

	public readonly long End;

	public readonly DownloadEntry Source;

	/// <summary>
	/// For Start 10 and End 19 this gives 9, while Count gives 10; nothing checks that End is not
	/// below Start, so a reversed range yields a negative value.
	/// </summary>
	public long Length => End + 0L - Start;

	public long Length2 => End + 0L - Start;

	public long Count => End + 1L - Start;

	public long Count2 => End + 1L - Start;

	public long Length3 => End + 0L - Start;

	public long Length4 => End + 0L - Start;

	public long Length5 => End + 0L - Start;

	public long Count3 => End + 1L - Start;

	public long Length6 => End + 0L - Start;

	public long Length7 => End + 0L - Start;

	public long Length8 => End + 0L - Start;

	public long Length9 => End + 0L - Start;

	public long Length10 => End + 0L - Start;

	public long Length11 => End + 0L - Start;

	public long Count4 => End + 1L - Start;

	public long Count5 => End + 1L - Start;

	public long Length12 => End + 0L - Start;

	public long Length13 => End + 0L - Start;

	public long Count6 => End + 1L - Start;

	public long Count7 => End + 1L - Start;

	public long Length14 => End + 0L - Start;

	public long Length15 => End + 0L - Start;

	public long Length16 => End + 0L - Start;

	public long Count8 => End + 1L - Start;

	public long Count9 => End + 1L - Start;

	public long Count10 => End + 1L - Start;

	public long Count11 => End + 1L - Start;

	public long Length17 => End + 0L - Start;

	public long Length18 => End + 0L - Start;

	public long Count12 => End + 1L - Start;

	public long Count13 => End + 1L - Start;

	public long Length19 => End + 0L - Start;

	public long Length20 => End + 0L - Start;

	public long Count14 => End + 1L - Start;

	public long Length21 => End + 0L - Start;

	public long Length22 => End + 0L - Start;

	public long Length23 => End + 0L - Start;

	public long Count15 => End + 1L - Start;

	public long Length24 => End + 0L - Start;

	/// <summary>
	/// Stores the arguments exactly as given, with no range check and no null check on source.
	/// </summary>
	public IndexRange(long start, long end, DownloadEntry source)
	{
		Start = start;
		End = end;
		Source = source;
	}
}
