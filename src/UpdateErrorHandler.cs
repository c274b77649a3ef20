/*
 * Turns an exception from the update process into a title, a user-facing message and a log line.
 * TryShowUserFriendlyMessage runs a fixed series of checks in order and returns on the first
 * match, so earlier cases take priority when several causes are present. Each check goes through
 * FindExceptionOfType, which tests the exception and, for an AggregateException, its direct inner
 * exceptions. Results come back in the immutable UpdateErrorMessages struct, or as its default
 * value when nothing matches.
 */
using System;
using System.IO;
using System.Net;

/// <summary>
/// Handles displaying user-friendly error messages when the update process fails.
/// Provides specific, helpful guidance instead of a generic error.
/// </summary>
public static class UpdateErrorHandler
{
    /// <summary>
    /// Attempts to prepare a specific user-friendly message for known update failure scenarios.
    /// </summary>
    /// <param name="ex">The exception that was caught during the update process.</param>
    /// <param name="context">A short description of what was happening when the error occurred (for logging).</param>
    /// <param name="friendlyMessage">If a specific handler was found, this will contain the title, user-facing message and log text. Otherwise, the default value.</param>
    /// <returns>True if a specific handler was found and a message is ready to show; False if no specific handler matched.</returns>
    public static bool TryShowUserFriendlyMessage(Exception ex, string context, out UpdateErrorMessages friendlyMessage)
    {
        // Path-too-long and file-not-found share one check and one title. Because it runs first,
        // these causes win over any disk, lock or network error in the same aggregate.
        var unwrapped = FindExceptionOfType(ex, e =>
            e is PathTooLongException || e is FileNotFoundException);

        if (unwrapped != null)
        {
            // A PathTooLongException short-circuits, so context is read only for a
            // FileNotFoundException. That file error is still reported as a path problem when
            // context has 200 or more characters. context must not be null then, because its
            // Length is read.
            bool pathTooLong = unwrapped is PathTooLongException || IsPathTooLongError(context);
            friendlyMessage = new UpdateErrorMessages(
                "Download Failed",
                pathTooLong
                    ? "An error occurred while downloading the required application files. This can happen if the installation path is too long.\n\nPlease try again or reinstall the application to a shorter path."
                    : "An error occurred while downloading the required application files. This can happen if a file failed to download correctly.\n\nPlease try again, or reinstall the application if the problem persists.",
                pathTooLong
                    ? "Update process failed due to file path length exceeding the Windows limit."
                    : "Update process failed due to a missing or corrupted file.");
            return true;
        }

        // The cast gives access to the byte counts. This typed case runs before the message-based
        // disk-full check, so exact figures are shown whenever they exist.
        var notEnoughSpace = FindExceptionOfType(ex, e => e is NotEnoughDiskSpaceException) as NotEnoughDiskSpaceException;
        if (notEnoughSpace != null)
        {
            friendlyMessage = new UpdateErrorMessages(
                "Not Enough Disk Space",
                "There isn't enough free disk space to complete the update.\n\nRequired: " + FormatBytes(notEnoughSpace.RequiredSpace)
                + "\nAvailable: " + FormatBytes(notEnoughSpace.AvailableSpace)
                + "\n\nPlease free up some disk space and try again.",
                "Update process failed due to insufficient disk space.");
            return true;
        }

        // This is the fallback for disk-full IOExceptions that carry no size information. It
        // matches on message text only.
        if (FindExceptionOfType(ex, IsDiskFullException) != null)
        {
            friendlyMessage = new UpdateErrorMessages(
                "Not Enough Disk Space",
                "The disk ran out of space while writing files.\n\nPlease free up some disk space and try again.",
                "Update process failed because the disk is full.");
            return true;
        }

        // Locked files are recognised by message text. An IOException whose message starts with
        // the disk-full prefix is caught by the earlier check first.
        if (FindExceptionOfType(ex, IsFileLockedError) != null)
        {
            friendlyMessage = new UpdateErrorMessages(
                "Update Failed",
                "A required file is currently in use by another process (this can happen if GalsaRix Virtual, or an Anti-Virus scanner, is still running).\n\nPlease close any running instances and try again.",
                "Update process failed because a file was locked by another process.");
            return true;
        }

        if (FindExceptionOfType(ex, e => e is DirectoryNotFoundException) != null)
        {
            friendlyMessage = new UpdateErrorMessages(
                "Update Failed",
                "A required installation folder could not be found. This can happen if the folder was moved, renamed, or deleted while updating.\n\nPlease restart the launcher and try again. If the problem persists, please reinstall the application.",
                "Update process failed because an installation directory was missing.");
            return true;
        }

        if (FindExceptionOfType(ex, e => e is NoBuildsAvailableException) != null)
        {
            friendlyMessage = new UpdateErrorMessages(
                "Update Failed",
                "Unable to retrieve update information from our servers.\n\nPlease restart the launcher and try again later.",
                "Update process failed because no builds were available from the server.");
            return true;
        }

        // Network errors come last, so a file or disk cause found in the same aggregate is
        // reported instead.
        if (FindExceptionOfType(ex, e => e is WebException) != null)
        {
            friendlyMessage = new UpdateErrorMessages(
                "Download Failed",
                "An error occurred while downloading the required application files.\n\nPlease restart the launcher and try again.",
                "Update process failed due to a download error");
            return true;
        }

        // The default struct holds null strings, so callers should read it only when the method
        // returns true.
        friendlyMessage = default;
        return false;
    }

    /// <summary>
    /// Searches one level only: the exception itself, then the InnerExceptions of an
    /// AggregateException in order. InnerException chains and nested aggregates are not followed.
    /// Returns the first match, or null.
    /// </summary>
    private static Exception FindExceptionOfType(Exception ex, Func<Exception, bool> predicate)
    {
        if (predicate(ex))
        {
            return ex;
        }
        if (ex is AggregateException aggregate)
        {
            foreach (Exception inner in aggregate.InnerExceptions)
            {
                if (predicate(inner))
                {
                    return inner;
                }
            }
        }
        return null;
    }

    private static bool IsDiskFullException(Exception ex)
    {
        // Requires an IOException whose message begins with the prefix, ignoring case. The text
        // may appear elsewhere in the message without matching.
        return ex is IOException && ex.Message.StartsWith("Disk full", StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsFileLockedError(Exception ex)
    {
        // Unlike the disk-full test, this matches the phrase anywhere in the message.
        return ex is IOException && ex.Message.IndexOf("being used by another process", StringComparison.OrdinalIgnoreCase) >= 0;
    }

    private static string FormatBytes(long bytes)
    {
        // Divides by 1,048,576 and keeps at most one decimal, using the current culture's
        // separator. For example, 1,572,864 bytes gives "1.5 MB" and 2,097,152 gives "2 MB", since
        // '#' drops a zero decimal.
        return string.Format("{0:0.#} MB", bytes / (1024.0 * 1024.0));
    }

    private static bool IsPathTooLongError(string context)
    {
        // Only the length of the context text is compared. A 199-character context gives false and
        // a 200-character one gives true.
        return context.Length >= 200;
    }

    /// <summary>
    /// Holds the title, user-facing message and log description for an update error.
    /// </summary>
    public readonly struct UpdateErrorMessages
    {
        /// <summary>
        /// Read-only access to fields set once in the constructor, so a value cannot change after
        /// it is built.
        /// </summary>
        public string Title { get { return title; } }
        public string Message { get { return message; } }
        public string LogText { get { return logText; } }

        private readonly string title;
        private readonly string message;
        private readonly string logText;

        /// <summary>
        /// Stores the three strings as given, with no checks for null or empty values.
        /// </summary>
        public UpdateErrorMessages(string title, string message, string logText)
        {
            this.title = title;
            this.message = message;
            this.logText = logText;
        }
    }
}
