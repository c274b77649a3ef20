/*
 * Bundles three delegates for range work: start and done handlers that take a DownloadEntry and an
 * int, and a progress handler that takes a long.
 */
using System;

public readonly struct RangeCallbacks
{
	public readonly Action<DownloadEntry, int> StartHandler;
	public readonly Action<DownloadEntry, int> DoneHandler;
	public readonly Action<long> ProgressHandler;

	public RangeCallbacks(Action<DownloadEntry, int> startHandler, Action<DownloadEntry, int> doneHandler, Action<long> progressHandler)
	{
		ProgressHandler = progressHandler;
		DoneHandler = doneHandler;
		StartHandler = startHandler;
	}
}
