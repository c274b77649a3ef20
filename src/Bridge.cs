using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Bridge maps FilePath values onto string paths through FullPath and hands them to File,
/// FileStream or the FileHelper, DirectoryHelper and PathUtility helpers; several members are
/// aliases that make the same call.
/// </summary>
public class Bridge : IFileSystem
{
    public FilePath Combine(string first, string second)
    {
        return FilePath.Create(PathUtility.Combine(first, second));
    }

    public bool IsAccessible(FilePath path, bool forWriting = false)
    {
        return FileHelper.IsAccessible(path.FullPath, forWriting);
    }

    public string ReadAllText(FilePath path)
    {
        return File.ReadAllText(path.FullPath);
    }

    /// <summary>
    /// Creates a stream that writes into the provided file
    /// </summary>
    /// <param name="path">The path of the file to create and write into</param>
    /// <returns>A stream that writes into the provided file</returns>
    public Stream CreateFile(FilePath path)
    {
        // File.Create truncates an existing file to zero length. The caller must dispose the
        // returned stream to release the handle.
        return File.Create(path.FullPath);
    }

    public bool DirectoryExists(FilePath path)
    {
        return DirectoryHelper.Exists(path.FullPath);
    }

    public FilePath[] FindFiles(FilePath path)
    {
        // "*" matches every file name, so this finds every file in the folder and its
        // subfolders.
        return FileHelper.GetFiles(path.FullPath, "*")
            .Select(stringPath => FilePath.Create(stringPath))
            .ToArray();
    }

    public bool FileExists(FilePath path)
    {
        return FileHelper.Exists(path.FullPath);
    }

    public long GetFileLength(FilePath path)
    {
        return FileHelper.GetLength(path.FullPath);
    }

    public byte[] ReadAllBytes(FilePath path)
    {
        return File.ReadAllBytes(path.FullPath);
    }

    public FileEntry[] GetEntries(FilePath path)
    {
        return FileHelper.GetEntries(path.FullPath);
    }

    public FilePath GetCurrentDirectory()
    {
        // The process working directory can change at run time, so the result reflects the moment
        // of the call.
        return FilePath.Create(FileHelper.GetFullPath(Directory.GetCurrentDirectory()));
    }

    public string GetTemporaryPath(FilePath path)
    {
        return FileHelper.GetTemporaryPath(path.FullPath);
    }

    public string GetFileName(FilePath path)
    {
        return PathUtility.GetFileName(path.FullPath);
    }

    public FilePath Join(params string[] parts)
    {
        return FilePath.Create(PathUtility.Join(parts));
    }

    /// <summary>
    /// Edits the last modified time of the given file
    /// </summary>
    /// <param name="path">Path of the file to edit</param>
    /// <param name="time">Date and time to set last modified to</param>
    public void SetLastWriteTime(FilePath path, DateTime time)
    {
        // Both setters get one instant, the UTC one converted first; the UTC call runs last and
        // decides the stored time. The Kind of the DateTime affects how each setter reads it.
        File.SetLastWriteTime(path.FullPath, time);
        File.SetLastWriteTimeUtc(path.FullPath, time.ToUniversalTime());
    }

    /// <summary>
    /// Moves the file to a temporary path and copies it back to its original location
    /// </summary>
    /// <param name="path">Path of the file to recreate</param>
    public void RecreateFile(FilePath path)
    {
        // Returns without doing anything when the path is not a file, so a folder or a missing
        // path is not moved.
        if (!IsFile(path))
        {
            return;
        }

        FilePath temporaryPath = FilePath.Create(GetTemporaryPath(path));
        // Any file left at the temporary path from an earlier run is deleted first, so the move
        // does not collide with it.
        if (Exists(temporaryPath))
        {
            DeleteFile(temporaryPath);
        }

        // Order matters: the move must finish before the copy, so the file at the original path is
        // a fresh copy made from the temporary one. The temporary file is left in place
        // afterwards.
        MoveFile(path, temporaryPath);
        // The overwrite flag is always true here, so the copy replaces whatever sits at the
        // destination.
        CopyFile(temporaryPath, path);
    }

    /// <summary>
    /// Creates a stream that writes into the provided file
    /// </summary>
    /// <param name="path">The path of the file to create and write into</param>
    /// <returns>A stream that writes into the provided file</returns>
    public Stream CreateStream(FilePath path)
    {
        // Same call as CreateFile: it truncates an existing file, and the caller must dispose the
        // stream.
        return File.Create(path.FullPath);
    }

    public void CopyFile(FilePath source, FilePath destination)
    {
        FileHelper.Copy(source.FullPath, destination.FullPath, true);
    }

    public void WriteAllBytes(FilePath path, byte[] data)
    {
        File.WriteAllBytes(path.FullPath, data);
    }

    public int DeleteFiles(FilePath path, string pattern)
    {
        return FileHelper.DeleteFiles(path.FullPath, pattern);
    }

    /// <summary>
    /// Edits the last modified time of the given file
    /// </summary>
    /// <param name="path">Path of the file to edit</param>
    /// <param name="time">Date and time to set last modified to</param>
    public void SetLastModified(FilePath path, DateTime time)
    {
        // Same pair of calls as SetLastWriteTime; the UTC setter runs last and decides the stored
        // time.
        File.SetLastWriteTime(path.FullPath, time);
        File.SetLastWriteTimeUtc(path.FullPath, time.ToUniversalTime());
    }

    public long GetLength(FilePath path)
    {
        return FileHelper.GetLength(path.FullPath);
    }

    public void MoveFile(FilePath source, FilePath destination)
    {
        FileHelper.Move(source.FullPath, destination.FullPath);
    }

    public bool CanAccess(FilePath path, bool forWriting = false)
    {
        return FileHelper.IsAccessible(path.FullPath, forWriting);
    }

    public FilePath GetFullPath(FilePath path)
    {
        return FilePath.Create(FileHelper.GetFullPath(path.FullPath));
    }

    public FilePath CombineDirectory(string first, string second)
    {
        // Builds the result with FilePath.CreateDirectory, whereas Combine uses FilePath.Create.
        return FilePath.CreateDirectory(PathUtility.Combine(first, second));
    }

    public bool IsDirectory(FilePath path)
    {
        return DirectoryHelper.Exists(path.FullPath);
    }

    public bool HasDirectory(FilePath path)
    {
        return DirectoryHelper.Exists(path.FullPath);
    }

    public FilePath GetDirectory(FilePath path)
    {
        return FilePath.Create(PathUtility.GetDirectoryName(path.FullPath));
    }

    public void DeleteFile(FilePath path)
    {
        FileHelper.Delete(path.FullPath);
    }

    public bool ContainsDirectory(FilePath path)
    {
        return DirectoryHelper.Exists(path.FullPath);
    }

    public void CreateDirectory(FilePath path)
    {
        DirectoryHelper.Create(path.FullPath);
    }

    public void AppendText(FilePath path, string text)
    {
        FileHelper.AppendText(path.FullPath, text);
    }

    public bool IsFile(FilePath path)
    {
        return FileHelper.IsFile(path.FullPath);
    }

    public FilePath Combine(params string[] parts)
    {
        return FilePath.Create(PathUtility.Combine(parts));
    }

    public void GetEntries(FilePath source, FilePath destination, out FileEntry[] entries, out Dictionary<string, FileEntry> entriesByName)
    {
        FileHelper.GetEntries(source.FullPath, destination.FullPath, out entries, out entriesByName);
    }

    public int RemoveFiles(FilePath path, string pattern)
    {
        return FileHelper.DeleteFiles(path.FullPath, pattern);
    }

    public Bridge()
    {
    }

    /// <summary>
    /// Gets all files from the given path in input
    /// </summary>
    /// <param name="path">FilePath to the folder</param>
    /// <returns>Array of all the paths to the files inside that directory</returns>
    public FilePath[] GetAllFiles(FilePath path)
    {
        // "*" matches every file name.
        return FileHelper.GetFiles(path.FullPath, "*")
            .Select(stringPath => FilePath.Create(stringPath))
            .ToArray();
    }

    public void WriteBytes(FilePath path, byte[] data)
    {
        File.WriteAllBytes(path.FullPath, data);
    }

    public byte[] ReadBytes(FilePath path)
    {
        return File.ReadAllBytes(path.FullPath);
    }

    public void SetAttributes(FilePath path, FileAttributes attributes)
    {
        File.SetAttributes(path.FullPath, attributes);
    }

    public FileEntry GetEntry(FilePath path)
    {
        return FileHelper.GetEntry(path.FullPath);
    }

    public FilePath GetApplicationDataPath(string relativePath)
    {
        // The relative part is joined under the user's application data folder, then made absolute
        // through GetFullPath.
        return FilePath.Create(FileHelper.GetFullPath(PathUtility.Combine(PathUtility.GetFolderPath(Environment.SpecialFolder.ApplicationData), relativePath)));
    }

    public int DeleteTemporaryFiles(FilePath path)
    {
        // Deletes only files whose names end in ".temp.delete_me" and returns the count that
        // DeleteFiles reports.
        return DeleteFiles(path, "*.temp.delete_me");
    }

    public Stream Open(FilePath path, FileMode mode = FileMode.OpenOrCreate, FileAccess access = FileAccess.ReadWrite, FileShare share = FileShare.ReadWrite)
    {
        // The defaults open the file, creating it when it is missing, with read and write access
        // and shared read and write for other handles. The caller owns the returned stream and
        // must dispose it.
        return new FileStream(path.FullPath, mode, access, share);
    }

    public bool Exists(FilePath path)
    {
        return FileHelper.Exists(path.FullPath);
    }

    public void WriteAllText(FilePath path, string text)
    {
        File.WriteAllText(path.FullPath, text);
    }

    public void ReplaceFile(FilePath source, FilePath destination)
    {
        FileHelper.Replace(source.FullPath, destination.FullPath);
    }

    public void DeleteDirectory(FilePath path)
    {
        DirectoryHelper.Delete(path.FullPath);
    }

    public bool FolderExists(FilePath path)
    {
        return DirectoryHelper.Exists(path.FullPath);
    }

    public FilePath GetNormalizedPath(FilePath path)
    {
        // Unlike GetFullPath, the result goes through FilePath.CreateNormalized rather than
        // FilePath.Create.
        return FilePath.CreateNormalized(FileHelper.GetFullPath(path.FullPath));
    }

    public void EnsureDirectory(FilePath path)
    {
        DirectoryHelper.Create(path.FullPath);
    }
}
