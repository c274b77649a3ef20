public interface WorkerPool
{
    /// <summary>
    /// Read-only here; the interface offers no way to set or reset the count.
    /// </summary>
    int CompletedWorkerCount { get; }
}
