/*
 * Checks download-speed tracking on Launcher. Bytes added between samples become bytes per second,
 * a later sample averages with earlier ones and the peak is kept. A worker-pool monitor is also
 * checked for which workers it counts.
 */
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class SpeedTests
{
    [Fact]
    public void SamplesAverageAndKeepsThePeak()
    {
        var tracker = new CalviTor.Patch.Launcher.Launcher();
        var clock = Stopwatch.StartNew();
        tracker.ResetDownloadSpeed();
        tracker.AddDownloadSize(600_000);
        tracker.AddDownloadSize(400_000);
        Thread.Sleep(200);
        tracker.SampleDownloadSpeed();
        double seconds = clock.Elapsed.TotalSeconds;

        long first = tracker.DownloadSpeed;
        // 1,000,000 bytes over the measured time sets the lower bound. The upper bound divides by
        // 0.15 s, leaving slack below the 0.2 s sleep.
        Assert.InRange(first, (long)(1_000_000 / seconds), 1_000_000 / 0.15);
        Assert.Equal(first, tracker.DownloadSpeedMax);
        Assert.Equal(CalviTor.Patch.Launcher.FormatUtility.FormatSizeDecimal(first, 2) + "/s", tracker.CurrentDownloadSpeed);
        Assert.EndsWith(" MB/s", tracker.CurrentDownloadSpeed);

        Thread.Sleep(50);
        tracker.SampleDownloadSpeed();

        // No bytes arrive before the second sample, and the expected speed is half the first.
        Assert.Equal(first / 2, tracker.DownloadSpeed);
        Assert.Equal(first, tracker.DownloadSpeedMax);
        Assert.Equal(CalviTor.Patch.Launcher.FormatUtility.FormatSizeDecimal(first, 2) + "/s", tracker.MaxDownloadSpeed);

        new CalviTor.Patch.Launcher.Launcher().SampleDownloadSpeed14();
    }

    [Fact]
    public void WorkerPoolTextCountsCompletedWorkers()
    {
        var done = Task.CompletedTask;
        var failed = Task.FromException(new System.Exception());
        var monitor = new WorkerPoolSpeedMonitor(new TaskWorkerPool(new[] { done, failed, null, done }));

        // Of four slots, two hold successfully completed tasks. The text counts 2, so the faulted
        // task and the null slot are not counted.
        Assert.Equal("0.00 B/s on 2 workers", monitor.CurrentDownloadSpeed);
    }
}
