using System;

/// <summary>
/// The default value of this struct has all three handlers null. The constructor accepts null for
/// any of them without checking.
/// </summary>
public readonly struct RangeCallbacks
{
	public readonly Action<VWVVWVVVWWVWWVVWWWVWWVWVWVWWVWWVVVVVVWVWVWVVWWW, int> FirstHandler;
	public readonly Action<VWVVWVVVWWVWWVVWWWVWWVWVWVWWVWWVVVVVVWVWVWVVWWW, int> SecondHandler;
	public readonly Action<long> PositionHandler;

	public RangeCallbacks(Action<VWVVWVVVWWVWWVVWWWVWWVWVWVWWVWWVVVVVVWVWVWVVWWW, int> firstHandler, Action<VWVVWVVVWWVWWVVWWWVWWVWVWVWWVWWVVVVVVWVWVWVVWWW, int> secondHandler, Action<long> positionHandler)
	{
		PositionHandler = positionHandler;
		SecondHandler = secondHandler;
		FirstHandler = firstHandler;
	}
}
