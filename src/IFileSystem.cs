using System.IO;

/// <summary>
/// The file system as the logger and the repairer use it; Bridge is the implementation.
/// </summary>
public interface IFileSystem
{
    FilePath Combine(string first, string second);

    FilePath Join(params string[] parts);

    FilePath GetNormalizedPath(FilePath path);

    FilePath GetDirectory(FilePath path);

    void CreateDirectory(FilePath path);

    void DeleteFile(FilePath path);

    FilePath[] GetAllFiles(FilePath path);

    void GetEntries(FilePath source, FilePath destination, out FileEntry[] entries, out System.Collections.Generic.Dictionary<string, FileEntry> entriesByName);

    Stream Open(FilePath path, FileMode mode = FileMode.OpenOrCreate, FileAccess access = FileAccess.ReadWrite, FileShare share = FileShare.ReadWrite);
}
