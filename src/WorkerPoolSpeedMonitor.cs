public class WorkerPoolSpeedMonitor : SpeedMonitor {
    private readonly WorkerPool _pool;

    public override string SpeedText {
        get {
            // The worker count is read fresh on each access, so the text changes as tasks finish.
            return UnitFormatter.Format(Speed, 2) + string.Format("/s on {0} workers", (object)_pool.CompletedWorkerCount);
        }
    }

    public WorkerPoolSpeedMonitor(WorkerPool pool) {
        _pool = pool;
    }
}
