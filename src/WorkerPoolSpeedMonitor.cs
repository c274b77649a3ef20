/// <summary>
/// Builds the launcher's speed text from DownloadSpeed formatted with two decimals, then the pool's
/// completed-worker count, for example ending "/s on 3 workers".
/// </summary>
public class WorkerPoolSpeedMonitor : CalviTor.Patch.Launcher.Launcher {
    private readonly WorkerPool _pool;

    public override string CurrentDownloadSpeed {
        get {
            return CalviTor.Patch.Launcher.FormatUtility.FormatSizeDecimal(DownloadSpeed, 2) + string.Format("/s on {0} workers", _pool.CompletedWorkerCount);
        }
    }

    public WorkerPoolSpeedMonitor(WorkerPool pool) {
        _pool = pool;
    }
}
