using System.Collections.Generic;
using System.IO;
using CalviTor.Patch.Launcher;

/// <summary>
/// Downloads files over HTTP, resuming a file that is partly on disk, with up to three tries each.
/// </summary>
public class Downloader
{
    private const int MaxTries = 3;

    /// <summary>
    /// Downloads the entries one after another. onStart gets the try number (0, then 1 and 2 on
    /// retries), onProgress the bytes written, onDone the entry once its file is complete. The
    /// third failed try of an entry throws.
    /// </summary>
    public void Download(List<DownloadEntry> entries, System.Action<DownloadEntry, int> onStart, System.Action<long> onProgress, System.Action<DownloadEntry, int> onDone)
    {
        var callbacks = new RangeCallbacks(onStart, onDone, onProgress);
        foreach (DownloadEntry entry in entries)
        {
            for (int tryCount = 0; ; tryCount++)
            {
                try
                {
                    callbacks.StartHandler(entry, tryCount);
                    DownloadFile(entry, callbacks.ProgressHandler);
                    callbacks.DoneHandler(entry, tryCount);
                    break;
                }
                catch (System.Exception) when (tryCount < MaxTries - 1)
                {
                }
            }
        }
    }

    private static void DownloadFile(DownloadEntry entry, System.Action<long> onProgress)
    {
        using (var target = new FileStream(entry.DestinationFile, FileMode.OpenOrCreate, FileAccess.ReadWrite))
        {
            ResumableDownload download = ResumableDownload.RequestResume(entry.RemoteUrl, target, null, null);
            try
            {
                target.Seek(download.ResumeOffset, SeekOrigin.Begin);
                byte[] buffer = new byte[81920];
                int read;
                while ((read = download.ResponseStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    target.Write(buffer, 0, read);
                    onProgress(read);
                }
                // A restarted download may be shorter than what was on disk before.
                target.SetLength(target.Position);
            }
            finally
            {
                download.Close();
            }
        }
    }
}
