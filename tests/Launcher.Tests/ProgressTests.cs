/*
 * Checks four progress pieces. MessageManager hands a message to its listeners. ProgressBar's
 * per-frame update moves the fill anchor. ProgressTracker turns a value into a percentage and
 * clamps it at Max. ProgressReporter prints to the console only when a file crosses a new 10%
 * step.
 */
using System;
using System.IO;
using System.Reflection;
using CalviTor.Patch.Launcher.Scripts.Core;
using Launcher.Launcher.Scripts.UI;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void MessageManagerDeliversAndSwallowsListenerErrors()
    {
        var manager = new MessageManager();
        Message received = null;
        manager.Handler.AddListener(m => received = m);
        // This listener throws. The test passes only if Report keeps the exception from reaching
        // the caller and the first listener has still received the message.
        manager.Handler.AddListener(m => throw new InvalidOperationException());
        var message = new Message("Downloading");

        manager.Report(message);

        Assert.Same(message, received);
    }

    [Fact]
    public void ProgressBarUpdateMovesTheFill()
    {
        // anchorMax.y starts at 1, so the second assertion shows that Update changes only the x
        // anchor to match progress.
        var bar = new ProgressBar { fill = new RectTransform { anchorMax = new Vector2(0f, 1f) }, progress = 0.25f };

        // Unity calls the private Update once a frame.
        typeof(ProgressBar).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bar, null);

        Assert.Equal(0.25f, bar.fill.anchorMax.x);
        Assert.Equal(1f, bar.fill.anchorMax.y);
    }

    [Fact]
    public void TrackerGivesPercentAndClampsToMax()
    {
        var tracker = new ProgressTracker { Max = 120, Label = "Downloading" };
        tracker.Value = 30;
        // 30 of a Max of 120 is 25%.
        Assert.Equal(25, tracker.Percent);
        // Adding 90 brings the value to 120, the full Max, so the percentage reads 100.
        tracker.Add1(90);
        Assert.Equal(100, tracker.Percent);

        tracker.Value = 500;

        Assert.Equal(120, tracker.Value);
        // Each setter path is checked on its own, and every one must clamp 500 down to the Max of
        // 120.
        foreach (Action<long> set in new Action<long>[] { tracker.SetCurrent1, tracker.SetCurrent2, tracker.SetCurrent3, tracker.SetCurrent4 })
        {
            set(500);
            Assert.Equal(120, tracker.Value);
        }
    }

    [Fact]
    public void ReporterPrintsEachTenPercentOncePerOperation()
    {
        var output = new StringWriter();
        TextWriter previous = Console.Out;
        Console.SetOut(output);
        try
        {
            IProgressReporter reporter = new ProgressReporter();
            // Traced against the expected output: 0/1000 prints 0%, and 4/1000 (0.4%) stays in the
            // same step and prints nothing. 101/1000 (10.1%) prints 10%, and 149/1000 (14.9%) is
            // still in the 10% step. b.dat is a new name, so its 0% prints again.
            reporter.ReportProgress("a.dat", 0, 1000);
            reporter.ReportProgress("a.dat", 4, 1000);
            reporter.ReportProgress("a.dat", 101, 1000);
            reporter.ReportProgress("a.dat", 149, 1000);
            reporter.ReportProgress("b.dat", 0, 1000);
        }
        finally
        {
            // Console.Out is restored in finally, so later tests are not captured even if the
            // reporter throws.
            Console.SetOut(previous);
        }

        string nl = Environment.NewLine;
        Assert.Equal("a.dat: 0%" + nl + "a.dat: 10%" + nl + "b.dat: 0%" + nl, output.ToString());
    }
}
