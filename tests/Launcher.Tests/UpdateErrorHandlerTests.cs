/*
 * Checks that UpdateErrorHandler maps known failures to a title, a user message and log text, and
 * that it returns false for one it does not recognise.
 */
using System;
using System.IO;
using System.Net;
using Xunit;

public class UpdateErrorHandlerTests
{
    private static UpdateErrorHandler.UpdateErrorMessages Show(Exception ex)
    {
        Assert.True(UpdateErrorHandler.TryShowUserFriendlyMessage(ex, "update", out var message));
        return message;
    }

    [Fact]
    public void KnownFailuresGetFriendlyMessages()
    {
        // The disk-space error arrives wrapped in an AggregateException. 3 × 1024 × 1024 bytes
        // shows as "3 MB" and 1024 × 1024 as "1 MB".
        var space = Show(new AggregateException(new NotEnoughDiskSpaceException(3 * 1024 * 1024, 1024 * 1024)));
        Assert.Equal("Not Enough Disk Space", space.Title);
        Assert.Contains("Required: 3 MB", space.Message);
        Assert.Contains("Available: 1 MB", space.Message);

        // Both cases are IOExceptions, told apart only by their message text.
        Assert.Contains("disk is full", Show(new IOException("Disk full while writing")).LogText);
        Assert.Contains("locked", Show(new IOException("The file is being used by another process")).LogText);
        Assert.Contains("directory was missing", Show(new DirectoryNotFoundException()).LogText);
        Assert.Contains("no builds", Show(new NoBuildsAvailableException()).LogText);
        Assert.Contains("download error", Show(new WebException("timeout")).LogText);
    }

    [Fact]
    public void UnknownFailureHasNoMessage()
    {
        Assert.False(UpdateErrorHandler.TryShowUserFriendlyMessage(new InvalidOperationException(), "update", out var message));
        // With no match, the out value keeps its defaults, so Title is null.
        Assert.Null(message.Title);
    }
}
