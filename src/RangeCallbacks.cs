using System;

/// <summary>
/// The default value of this struct has all three handlers null. The constructor accepts null for
/// any of them without checking.
/// </summary>
public readonly struct RangeCallbacks
{
	public readonly Action<DownloadEntry, int> FirstHandler;
	public readonly Action<DownloadEntry, int> SecondHandler;
	public readonly Action<long> PositionHandler;

	public RangeCallbacks(Action<DownloadEntry, int> firstHandler, Action<DownloadEntry, int> secondHandler, Action<long> positionHandler)
	{
		PositionHandler = positionHandler;
		SecondHandler = secondHandler;
		FirstHandler = firstHandler;
	}
}
