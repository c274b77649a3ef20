/// <summary>
/// Holds the launcher's fixed text as members that each return one string literal, with no fields
/// or state, so calls can come in any order and always give the same value. The values fall into a
/// few groups: composite-format templates with {0}/{1} placeholders for string.Format-style calls,
/// key names, method names as plain text, user-facing messages and captions, and fragments meant to
/// be concatenated, such as log markers, report labels and pieces of a shell script. Several
/// members return identical text under different names, and editing one leaves the others
/// unchanged. Most members are methods, while the log templates and a few messages are read-only
/// properties.
/// </summary>
public sealed class LauncherStrings : StringTableBase
{
    /// <summary>
    /// Ends with a newline, so the next text appended to a report starts on a new line.
    /// </summary>
    public string DebugReportSeparator()
    {
        return "==============================================================\n";
    }

    public string MissingInstallationDirectoryError()
    {
        return "Update process failed because an installation directory was missing.";
    }

    public string UpdateCaption()
    {
        return "Update";
    }

    public string Blank1()
    {
        return "";
    }

    /// <summary>
    /// Starts with a space and ends with a colon and a space, so it joins two values: 64 before it
    /// and a version after gives "64 bits - CLR Version: " followed by that version.
    /// </summary>
    public string ClrVersionLabel()
    {
        return " bits - CLR Version: ";
    }

    /// <summary>
    /// Key text; AttributesKey2 through AttributesKey6 return the same literal, and each must be
    /// edited on its own if the key changes.
    /// </summary>
    public string AttributesKey1()
    {
        return "Attributes";
    }

    /// <summary>
    /// Returns a method name as a plain literal, so renaming a method of that name leaves this text
    /// as it is; the other members ending in Name work the same way.
    /// </summary>
    public string HandleSafeModeUpdateName()
    {
        return "HandleSafeModeUpdate";
    }

    public string IsUpdateAvailableName()
    {
        return "IsUpdateAvailable";
    }

    /// <summary>
    /// Composite format with one placeholder: string.Format(CheckedFormat, "data.bin") yields
    /// "Checked data.bin".
    /// </summary>
    public string CheckedFormat
    {
        get
        {
            return "Checked {0}";
        }
    }

    /// <summary>
    /// The format ends with a newline, so each formatted entry takes its own line;
    /// SafeModeReportFormat2 returns identical text.
    /// </summary>
    public string SafeModeReportFormat1()
    {
        return "PatcherUpdaterSafeMode => {0}\n";
    }

    public string HandleBundleUpdateName1()
    {
        return "HandleBundleUpdate";
    }

    public string FixingFileAttributesFormat
    {
        get
        {
            return "Fixing file attributes: {0}";
        }
    }

    public string GetUpdaterDefinitionName()
    {
        return "GetUpdaterDefinition";
    }

    /// <summary>
    /// Ends with an opening single quote and no closing one; appending a bundle name and then
    /// QuoteDot gives "...bundle 'Name.app'.".
    /// </summary>
    public string MacAppBundleMissingMessage()
    {
        return "macOS Updater: Decompressed folder does not contain .app bundle '";
    }

    public string TotalSizeKey1()
    {
        return "TotalSize";
    }

    /// <summary>
    /// Starts with "&amp;", so it forms a separate query parameter only when appended to a URL that
    /// already has a "?" query; with "?id=1" before it and "2" after it, the result is
    /// "?id=1&amp;version=2".
    /// </summary>
    public string VersionQueryParameter()
    {
        return "&version=";
    }

    /// <summary>
    /// Starts with a newline, so the label opens a fresh line when appended after earlier text;
    /// RemoteUrlLabel2 to RemoteUrlLabel4 return the same text.
    /// </summary>
    public string RemoteUrlLabel1()
    {
        return "\nRemote URL => ";
    }

    /// <summary>
    /// Ends with an open "[" that ClosingBracket1 or ClosingBracket2 can close after a file path is
    /// appended.
    /// </summary>
    public string SafeModeFileErrorPrefix()
    {
        return "Cannot apply the SAFE MODE update. A file [";
    }

    /// <summary>
    /// Returns a fixed absolute Windows path to a .cs file; as a literal, it stays the same if that
    /// file moves. The other members ending in SourcePath work the same way.
    /// </summary>
    public string PatcherUpdaterSourcePath1()
    {
        return "D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs";
    }

    public string ArchiveNameKey()
    {
        return "ArchiveName";
    }

    public string ClosingBracket1()
    {
        return "]";
    }

    public string VersionKey()
    {
        return "Version";
    }

    public string PatcherUpdaterSourcePath2()
    {
        return "D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs";
    }

    /// <summary>
    /// Two placeholders: formatting with "app.exe" and "access denied" gives "Unable to start the
    /// application app.exe. Reason: access denied".
    /// </summary>
    public string StartApplicationErrorFormat()
    {
        return "Unable to start the application {0}. Reason: {1}";
    }

    public string DownloadingFilePrefix()
    {
        return "Downloading file: ";
    }

    public string LauncherSourcePath1()
    {
        return "D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Launcher.cs";
    }

    public string AttributesKey2()
    {
        return "Attributes";
    }

    /// <summary>
    /// Begins with a space, so ContextDirtyMessagePrefix + "a.dll" + this reads "...The files a.dll
    /// have been replaced.".
    /// </summary>
    public string FilesReplacedSuffix()
    {
        return " have been replaced.";
    }

    public string Dot1()
    {
        return ".";
    }

    public string Blank2()
    {
        return "";
    }

    /// <summary>
    /// A newline, then "key=" with no value, so the caller appends the value right after;
    /// VersionLabel2 and AttachmentLengthLabel follow the same form.
    /// </summary>
    public string VersionLabel1()
    {
        return "\nversion=";
    }

    public string OnStartLateName()
    {
        return "OnStartLate";
    }

    public string UpdatingInProgressMessage
    {
        get
        {
            return "Updating process in progress...";
        }
    }

    public string LastWritingKey1()
    {
        return "LastWriting";
    }

    public string QuoteDot()
    {
        return "'.";
    }

    public string AttributesKey3()
    {
        return "Attributes";
    }

    public string Blank3()
    {
        return "";
    }

    public string UpdateRestartNeededKey1()
    {
        return "UpdateRestartNeeded";
    }

    public string StartGameName()
    {
        return "StartGame";
    }

    /// <summary>
    /// Two characters, a backslash and the letter t, not a tab character; EscapedTab2 returns the
    /// same text.
    /// </summary>
    public string EscapedTab1()
    {
        return "\\t";
    }

    public string CommandLineArgumentsLabel()
    {
        return "Commandline arguments: ";
    }

    /// <summary>
    /// Line breaks are written into the text: "\n\n" separates paragraphs and single "\n" breaks
    /// lines at fixed points.
    /// </summary>
    public string ServerConnectionErrorMessage
    {
        get
        {
            return "Cannot connect to servers...\n\nThe most likely reason for this is an\nAnti-Virus Scanner or Firewall running on your computer\nthat is blocking access to GalsaRix Virtual's servers.\n\nPlease add GalsaRix Virtual as a trusted application, and try again.";
        }
    }

    public string NewLine1()
    {
        return "\n";
    }

    public string AddingNewFileFormat
    {
        get
        {
            return "Adding new file: {0}";
        }
    }

    public string FileUriPrefix1()
    {
        return "file:///";
    }

    public string UpdateFailedCaption()
    {
        return "Update Failed";
    }

    public string InitializeName()
    {
        return "Initialize";
    }

    public string Blank4()
    {
        return "";
    }

    public string SmartDownloaderSourcePath()
    {
        return "D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\IO\\Advanced\\SmartDownloader.cs";
    }

    public string DebugModeKey1()
    {
        return "DebugMode";
    }

    /// <summary>
    /// Shell-script fragment. The leading single quote closes the value assigned just before it,
    /// and the trailing one opens LOG_PATH's value, so the caller must append the path and then a
    /// fragment that starts with a closing quote.
    /// </summary>
    public string MacScriptLogPathAssignment()
    {
        return "'\r\n            LOG_PATH='";
    }

    /// <summary>
    /// Shell-script fragment whose first quote closes an osascript command string. It keeps the
    /// exit code; if that code is not zero, it deletes OLD_APP_PATH, moves TRASHED_APP back there,
    /// logs if that move fails, and exits with 1. Otherwise it marks Contents/MacOS/$EXE_NAME
    /// executable, opens the app and begins an rm -rf whose single-quoted path the caller must
    /// append and close.
    /// </summary>
    public string MacScriptRelaunchSection()
    {
        return "\" with administrator privileges'          \r\n            exit_code=$?\r\n\r\n            if [ $exit_code -ne 0 ]; then\r\n                log \"ERROR: osascript failed with exit code $exit_code. Attempting to restore old application.\"\r\n                # Restore the old application if the update failed\r\n                rm -rf \"$OLD_APP_PATH\"\r\n                if ! mv \"$TRASHED_APP\" \"$OLD_APP_PATH\"; then\r\n                    log \"CRITICAL ERROR: Failed to restore old application. App is located at ${TRASHED_APP}\"\r\n                fi\r\n                exit 1\r\n            fi\r\n\r\n            log \"New application moved successfully. Relaunching...\"\r\n            EXECUTABLE_PATH=\"$OLD_APP_PATH/Contents/MacOS/$EXE_NAME\"\r\n            # Set the execute permission on the binary.\r\n            chmod +x \"$EXECUTABLE_PATH\"\r\n            log \"Execute privileges set on $EXECUTABLE_PATH\"\r\n            open \"$OLD_APP_PATH\"\r\n\r\n            # Clean up temporary directory on success\r\n            log \"Update successful. Cleaning up temporary directory.\"\r\n            rm -rf '";
    }

    public string Blank5()
    {
        return "";
    }

    /// <summary>
    /// Endpoint text for progress; ZeroProgressText is the other end.
    /// </summary>
    public string FullProgressText()
    {
        return "100%";
    }

    public string AddedNewFileFormat
    {
        get
        {
            return "Added new file: {0}";
        }
    }

    public string Blank6()
    {
        return "";
    }

    public string TypeLabel()
    {
        return "\nType: ";
    }

    public string ShaderLabel()
    {
        return "MB - Shader: ";
    }

    public string FixedFileAttributesFormat
    {
        get
        {
            return "Fixed file attributes: {0}";
        }
    }

    /// <summary>
    /// Brackets a name with ProcessMarkerPrefix: "===&gt; [" + "Initialize" + this gives "===&gt;
    /// [Initialize] process STARTED! &lt;===".
    /// </summary>
    public string ProcessStartedSuffix()
    {
        return "] process STARTED! <===";
    }

    /// <summary>
    /// One placeholder for a count: with 42 it reads "Collected information on 42 local files.".
    /// </summary>
    public string CollectedLocalFilesFormat()
    {
        return "Collected information on {0} local files.";
    }

    public string AttributesKey4()
    {
        return "Attributes";
    }

    public string DeletingFileFormat
    {
        get
        {
            return "Deleting file: {0}";
        }
    }

    public string ExecutableToRunKey()
    {
        return "ExecutableToRun";
    }

    public string SafeModeArchiveDownloadFailedMessage()
    {
        return "Cannot download the updater safe mode ARCHIVE. Falling back on normal self-update process.";
    }

    public string UpdatingFileFormat
    {
        get
        {
            return "Updating file: {0}";
        }
    }

    /// <summary>
    /// Same quoting pattern as MacScriptLogPathAssignment: it closes the previous quoted value and
    /// opens TRASHED_APP, the path the relaunch section moves back to OLD_APP_PATH when osascript
    /// fails.
    /// </summary>
    public string MacScriptTrashedAppAssignment()
    {
        return "'\r\n            TRASHED_APP='";
    }

    public string HashKey1()
    {
        return "Hash";
    }

    public string RemoteUrlLabel2()
    {
        return "\nRemote URL => ";
    }

    public string UnchangedFileFormat
    {
        get
        {
            return "Unchanged file: {0}";
        }
    }

    /// <summary>
    /// The IPv4 loopback address, which always refers to the local machine.
    /// </summary>
    public string LoopbackAddress()
    {
        return "127.0.0.1";
    }

    public string LetterU()
    {
        return "u";
    }

    public string CreateBackupForOldLauncherFilesName()
    {
        return "CreateBackupForOldLauncherFiles";
    }

    public string LauncherPathLabel()
    {
        return "\nLauncherPath => ";
    }

    /// <summary>
    /// A bare file name with no directory or extension; the caller chooses where it goes.
    /// </summary>
    public string SafeModeLockFileName()
    {
        return "patch_tmp_safemode_lock";
    }

    public string UpdateProcessStartedMessage()
    {
        return "Update process started.";
    }

    public string UpdatingFailedMessage
    {
        get
        {
            return "Updating process failed!";
        }
    }

    /// <summary>
    /// Matches the Windows shell verb for starting a program with elevated rights.
    /// </summary>
    public string RunAsVerb()
    {
        return "runas";
    }

    public string DebugModeKey2()
    {
        return "DebugMode";
    }

    public string ToKey()
    {
        return "To";
    }

    /// <summary>
    /// "{0}_{1}" joins two arguments with an underscore: formatting with 12 and 13 gives
    /// "Downloaded patch archive 12_13.".
    /// </summary>
    public string DownloadedPatchArchiveFormat
    {
        get
        {
            return "Downloaded patch archive {0}_{1}.";
        }
    }

    public string AttributesKey5()
    {
        return "Attributes";
    }

    public string InstalledFormat
    {
        get
        {
            return "Installed {0}";
        }
    }

    public string ProcessCompletedSuffix()
    {
        return "] process COMPLETED! <===";
    }

    public string HashKey2()
    {
        return "Hash";
    }

    public string RepairingProcessStartedMessage1()
    {
        return "Repairing process started.";
    }

    public string GetLocalFilesName()
    {
        return "GetLocalFiles";
    }

    public string TotalSizeKey2()
    {
        return "TotalSize";
    }

    public string RestartNeededMessage
    {
        get
        {
            return "A restart is needed!";
        }
    }

    public string LastWritingKey2()
    {
        return "LastWriting";
    }

    public string DeletedFileFormat
    {
        get
        {
            return "Deleted file: {0}";
        }
    }

    public string LauncherSourcePath2()
    {
        return "D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Launcher.cs";
    }

    public string Dot2()
    {
        return ".";
    }

    public string Blank7()
    {
        return "";
    }

    public string SkippingCleanupMessage()
    {
        return "Skipping old files cleanup because launcher restart is required.";
    }

    /// <summary>
    /// The leading dot makes it a hidden folder name on Unix-like systems.
    /// </summary>
    public string TrashFolderName()
    {
        return ".Trash";
    }

    public string DownloadingFormat
    {
        get
        {
            return "Downloading {0}";
        }
    }

    public string RemoteUrlLabel3()
    {
        return "\nRemote URL => ";
    }

    /// <summary>
    /// Starts with a period, so it ends the clause before it: "No access" + this gives "No access.
    /// Skipping launcher self-update."; SkippingSelfUpdateSuffix2 is identical.
    /// </summary>
    public string SkippingSelfUpdateSuffix1()
    {
        return ". Skipping launcher self-update.";
    }

    public string RelativePathKey()
    {
        return "RelativePath";
    }

    public string EnsureExecutePrivilegesName()
    {
        return "EnsureExecutePrivileges";
    }

    /// <summary>
    /// Formatting with "p1" and "C:/tmp" gives "Downloading patch p1 to C:/tmp...".
    /// </summary>
    public string DownloadingPatchFormat
    {
        get
        {
            return "Downloading patch {0} to {1}...";
        }
    }

    public string MegahertzLabel()
    {
        return "MHz (";
    }

    public string AttachmentLengthLabel()
    {
        return "\nattachmentLen=";
    }

    public string SafeModeReportFormat2()
    {
        return "PatcherUpdaterSafeMode => {0}\n";
    }

    public string DownloaderHelperSourcePath()
    {
        return "D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\IO\\DownloaderHelper.cs";
    }

    /// <summary>
    /// Ends with a newline, like DebugReportSeparator, so it can close a report built from appended
    /// lines.
    /// </summary>
    public string DebugReportFooter()
    {
        return "====================== END DEBUG REPORT ======================\n";
    }

    public string UpdatingContextSourcePath1()
    {
        return "D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs";
    }

    public string HashKey3()
    {
        return "Hash";
    }

    public string VersionLabel2()
    {
        return "\nversion=";
    }

    public string TryCheckForSafeModeLockFileName()
    {
        return "TryCheckForSafeModeLockFile";
    }

    public string LastWritingKey3()
    {
        return "LastWriting";
    }

    public string HandleBundleUpdateName2()
    {
        return "HandleBundleUpdate";
    }

    public string Slash1()
    {
        return "/";
    }

    public string Blank8()
    {
        return "";
    }

    /// <summary>
    /// PregameDebugReportFileName2 returns the same name; both must change together for the two to
    /// match.
    /// </summary>
    public string PregameDebugReportFileName1()
    {
        return "debug_report_pregame.txt";
    }

    public string AttributesKey6()
    {
        return "Attributes";
    }

    public string SizeKey1()
    {
        return "Size";
    }

    /// <summary>
    /// In cmd, start takes its first quoted argument as a window title, so the empty "" stops the
    /// quoted path that follows from being taken as the title; the trailing quote opens that path,
    /// and the caller must close it.
    /// </summary>
    public string StartCommandPrefix()
    {
        return "start \"\" \"";
    }

    public string UpdatingContextSourcePath2()
    {
        return "D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs";
    }

    /// <summary>
    /// Worded as a yes-or-no question, so it reads correctly only where the user can answer it.
    /// </summary>
    public string LogWriteFailedMessage
    {
        get
        {
            return "Cannot write to the logs file.  The Launcher probably does not have sufficient privileges. Continue anyway?";
        }
    }

    public string RemoteUrlLabel4()
    {
        return "\nRemote URL => ";
    }

    public string SizeKey2()
    {
        return "Size";
    }

    public string RepairingProcessStartedMessage2()
    {
        return "Repairing process started.";
    }

    public string DecompressingPatchFormat
    {
        get
        {
            return "Decompressing patch {0} to {1}...";
        }
    }

    public string ValidatorHelperSourcePath()
    {
        return "D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\Utilities\\ValidatorHelper.cs";
    }

    public string UpdatingContextSourcePath3()
    {
        return "D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs";
    }

    public string ClosingBracket2()
    {
        return "]";
    }

    public string FoundUpdatesFormat()
    {
        return "Found {0} applicable updates.";
    }

    public string EscapedTab2()
    {
        return "\\t";
    }

    public string NewLine2()
    {
        return "\n";
    }

    public string FocusName()
    {
        return "Focus";
    }

    /// <summary>
    /// Ends with "The files " for a file list that FilesReplacedSuffix then completes.
    /// </summary>
    public string ContextDirtyMessagePrefix()
    {
        return "Context is set to dirty: updater restart required. The files ";
    }

    public string ExceptionSuffix1()
    {
        return " generated an exception.";
    }

    public string SkippingSelfUpdateSuffix2()
    {
        return ". Skipping launcher self-update.";
    }

    public string DecompressedPatchFormat
    {
        get
        {
            return "Decompressed patch {0} to {1}.";
        }
    }

    /// <summary>
    /// The first argument comes out in double quotes: "a.zip" and "timeout" give Error downloading
    /// "a.zip": timeout.
    /// </summary>
    public string DownloadErrorFormat()
    {
        return "Error downloading \"{0}\": {1}";
    }

    /// <summary>
    /// Formatting with "a.zip" and 3 gives "Tried to download [a.zip] for [3] times, but failed.".
    /// </summary>
    public string DownloadRetriesExceededFormat()
    {
        return "Tried to download [{0}] for [{1}] times, but failed.";
    }

    public string ExceptionSuffix2()
    {
        return " generated an exception.";
    }

    public string LauncherDecompressedMessage()
    {
        return "Launcher application decompressed successfully.";
    }

    public string ZeroProgressText()
    {
        return "0%";
    }

    public string DownloadFailedCaption()
    {
        return "Download Failed";
    }

    public string ProcessMarkerPrefix()
    {
        return "===> [";
    }

    public string InputKey()
    {
        return "input";
    }

    public string LauncherSourcePath3()
    {
        return "D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Launcher.cs";
    }

    public LauncherStrings()
    {

    }

    public string UpdateRestartNeededKey2()
    {
        return "UpdateRestartNeeded";
    }

    public string SilentSwitch()
    {
        return "/s";
    }

    /// <summary>
    /// Unlike the STARTED and COMPLETED suffixes, this ends with " - " so a reason can follow on
    /// the same line.
    /// </summary>
    public string ProcessFailedSuffix()
    {
        return "] process FAILED! <=== - ";
    }

    /// <summary>
    /// Standard numeric format for four or more uppercase hex digits with zero padding: 255 gives
    /// "00FF" and 70000 gives "11170".
    /// </summary>
    public string HexFormat()
    {
        return "X4";
    }

    /// <summary>
    /// Five characters, backslash, quote, space, backslash, quote; joining "a" and "b" with it
    /// gives a\" \"b, closing one escaped quoted item and opening the next.
    /// </summary>
    public string EscapedQuoteSeparator()
    {
        return "\\\" \\\"";
    }

    public string PregameDebugReportFileName2()
    {
        return "debug_report_pregame.txt";
    }

    public string FixedAttributesFormat
    {
        get
        {
            return "Fixed attributes for {0}";
        }
    }

    public string CreatingChunkMapMessage()
    {
        return "Creating chunk map";
    }

    public string LastWritingKey4()
    {
        return "LastWriting";
    }

    public string UpdatingCompletedMessage
    {
        get
        {
            return "Updating process completed successfully!";
        }
    }

    public string EqualsSign()
    {
        return "=";
    }

    public string ChunkedDownloaderSourcePath()
    {
        return "D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\IO\\Advanced\\Chunked\\ChunkedDownloader.IDownloader.cs";
    }

    public string LauncherFatalKey()
    {
        return "LauncherFatal";
    }

    public string NetworkUnavailableMessage
    {
        get
        {
            return "Network is not available or connectivity is low/weak... Please check your connection.";
        }
    }

    /// <summary>
    /// Closes a bracket and then a parenthesis before a colon, so the text before it must have
    /// opened "(" and then "[".
    /// </summary>
    public string BracketParenColon()
    {
        return "]): ";
    }

    public string UpdatedFileFormat
    {
        get
        {
            return "Updated file: {0}";
        }
    }

    public string UpdaterSourcePath()
    {
        return "D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\Updater.cs";
    }

    public string FixedMetadataFormat
    {
        get
        {
            return "Fixed metadata for {0}";
        }
    }

    public string FileUriPrefix2()
    {
        return "file:///";
    }

    public string Blank9()
    {
        return "";
    }

    public string NotEnoughDiskSpaceCaption()
    {
        return "Not Enough Disk Space";
    }

    /// <summary>
    /// The standard name for the SHA-1 hash algorithm.
    /// </summary>
    public string Sha1AlgorithmName()
    {
        return "SHA1";
    }

    /// <summary>
    /// Has a leading dot, so it can be appended straight to a file name.
    /// </summary>
    public string UrlFileExtension()
    {
        return ".url";
    }

    public string Slash2()
    {
        return "/";
    }

    /// <summary>
    /// The embedded newline splits it into a first line and a "Fatal: " line, to which the caller
    /// appends the detail.
    /// </summary>
    public string LauncherFatalErrorPrefix()
    {
        return "LauncherError\nFatal: ";
    }
}
