/*
 * Tests Logger writing to a file through Bridge. In debug mode each line carries a level tag and
 * the caller's file, member and line. Plain mode drops debug messages and tags, and reopening the
 * same path appends. Error writes the message, then the exception's message and its stack trace on
 * the following lines. A relative log path resolves against the current directory exactly once.
 */
using System;
using System.IO;
using LauncherPatcher;
using Xunit;

public class LoggerTests : IDisposable
{
    private readonly TempFolder _temp = new TempFolder();

    public void Dispose()
    {
        _temp.Dispose();
    }

    /// <summary>
    /// Disposing the logger before reading closes the file, so every written line is on disk when
    /// ReadAllLines runs.
    /// </summary>
    private string[] Log(bool debug, Action<ILogger> write)
    {
        string path = _temp.Combine("logs", "launcher.log");
        using (var logger = new Logger(new Bridge(), path, debug))
        {
            write(logger);
        }
        return File.ReadAllLines(path);
    }

    [Fact]
    public void DebugModeWritesLevelAndCaller()
    {
        string[] lines = Log(true, log =>
        {
            // The caller information is passed in explicitly, and only the file name "Patcher.cs"
            // is expected to appear, without "/src/".
            log.Debug("d", "/src/Patcher.cs", 42, "Run");
            log.Info("i");
            log.Warning("w");
        });

        Assert.Equal(3, lines.Length);
        Assert.Matches(@"^\[.+\] \[DBG\] \[Patcher\.cs::Run@42\] d$", lines[0]);
        // Info without caller arguments is expected to report this test file, some member and a
        // line number.
        Assert.Matches(@"^\[.+\] \[INF\] \[LoggerTests\.cs::.+@\d+\] i$", lines[1]);
        Assert.Matches(@"^\[.+\] \[WRN\] .* w$", lines[2]);
    }

    [Fact]
    public void PlainModeDropsDebugAndAppends()
    {
        Log(false, log => log.Info("first"));
        // A second logger on the same path writes after "first", so the two-line result shows
        // appending, and the debug message is absent.
        string[] lines = Log(false, log =>
        {
            log.Debug("hidden");
            log.Warning("second");
        });

        Assert.Equal(2, lines.Length);
        Assert.Matches(@"^\[[^\]]+\] first$", lines[0]);
        Assert.Matches(@"^\[[^\]]+\] second$", lines[1]);
    }

    [Fact]
    public void ErrorAddsMessageAndStackTrace()
    {
        Exception caught;
        try
        {
            throw new InvalidOperationException("boom");
        }
        catch (Exception ex)
        {
            caught = ex;
        }

        string[] lines = Log(false, log => log.Error(caught, "failed"));

        Assert.EndsWith("] failed", lines[0]);
        Assert.Equal("boom", lines[1]);
        Assert.Contains(nameof(ErrorAddsMessageAndStackTrace), lines[2]);
    }

    [Fact]
    public void RelativeLogPathIsUsedAsGiven()
    {
        string previous = Directory.GetCurrentDirectory();
        // The current directory is changed so the relative path resolves under the temporary root.
        // The finally block restores it for the other tests.
        Directory.SetCurrentDirectory(_temp.Root);
        try
        {
            using (var logger = new Logger(new Bridge(), "logs/launcher.log", false))
            {
                logger.Info("here");
            }
            Assert.True(File.Exists(_temp.Combine("logs", "launcher.log")));
            // No "logs/logs" folder may appear, which shows the relative folder was not combined
            // with itself.
            Assert.False(Directory.Exists(_temp.Combine("logs", "logs")));
        }
        finally
        {
            Directory.SetCurrentDirectory(previous);
        }
    }
}
