/*
 * Checks the local game files against the build definition and restores those that differ.
 * IsRepairNeeded does a quick scan that looks only at whether each file exists and whether its
 * size matches. Update sorts each entry by size, last write time and attributes. It fixes metadata
 * in place when only that differs, hashing the file first if the timestamp is off, and collects
 * the rest for one batched download. All state comes from the shared UpdatingContext, including
 * its ExistingFiles map keyed by root-relative path. Downloaded files get their attributes and
 * timestamps applied, and unused files may then be deleted.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Launcher.Core
{
    /// <summary>
    /// Manage the repairer.
    /// </summary>
    public class Repairer : IUpdater
    {
        /// <summary>
        /// Supplies settings, the file system, the logger, the pre-scanned ExistingFiles map and
        /// progress callbacks; every method works through it.
        /// </summary>
        private readonly UpdatingContext _context;

        public Repairer(UpdatingContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Analyze all game files for consistency.
        /// </summary>
        public bool IsRepairNeeded()
        {
            // If the context already reports that a repair is needed, the per-file scan is
            // skipped.
            if (_context.IsRepairNeeded())
            {
                return true;
            }

            // Only existence and size are compared here, so a file whose timestamp or attributes
            // alone differ does not make this return true.
            foreach (var entry in _context.BuildDefinition.Entries)
            {
                if (GetFileSizeIntegrity(entry) != FileIntegrity.Valid)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sums every entry, not only those that need work. Entries of 10 and 20 bytes give 30 even
        /// if both are intact. Update reports progress for kept files and for downloaded bytes,
        /// which lets the two phases add toward this total.
        /// </summary>
        public long ComputeUpdateSize()
        {
            long totalSize = 0;

            foreach (var entry in _context.BuildDefinition.Entries)
            {
                totalSize += entry.Size;
            }

            return totalSize;
        }

        public void Update()
        {
            _context.Logger.Debug("Repairing process started.");
            var repairedFilesCount = 0;
            var downloadList = new List<DownloadEntry>();
            var totalSizeToDownload = 0L;
            var checkedFilesCount = 0;
            // Used with checkedFilesCount to build the "File n/total" text during the checking
            // phase.
            var totalFilesCount = _context.BuildDefinition.Entries.Length;

            foreach (var entry in _context.BuildDefinition.Entries)
            {
                checkedFilesCount++;
                var isValid = false;

                // A rooted path or a ".." segment could make Combine point outside the game
                // folder, so the whole repair stops before any file is touched.
                if (!IsRelativePathInsideGameFolder(entry.RelativePath))
                {
                    throw new InvalidDataException("Build definition entry has an invalid path: " + entry.RelativePath);
                }

                // The result is a flag combination. The branches below test exact values first, so
                // each entry gets exactly one kind of handling.
                var integrity = GetFileIntegrity(entry);
                var targetFile = _context.FileSystem.Combine(_context.Settings.GetGamePath(), entry.RelativePath);
                var fileProgressString = string.Format("File {0}/{1}", checkedFilesCount, totalFilesCount);

                if (integrity == FileIntegrity.Valid)
                {
                    // An intact file reports its full size right away, since it will not be
                    // downloaded.
                    isValid = true;
                    _context.ReportProgress(string.Format(_context.LocalizedMessages.UnchangedFileFormat, fileProgressString), entry.Size);
                }
                else if (integrity == FileIntegrity.InvalidAttributes)
                {
                    // Size and timestamp match, so resetting the attributes is enough and no hash
                    // is computed.
                    FixFileDefinition(entry);
                    isValid = true;
                    _context.ReportProgress(string.Format(_context.LocalizedMessages.FixedFileAttributesFormat, fileProgressString), entry.Size);
                }
                else if (integrity == FileIntegrity.InvalidLastWriting ||
                         integrity == (FileIntegrity.InvalidLastWriting | FileIntegrity.InvalidAttributes))
                {
                    // Size matches but the timestamp differs, possibly along with attributes. The
                    // hash decides: on a mismatch IsFileHashValid deletes the file and isValid
                    // stays false, so the entry is queued for download.
                    if (IsFileHashValid(entry))
                    {
                        isValid = true;
                        _context.ReportProgress(string.Format(_context.LocalizedMessages.FixedMetadataFormat, fileProgressString), entry.Size);
                    }
                }
                else if (integrity.HasFlag(FileIntegrity.InvalidSize))
                {
                    // Any size mismatch, alone or combined with other flags, removes the local
                    // copy before it is queued. A NotExisting entry skips every branch and is
                    // queued directly.
                    _context.FileSystem.DeleteFile(targetFile);
                }

                if (!isValid)
                {
                    // The parent folder must exist before the downloader writes the destination
                    // file.
                    _context.FileSystem.CreateDirectory(_context.FileSystem.GetDirectory(targetFile));

                    // Both the full and the partial URL are built from the current version's base,
                    // GameFolderName and the entry's relative path.
                    var remoteUrl = _context.FileSystem.Join(new[]
                    {
                        _context.Settings.GetRemoteBuildUrl(_context.CurrentVersion),
                        _context.Settings.GameFolderName,
                        entry.RelativePath
                    });
                    var partialRemoteUrl = _context.FileSystem.Join(new[]
                    {
                        _context.Settings.GetPartialRemoteBuildUrl(_context.CurrentVersion),
                        _context.Settings.GameFolderName,
                        entry.RelativePath
                    });

                    downloadList.Add(new DownloadEntry(
                        remoteUrl.FullPath,
                        partialRemoteUrl.FullPath,
                        _context.FileSystem.GetDirectory(targetFile).FullPath,
                        targetFile.FullPath,
                        entry));

                    _context.Logger.Debug("Downloading file: " + targetFile.FullPath);

                    totalSizeToDownload += entry.Size;
                    repairedFilesCount++;
                }
            }

            // Checks space for the queued files only. For example, queued files of 5 MB and 3 MB
            // require 8 MB.
            _context.EnsureDiskSpace(totalSizeToDownload);

            var downloadedFilesCount = 0;
            var totalFilesToDownload = downloadList.Count;

            _context.Downloader.Download(
                downloadList,
                (downloadEntry, retryCount) =>
                {
                    // A retry calls this again with a nonzero retryCount, so the file counter
                    // increases only on the first attempt.
                    if (retryCount == 0)
                    {
                        downloadedFilesCount++;
                    }

                    var progress = string.Format("File {0}/{1}", downloadedFilesCount, totalFilesToDownload);
                    _context.SetProgressMessage(string.Format(_context.LocalizedMessages.DownloadingFormat, progress));
                },
                size =>
                {
                    // Byte progress from downloads is added to the same total as the sizes
                    // reported for files that were kept.
                    _context.ReportProgress(size);
                },
                (downloadEntry, retryCount) =>
                {
                    // Applies the definition's attributes and timestamps, so the next integrity
                    // check can treat the new file as Valid.
                    EnsureDefinition(FilePath.Create(downloadEntry.DestinationFile), downloadEntry.Definition);

                    var progress = string.Format("File {0}/{1}", downloadedFilesCount, totalFilesToDownload);
                    _context.SetProgressMessage(string.Format(_context.LocalizedMessages.UpdatedFileFormat, progress));
                });

            // Cleanup runs only when enabled, and only after all downloads have finished.
            if (_context.Settings.DeleteUnusedFiles)
            {
                FilesManager.Delete(UnusedFilesCollector.Collect(
                    _context.BuildDefinition,
                    _context.FileSystem,
                    _context.Logger,
                    _context.Settings.GetGamePath()));
            }

            // "Skipped" is the total entry count minus the files queued for download, so it
            // includes files whose metadata was fixed in place.
            _context.Logger.Debug(string.Format(
                "Repairing process completed. Checked {0} files, repaired {1} files, skipped {2} files.",
                _context.BuildDefinition.Entries.Length,
                repairedFilesCount,
                _context.BuildDefinition.Entries.Length - repairedFilesCount));
        }

        /// <summary>
        /// Accepts only non-empty, non-rooted paths in which no segment is exactly "..". Both
        /// separators are checked, so "a\..\b" is rejected while "a/..b" passes.
        /// </summary>
        private static bool IsRelativePathInsideGameFolder(string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath) || Path.IsPathRooted(relativePath))
            {
                return false;
            }

            foreach (var segment in relativePath.Split('/', '\\'))
            {
                if (segment == "..")
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the ExistingFiles key by removing the RootPath text and a leading slash from the
        /// normalized full path. For example, "/games/Game/a.dat" with RootPath "/games" becomes
        /// "Game/a.dat".
        /// </summary>
        private string GetLocalFileKey(BuildDefinitionEntry entry)
        {
            var key = _context.FileSystem.GetNormalizedPath(
                _context.FileSystem.Combine(_context.Settings.GetGamePath(), entry.RelativePath)).FullPath;

            key = key.Replace(_context.Settings.RootPath, "");

            if (key.StartsWith("/"))
            {
                key = key.Substring(1);
            }

            return key;
        }

        /// <summary>
        /// Each mismatch adds its own flag. Valid is returned only when no flag was set, so Valid
        /// never appears combined with other flags.
        /// </summary>
        private FileIntegrity GetFileIntegrity(BuildDefinitionEntry entry)
        {
            var key = GetLocalFileKey(entry);

            if (_context.ExistingFiles.TryGetValue(key, out var localFile))
            {
                var result = FileIntegrity.None;

                if (localFile.Size != entry.Size)
                {
                    result |= FileIntegrity.InvalidSize;
                }

                // Compared only to the minute, as described in IsSameLastWriting.
                if (!IsSameLastWriting(localFile.LastWriteTime, entry.LastWriting))
                {
                    result |= FileIntegrity.InvalidLastWriting;
                }

                if (localFile.Attributes != entry.Attributes)
                {
                    result |= FileIntegrity.InvalidAttributes;
                }

                if (result == FileIntegrity.None)
                {
                    return FileIntegrity.Valid;
                }

                return result;
            }

            return FileIntegrity.NotExisting;
        }

        /// <summary>
        /// The size-only version of GetFileIntegrity, used by IsRepairNeeded to avoid checking
        /// timestamps and attributes.
        /// </summary>
        private FileIntegrity GetFileSizeIntegrity(BuildDefinitionEntry entry)
        {
            var key = GetLocalFileKey(entry);

            if (_context.ExistingFiles.TryGetValue(key, out var localFile))
            {
                var result = FileIntegrity.None;

                if (localFile.Size != entry.Size)
                {
                    result |= FileIntegrity.InvalidSize;
                }

                if (result == FileIntegrity.None)
                {
                    return FileIntegrity.Valid;
                }

                return result;
            }

            return FileIntegrity.NotExisting;
        }

        /// <summary>
        /// Compares fields from the year down to the minute only, so 10:05:01 and 10:05:59 on the
        /// same day count as equal. DateTimeKind is not taken into account.
        /// </summary>
        private bool IsSameLastWriting(DateTime first, DateTime second)
        {
            if (first.Year != second.Year)
            {
                return false;
            }

            if (first.Month != second.Month)
            {
                return false;
            }

            if (first.Day != second.Day)
            {
                return false;
            }

            if (first.Hour != second.Hour)
            {
                return false;
            }

            if (first.Minute != second.Minute)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Recomputes the content hash. A match rewrites the metadata, while a mismatch deletes the
        /// file so it will be downloaded again.
        /// </summary>
        private bool IsFileHashValid(BuildDefinitionEntry entry)
        {
            var file = _context.FileSystem.Combine(_context.Settings.GetGamePath(), entry.RelativePath);
            var hash = Hashing.GetFileHash(file.FullPath, _context.FileSystem);

            if (entry.Hash != hash)
            {
                _context.FileSystem.DeleteFile(file);
                return false;
            }

            EnsureDefinition(file, entry);
            return true;
        }

        private void FixFileDefinition(BuildDefinitionEntry entry)
        {
            var file = _context.FileSystem.Combine(_context.Settings.GetGamePath(), entry.RelativePath);
            EnsureDefinition(file, entry);
        }

        /// <summary>
        /// The write time is set twice, first as UTC and then as local time; the local-time call
        /// runs last, so its interpretation of entry.LastWriting is what stays on disk.
        /// </summary>
        private void EnsureDefinition(FilePath file, BuildDefinitionEntry entry)
        {
            File.SetAttributes(file.FullPath, entry.Attributes);
            File.SetLastWriteTimeUtc(file.FullPath, entry.LastWriting);
            File.SetLastWriteTime(file.FullPath, entry.LastWriting);
        }

        /// <summary>
        /// Valid and NotExisting are only ever returned alone, while the three Invalid flags can be
        /// combined.
        /// </summary>
        [Flags]
        private enum FileIntegrity : int
        {
            None = 0,
            Valid = 1,
            NotExisting = 2,
            InvalidSize = 4,
            InvalidLastWriting = 8,
            InvalidAttributes = 16,
        }
    }
}
