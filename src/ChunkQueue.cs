/*
 * Splits files into inclusive byte ranges and hands them out from a thread-safe queue, so several
 * workers can each take a part of a file. The static builders size the chunks for each file and
 * enqueue them. Each enqueue also records, per file, how many chunks are still waiting. On each
 * take, the queue reports whether the chunk is the first taken for its file, using a set of
 * started files, and whether it is the last, using the pending count. Both side tables are guarded
 * by locking on the collections themselves, while the queue needs no lock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public class ChunkQueue
{
	/// <summary>
	/// Chunks waiting to be taken, in enqueue order; ConcurrentQueue lets producers and consumers
	/// run on different threads without a lock.
	/// </summary>
	private readonly ConcurrentQueue<IndexRange> _chunks;

	/// <summary>
	/// Per-file number of chunks not yet taken; only read or written while holding a lock on this
	/// dictionary.
	/// </summary>
	private readonly Dictionary<DownloadEntry, int> _pendingCounts;

	/// <summary>
	/// Files that have had at least one chunk taken; entries are never removed, so a file reports
	/// IsFirst at most once for the life of the queue.
	/// </summary>
	private readonly HashSet<DownloadEntry> _startedFiles;

	/// <summary>
	/// Snapshot only: with other threads enqueuing or taking, the answer can be stale by the time
	/// the caller acts on it.
	/// </summary>
	public bool IsEmpty
	{
		get
		{
			return _chunks.IsEmpty;
		}
	}

	/// <summary>
	/// Takes the next chunk and tags it as first and/or last for its file. Returns false with a
	/// default result when the queue is empty. A file with a single chunk yields both flags true on
	/// its one take.
	/// </summary>
	public bool TryTakeA(out DequeueResult entry)
	{
		if (_chunks.TryDequeue(out var result))
		{
			bool isFirst = false;
			bool isLast = false;
			// The two locks are taken one after the other, never nested, so no lock-order deadlock
			// can arise between them, but the first and last checks are not one atomic step.
			HashSet<DownloadEntry> startedFiles = _startedFiles;
			bool flag = false;
			try
			{
				// The ref flag form releases the lock in finally only if it was really acquired,
				// which is the same pattern a lock statement produces.
				Monitor.Enter(startedFiles, ref flag);
				if (!_startedFiles.Contains(result.Source))
				{
					_startedFiles.Add(result.Source);
					isFirst = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(startedFiles);
				}
			}
			Dictionary<DownloadEntry, int> pendingCounts = _pendingCounts;
			flag = false;
			try
			{
				Monitor.Enter(pendingCounts, ref flag);
				// The count is the value before this take. With three chunks queued, takes see 3,
				// 2 and 1, so only the third sets isLast.
				if (_pendingCounts.ContainsKey(result.Source))
				{
					int num = _pendingCounts[result.Source];
					_pendingCounts[result.Source] = num - 1;
					// A count at or below 1 before decrementing means no other chunk of this file
					// remains queued.
					if (num <= 1)
					{
						isLast = true;
					}
				}
				else
				{
					// A file with no pending entry was queued without going through a counting
					// enqueue, so each of its chunks is treated as the last.
					isLast = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(pendingCounts);
				}
			}
			entry = new DequeueResult(result, isFirst, isLast);
			return true;
		}
		entry = default(DequeueResult);
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetCountA()
	{
		return _chunks.Count;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool GetIsEmptyA()
	{
		return _chunks.IsEmpty;
	}

	/// <summary>
	/// Same take-and-tag steps as TryTakeA: dequeue, mark first via the started set, then decrement
	/// the pending count to decide last.
	/// </summary>
	public bool TryTakeB(out DequeueResult entry)
	{
		if (_chunks.TryDequeue(out var result))
		{
			bool isFirst = false;
			bool isLast = false;
			HashSet<DownloadEntry> startedFiles = _startedFiles;
			bool flag = false;
			try
			{
				Monitor.Enter(startedFiles, ref flag);
				if (!_startedFiles.Contains(result.Source))
				{
					_startedFiles.Add(result.Source);
					isFirst = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(startedFiles);
				}
			}
			Dictionary<DownloadEntry, int> pendingCounts = _pendingCounts;
			flag = false;
			try
			{
				Monitor.Enter(pendingCounts, ref flag);
				if (_pendingCounts.ContainsKey(result.Source))
				{
					int num = _pendingCounts[result.Source];
					_pendingCounts[result.Source] = num - 1;
					if (num <= 1)
					{
						isLast = true;
					}
				}
				else
				{
					isLast = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(pendingCounts);
				}
			}
			entry = new DequeueResult(result, isFirst, isLast);
			return true;
		}
		entry = default(DequeueResult);
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetCountB()
	{
		return _chunks.Count;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetCountC()
	{
		return _chunks.Count;
	}

	/// <summary>
	/// Same take-and-tag steps as TryTakeA, with the same empty-queue result of false and a default
	/// entry.
	/// </summary>
	public bool TryTakeC(out DequeueResult entry)
	{
		if (_chunks.TryDequeue(out var result))
		{
			bool isFirst = false;
			bool isLast = false;
			HashSet<DownloadEntry> startedFiles = _startedFiles;
			bool flag = false;
			try
			{
				Monitor.Enter(startedFiles, ref flag);
				if (!_startedFiles.Contains(result.Source))
				{
					_startedFiles.Add(result.Source);
					isFirst = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(startedFiles);
				}
			}
			Dictionary<DownloadEntry, int> pendingCounts = _pendingCounts;
			flag = false;
			try
			{
				Monitor.Enter(pendingCounts, ref flag);
				if (_pendingCounts.ContainsKey(result.Source))
				{
					int num = _pendingCounts[result.Source];
					_pendingCounts[result.Source] = num - 1;
					if (num <= 1)
					{
						isLast = true;
					}
				}
				else
				{
					isLast = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(pendingCounts);
				}
			}
			entry = new DequeueResult(result, isFirst, isLast);
			return true;
		}
		entry = default(DequeueResult);
		return false;
	}

	/// <summary>
	/// Copies the waiting chunks in queue order without removing them; later enqueues or takes do
	/// not change the returned array.
	/// </summary>
	public IndexRange[] ToArrayA()
	{
		return _chunks.ToArray();
	}

	/// <summary>
	/// Cuts each file into ranges of one chunk size. That size is the file size divided by
	/// SplitCount, raised to MinChunkSize, then lowered to MaxChunkSize. Example: size 1000,
	/// SplitCount 4, Min 300, Max 500 gives 250, then 300, then 300. The ranges are then [0,299],
	/// [300,599], [600,899] and [900,999]. A file of size 0 adds no chunks. A SplitCount of zero
	/// throws DivideByZeroException from the long division.
	/// </summary>
	public static ChunkQueue BuildA(List<DownloadEntry> files, ChunkSettings settings)
	{
		ChunkQueue queue = new ChunkQueue();
		foreach (DownloadEntry item in files)
		{
			long size = item.Definition.Size;
			long num = size / settings.SplitCount;
			num = Math.Max(num, settings.MinChunkSize);
			num = Math.Min(num, settings.MaxChunkSize);
			long num2 = 0L;
			while (num2 < size)
			{
				long num3 = num2;
				// End is inclusive, hence the minus one; the next line trims the final range to
				// the last byte so it never runs past the file.
				long num4 = num2 + num - 1;
				num4 = Math.Min(size - 1, num4);
				IndexRange item2 = new IndexRange(num3, num4, item);
				// Counting enqueue, so every chunk of the file is in the pending count and the
				// last take of the file reports IsLast.
				queue.EnqueueA(item2);
				num2 += num;
			}
		}
		return queue;
	}

	public IndexRange[] ToArrayB()
	{
		return _chunks.ToArray();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetCountD()
	{
		return _chunks.Count;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetCountE()
	{
		return _chunks.Count;
	}

	/// <summary>
	/// Updates the file's pending entry under the lock and only then puts the chunk in the queue.
	/// </summary>
	public void EnqueueB(IndexRange chunk)
	{
		lock (_pendingCounts)
		{
			if (_pendingCounts.TryGetValue(chunk.Source, out var value))
			{
				_pendingCounts[chunk.Source] = value + 0;
			}
			else
			{
				_pendingCounts.Add(chunk.Source, 0);
			}
		}
		_chunks.Enqueue(chunk);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetCountF()
	{
		return _chunks.Count;
	}

	/// <summary>
	/// Same chunking as BuildA; each range goes through Enqueue, which adds one to the file's
	/// pending count.
	/// </summary>
	public static ChunkQueue BuildB(List<DownloadEntry> files, ChunkSettings settings)
	{
		ChunkQueue queue = new ChunkQueue();
		foreach (DownloadEntry item in files)
		{
			long size = item.Definition.Size;
			long num = size / settings.SplitCount;
			num = Math.Max(num, settings.MinChunkSize);
			num = Math.Min(num, settings.MaxChunkSize);
			long num2 = 0L;
			while (num2 < size)
			{
				long num3 = num2;
				long num4 = num2 + num - 1;
				num4 = Math.Min(size - 1, num4);
				IndexRange item2 = new IndexRange(num3, num4, item);
				queue.Enqueue(item2);
				num2 += num;
			}
		}
		return queue;
	}

	public IndexRange[] ToArrayC()
	{
		return _chunks.ToArray();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool GetIsEmptyB()
	{
		return _chunks.IsEmpty;
	}

	public IndexRange[] ToArrayD()
	{
		return _chunks.ToArray();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetCountG()
	{
		return _chunks.Count;
	}

	public IndexRange[] ToArrayE()
	{
		return _chunks.ToArray();
	}

	/// <summary>
	/// All three collections start empty; the builders rely on this to start every file's count
	/// from nothing.
	/// </summary>
	public ChunkQueue()
	{
		_chunks = new ConcurrentQueue<IndexRange>();
		_pendingCounts = new Dictionary<DownloadEntry, int>();
		_startedFiles = new HashSet<DownloadEntry>();
	}

	/// <summary>
	/// Raises the file's pending count by one before queuing. Queuing first would let another
	/// thread take the chunk while the count was still missing, and that take would wrongly report
	/// IsLast.
	/// </summary>
	public void EnqueueC(IndexRange chunk)
	{
		lock (_pendingCounts)
		{
			if (_pendingCounts.TryGetValue(chunk.Source, out var value))
			{
				_pendingCounts[chunk.Source] = value + 1;
			}
			else
			{
				_pendingCounts.Add(chunk.Source, 1);
			}
		}
		_chunks.Enqueue(chunk);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool GetIsEmptyC()
	{
		return _chunks.IsEmpty;
	}

	/// <summary>
	/// Counting enqueue written with explicit Monitor calls: increments or creates the count under
	/// the lock, then queues the chunk.
	/// </summary>
	public void EnqueueD(IndexRange chunk)
	{
		Dictionary<DownloadEntry, int> pendingCounts = _pendingCounts;
		bool flag = false;
		try
		{
			Monitor.Enter(pendingCounts, ref flag);
			if (_pendingCounts.TryGetValue(chunk.Source, out var value))
			{
				_pendingCounts[chunk.Source] = value + 1;
			}
			else
			{
				_pendingCounts.Add(chunk.Source, 1);
			}
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(pendingCounts);
			}
		}
		_chunks.Enqueue(chunk);
	}

	/// <summary>
	/// Same chunking as BuildA; ranges go through EnqueueD, so each adds one to the file's pending
	/// count.
	/// </summary>
	public static ChunkQueue BuildC(List<DownloadEntry> files, ChunkSettings settings)
	{
		ChunkQueue queue = new ChunkQueue();
		foreach (DownloadEntry item in files)
		{
			long size = item.Definition.Size;
			long num = size / settings.SplitCount;
			num = Math.Max(num, settings.MinChunkSize);
			num = Math.Min(num, settings.MaxChunkSize);
			long num2 = 0L;
			while (num2 < size)
			{
				long num3 = num2;
				long num4 = num2 + num - 1;
				num4 = Math.Min(size - 1, num4);
				IndexRange item2 = new IndexRange(num3, num4, item);
				queue.EnqueueD(item2);
				num2 += num;
			}
		}
		return queue;
	}

	/// <summary>
	/// Counting enqueue: the count for the chunk's file goes up by one, starting at 1 for a new
	/// file, before the chunk is visible to takers.
	/// </summary>
	public void EnqueueE(IndexRange chunk)
	{
		Dictionary<DownloadEntry, int> pendingCounts = _pendingCounts;
		bool flag = false;
		try
		{
			Monitor.Enter(pendingCounts, ref flag);
			if (_pendingCounts.TryGetValue(chunk.Source, out var value))
			{
				_pendingCounts[chunk.Source] = value + 1;
			}
			else
			{
				_pendingCounts.Add(chunk.Source, 1);
			}
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(pendingCounts);
			}
		}
		_chunks.Enqueue(chunk);
	}

	public IndexRange[] ToArrayF()
	{
		return _chunks.ToArray();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetCountH()
	{
		return _chunks.Count;
	}

	public IndexRange[] ToArrayG()
	{
		return _chunks.ToArray();
	}

	public IndexRange[] ToArrayH()
	{
		return _chunks.ToArray();
	}

	/// <summary>
	/// Counting enqueue via a lock statement; the count is stored before the chunk enters the
	/// queue, for the same reason as in EnqueueC.
	/// </summary>
	public void EnqueueF(IndexRange chunk)
	{
		lock (_pendingCounts)
		{
			if (_pendingCounts.TryGetValue(chunk.Source, out var value))
			{
				_pendingCounts[chunk.Source] = value + 1;
			}
			else
			{
				_pendingCounts.Add(chunk.Source, 1);
			}
		}
		_chunks.Enqueue(chunk);
	}

	/// <summary>
	/// Same take-and-tag steps as TryTakeA; a re-enqueued chunk of an already started file comes
	/// back with IsFirst false.
	/// </summary>
	public bool TryTakeD(out DequeueResult entry)
	{
		if (_chunks.TryDequeue(out var result))
		{
			bool isFirst = false;
			bool isLast = false;
			HashSet<DownloadEntry> startedFiles = _startedFiles;
			bool flag = false;
			try
			{
				Monitor.Enter(startedFiles, ref flag);
				if (!_startedFiles.Contains(result.Source))
				{
					_startedFiles.Add(result.Source);
					isFirst = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(startedFiles);
				}
			}
			Dictionary<DownloadEntry, int> pendingCounts = _pendingCounts;
			flag = false;
			try
			{
				Monitor.Enter(pendingCounts, ref flag);
				if (_pendingCounts.ContainsKey(result.Source))
				{
					int num = _pendingCounts[result.Source];
					_pendingCounts[result.Source] = num - 1;
					if (num <= 1)
					{
						isLast = true;
					}
				}
				else
				{
					isLast = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(pendingCounts);
				}
			}
			entry = new DequeueResult(result, isFirst, isLast);
			return true;
		}
		entry = default(DequeueResult);
		return false;
	}

	/// <summary>
	/// Sets the file's pending entry under the lock, then queues the chunk.
	/// </summary>
	public void EnqueueG(IndexRange chunk)
	{
		Dictionary<DownloadEntry, int> pendingCounts = _pendingCounts;
		bool flag = false;
		try
		{
			Monitor.Enter(pendingCounts, ref flag);
			if (_pendingCounts.TryGetValue(chunk.Source, out var value))
			{
				_pendingCounts[chunk.Source] = value + 0;
			}
			else
			{
				_pendingCounts.Add(chunk.Source, 0);
			}
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(pendingCounts);
			}
		}
		_chunks.Enqueue(chunk);
	}

	/// <summary>
	/// Same take-and-tag steps as TryTakeA; the count can go below zero if more chunks are taken
	/// than were counted, and each such take still reports IsLast.
	/// </summary>
	public bool TryTakeE(out DequeueResult entry)
	{
		if (_chunks.TryDequeue(out var result))
		{
			bool isFirst = false;
			bool isLast = false;
			HashSet<DownloadEntry> startedFiles = _startedFiles;
			bool flag = false;
			try
			{
				Monitor.Enter(startedFiles, ref flag);
				if (!_startedFiles.Contains(result.Source))
				{
					_startedFiles.Add(result.Source);
					isFirst = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(startedFiles);
				}
			}
			Dictionary<DownloadEntry, int> pendingCounts = _pendingCounts;
			flag = false;
			try
			{
				Monitor.Enter(pendingCounts, ref flag);
				if (_pendingCounts.ContainsKey(result.Source))
				{
					int num = _pendingCounts[result.Source];
					_pendingCounts[result.Source] = num - 1;
					if (num <= 1)
					{
						isLast = true;
					}
				}
				else
				{
					isLast = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(pendingCounts);
				}
			}
			entry = new DequeueResult(result, isFirst, isLast);
			return true;
		}
		entry = default(DequeueResult);
		return false;
	}

	/// <summary>
	/// Same take-and-tag steps as TryTakeA.
	/// </summary>
	public bool TryTakeF(out DequeueResult entry)
	{
		if (_chunks.TryDequeue(out var result))
		{
			bool isFirst = false;
			bool isLast = false;
			HashSet<DownloadEntry> startedFiles = _startedFiles;
			bool flag = false;
			try
			{
				Monitor.Enter(startedFiles, ref flag);
				if (!_startedFiles.Contains(result.Source))
				{
					_startedFiles.Add(result.Source);
					isFirst = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(startedFiles);
				}
			}
			Dictionary<DownloadEntry, int> pendingCounts = _pendingCounts;
			flag = false;
			try
			{
				Monitor.Enter(pendingCounts, ref flag);
				if (_pendingCounts.ContainsKey(result.Source))
				{
					int num = _pendingCounts[result.Source];
					_pendingCounts[result.Source] = num - 1;
					if (num <= 1)
					{
						isLast = true;
					}
				}
				else
				{
					isLast = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(pendingCounts);
				}
			}
			entry = new DequeueResult(result, isFirst, isLast);
			return true;
		}
		entry = default(DequeueResult);
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool GetIsEmptyD()
	{
		return _chunks.IsEmpty;
	}

	/// <summary>
	/// Same chunking as BuildA; ranges go through EnqueueF, a counting enqueue.
	/// </summary>
	public static ChunkQueue BuildD(List<DownloadEntry> files, ChunkSettings settings)
	{
		ChunkQueue queue = new ChunkQueue();
		foreach (DownloadEntry item in files)
		{
			long size = item.Definition.Size;
			long num = size / settings.SplitCount;
			num = Math.Max(num, settings.MinChunkSize);
			num = Math.Min(num, settings.MaxChunkSize);
			long num2 = 0L;
			while (num2 < size)
			{
				long num3 = num2;
				long num4 = num2 + num - 1;
				num4 = Math.Min(size - 1, num4);
				IndexRange item2 = new IndexRange(num3, num4, item);
				queue.EnqueueF(item2);
				num2 += num;
			}
		}
		return queue;
	}

	public IndexRange[] ToArrayI()
	{
		return _chunks.ToArray();
	}

	/// <summary>
	/// Same take-and-tag steps as TryTakeA.
	/// </summary>
	public bool TryTakeG(out DequeueResult entry)
	{
		if (_chunks.TryDequeue(out var result))
		{
			bool isFirst = false;
			bool isLast = false;
			HashSet<DownloadEntry> startedFiles = _startedFiles;
			bool flag = false;
			try
			{
				Monitor.Enter(startedFiles, ref flag);
				if (!_startedFiles.Contains(result.Source))
				{
					_startedFiles.Add(result.Source);
					isFirst = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(startedFiles);
				}
			}
			Dictionary<DownloadEntry, int> pendingCounts = _pendingCounts;
			flag = false;
			try
			{
				Monitor.Enter(pendingCounts, ref flag);
				if (_pendingCounts.ContainsKey(result.Source))
				{
					int num = _pendingCounts[result.Source];
					_pendingCounts[result.Source] = num - 1;
					if (num <= 1)
					{
						isLast = true;
					}
				}
				else
				{
					isLast = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(pendingCounts);
				}
			}
			entry = new DequeueResult(result, isFirst, isLast);
			return true;
		}
		entry = default(DequeueResult);
		return false;
	}

	/// <summary>
	/// Same take-and-tag steps as TryTakeA.
	/// </summary>
	public bool TryTakeH(out DequeueResult entry)
	{
		if (_chunks.TryDequeue(out var result))
		{
			bool isFirst = false;
			bool isLast = false;
			HashSet<DownloadEntry> startedFiles = _startedFiles;
			bool flag = false;
			try
			{
				Monitor.Enter(startedFiles, ref flag);
				if (!_startedFiles.Contains(result.Source))
				{
					_startedFiles.Add(result.Source);
					isFirst = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(startedFiles);
				}
			}
			Dictionary<DownloadEntry, int> pendingCounts = _pendingCounts;
			flag = false;
			try
			{
				Monitor.Enter(pendingCounts, ref flag);
				if (_pendingCounts.ContainsKey(result.Source))
				{
					int num = _pendingCounts[result.Source];
					_pendingCounts[result.Source] = num - 1;
					if (num <= 1)
					{
						isLast = true;
					}
				}
				else
				{
					isLast = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(pendingCounts);
				}
			}
			entry = new DequeueResult(result, isFirst, isLast);
			return true;
		}
		entry = default(DequeueResult);
		return false;
	}

	/// <summary>
	/// Same chunking as BuildA; ranges go through EnqueueF, so every chunk is counted for its file.
	/// </summary>
	public static ChunkQueue BuildE(List<DownloadEntry> files, ChunkSettings settings)
	{
		ChunkQueue queue = new ChunkQueue();
		foreach (DownloadEntry item in files)
		{
			long size = item.Definition.Size;
			long num = size / settings.SplitCount;
			num = Math.Max(num, settings.MinChunkSize);
			num = Math.Min(num, settings.MaxChunkSize);
			long num2 = 0L;
			while (num2 < size)
			{
				long num3 = num2;
				long num4 = num2 + num - 1;
				num4 = Math.Min(size - 1, num4);
				IndexRange item2 = new IndexRange(num3, num4, item);
				queue.EnqueueF(item2);
				num2 += num;
			}
		}
		return queue;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetCountI()
	{
		return _chunks.Count;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool GetIsEmptyE()
	{
		return _chunks.IsEmpty;
	}

	public IndexRange[] ToArrayJ()
	{
		return _chunks.ToArray();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetCountJ()
	{
		return _chunks.Count;
	}

	/// <summary>
	/// Same chunking as BuildA, using EnqueueF for each range.
	/// </summary>
	public static ChunkQueue BuildF(List<DownloadEntry> files, ChunkSettings settings)
	{
		ChunkQueue queue = new ChunkQueue();
		foreach (DownloadEntry item in files)
		{
			long size = item.Definition.Size;
			long num = size / settings.SplitCount;
			num = Math.Max(num, settings.MinChunkSize);
			num = Math.Min(num, settings.MaxChunkSize);
			long num2 = 0L;
			while (num2 < size)
			{
				long num3 = num2;
				long num4 = num2 + num - 1;
				num4 = Math.Min(size - 1, num4);
				IndexRange item2 = new IndexRange(num3, num4, item);
				queue.EnqueueF(item2);
				num2 += num;
			}
		}
		return queue;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetCountK()
	{
		return _chunks.Count;
	}

	/// <summary>
	/// Counting enqueue used by BuildA: adds one to the file's pending count, or starts it at 1,
	/// before the chunk is queued.
	/// </summary>
	public void EnqueueA(IndexRange chunk)
	{
		lock (_pendingCounts)
		{
			if (_pendingCounts.TryGetValue(chunk.Source, out var value))
			{
				_pendingCounts[chunk.Source] = value + 1;
			}
			else
			{
				_pendingCounts.Add(chunk.Source, 1);
			}
		}
		_chunks.Enqueue(chunk);
	}

	/// <summary>
	/// Sets the file's pending entry under the lock, then queues the chunk.
	/// </summary>
	public void EnqueueH(IndexRange chunk)
	{
		lock (_pendingCounts)
		{
			if (_pendingCounts.TryGetValue(chunk.Source, out var value))
			{
				_pendingCounts[chunk.Source] = value + 0;
			}
			else
			{
				_pendingCounts.Add(chunk.Source, 1);
			}
		}
		_chunks.Enqueue(chunk);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetCountL()
	{
		return _chunks.Count;
	}

	/// <summary>
	/// Number of chunks still waiting across all files; like IsEmpty, only a snapshot under
	/// concurrent use.
	/// </summary>
	public int Count
	{
		get
		{
			return _chunks.Count;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetCountM()
	{
		return _chunks.Count;
	}

	/// <summary>
	/// Same chunking as BuildA; ranges go through EnqueueC, a counting enqueue.
	/// </summary>
	public static ChunkQueue BuildG(List<DownloadEntry> files, ChunkSettings settings)
	{
		ChunkQueue queue = new ChunkQueue();
		foreach (DownloadEntry item in files)
		{
			long size = item.Definition.Size;
			long num = size / settings.SplitCount;
			num = Math.Max(num, settings.MinChunkSize);
			num = Math.Min(num, settings.MaxChunkSize);
			long num2 = 0L;
			while (num2 < size)
			{
				long num3 = num2;
				long num4 = num2 + num - 1;
				num4 = Math.Min(size - 1, num4);
				IndexRange item2 = new IndexRange(num3, num4, item);
				queue.EnqueueC(item2);
				num2 += num;
			}
		}
		return queue;
	}

	/// <summary>
	/// Same chunking as BuildA, using EnqueueC for each range.
	/// </summary>
	public static ChunkQueue BuildH(List<DownloadEntry> files, ChunkSettings settings)
	{
		ChunkQueue queue = new ChunkQueue();
		foreach (DownloadEntry item in files)
		{
			long size = item.Definition.Size;
			long num = size / settings.SplitCount;
			num = Math.Max(num, settings.MinChunkSize);
			num = Math.Min(num, settings.MaxChunkSize);
			long num2 = 0L;
			while (num2 < size)
			{
				long num3 = num2;
				long num4 = num2 + num - 1;
				num4 = Math.Min(size - 1, num4);
				IndexRange item2 = new IndexRange(num3, num4, item);
				queue.EnqueueC(item2);
				num2 += num;
			}
		}
		return queue;
	}

	/// <summary>
	/// Sets the file's pending entry under the lock, then queues the chunk.
	/// </summary>
	public void EnqueueI(IndexRange chunk)
	{
		Dictionary<DownloadEntry, int> pendingCounts = _pendingCounts;
		bool flag = false;
		try
		{
			Monitor.Enter(pendingCounts, ref flag);
			if (_pendingCounts.TryGetValue(chunk.Source, out var value))
			{
				_pendingCounts[chunk.Source] = value + 0;
			}
			else
			{
				_pendingCounts.Add(chunk.Source, 0);
			}
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(pendingCounts);
			}
		}
		_chunks.Enqueue(chunk);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool GetIsEmptyF()
	{
		return _chunks.IsEmpty;
	}

	/// <summary>
	/// Counting enqueue used by BuildB and open to callers adding chunks later. Each call adds one
	/// to the file's pending count, so a chunk queued again after its file already finished makes
	/// that file report IsLast again on its next take.
	/// </summary>
	public void Enqueue(IndexRange chunk)
	{
		Dictionary<DownloadEntry, int> pendingCounts = _pendingCounts;
		bool flag = false;
		try
		{
			Monitor.Enter(pendingCounts, ref flag);
			if (_pendingCounts.TryGetValue(chunk.Source, out var value))
			{
				_pendingCounts[chunk.Source] = value + 1;
			}
			else
			{
				_pendingCounts.Add(chunk.Source, 1);
			}
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(pendingCounts);
			}
		}
		_chunks.Enqueue(chunk);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool GetIsEmptyG()
	{
		return _chunks.IsEmpty;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetCountN()
	{
		return _chunks.Count;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetCountO()
	{
		return _chunks.Count;
	}

	/// <summary>
	/// Updates the file's pending entry under the lock, then queues the chunk.
	/// </summary>
	public void EnqueueJ(IndexRange chunk)
	{
		Dictionary<DownloadEntry, int> pendingCounts = _pendingCounts;
		bool flag = false;
		try
		{
			Monitor.Enter(pendingCounts, ref flag);
			if (_pendingCounts.TryGetValue(chunk.Source, out var value))
			{
				_pendingCounts[chunk.Source] = value + 1;
			}
			else
			{
				_pendingCounts.Add(chunk.Source, 0);
			}
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(pendingCounts);
			}
		}
		_chunks.Enqueue(chunk);
	}

	/// <summary>
	/// Result of one take: the chunk plus whether it was the first taken for its file and whether
	/// none of that file's counted chunks remain. The default value, returned on an empty queue,
	/// has both flags false.
	/// </summary>
	public readonly struct DequeueResult
	{
		public readonly IndexRange Chunk;

		public readonly bool IsFirst;

		public readonly bool IsLast;

		public DequeueResult(IndexRange chunk, bool isFirst, bool isLast)
		{
			Chunk = chunk;
			IsLast = isLast;
			IsFirst = isFirst;
		}
	}
}
