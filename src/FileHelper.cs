/*
 * Static wrappers over System.IO for files and folders that take plain string paths. Most methods
 * pass straight through to File, Directory, Path or FileInfo. The extra work is in IsAccessible,
 * which probes a file by opening it, in Replace, which deletes before moving, and in GetEntries,
 * which turns files into FileEntry records named relative to another folder and indexes them by
 * that name.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

public static class FileHelper
{
    public static bool Exists(string path)
    {
        return File.Exists(path);
    }

    public static bool IsFile(string path)
    {
        return File.Exists(path);
    }

    /// <summary>
    /// Whether the file can be opened for reading, or for writing as well.
    /// </summary>
    public static bool IsAccessible(string path, bool forWriting)
    {
        try
        {
            // FileShare.ReadWrite lets the probe succeed while other handles have the file open,
            // and the stream is disposed at once.
            using (File.Open(path, FileMode.Open, forWriting ? FileAccess.ReadWrite : FileAccess.Read, FileShare.ReadWrite))
            {
                return true;
            }
        }
        catch (IOException)
        {
            // IOException covers a missing file or a sharing conflict, and
            // UnauthorizedAccessException a denied permission; any other exception propagates.
            return false;
        }
        catch (System.UnauthorizedAccessException)
        {
            return false;
        }
    }

    public static long GetLength(string path)
    {
        return new FileInfo(path).Length;
    }

    public static string GetFullPath(string path)
    {
        return Path.GetFullPath(path);
    }

    public static string GetTemporaryPath(string path)
    {
        // E.g. "Game/a.dll" becomes "Game/a.dll.temp.delete_me".
        return path + ".temp.delete_me";
    }

    /// <summary>
    /// Files under the folder and its subfolders whose names match the pattern.
    /// </summary>
    public static string[] GetFiles(string path, string pattern)
    {
        return Directory.GetFiles(path, pattern, SearchOption.AllDirectories);
    }

    public static int DeleteFiles(string path, string pattern)
    {
        string[] files = GetFiles(path, pattern);
        // The count is of the files found, each deleted in turn; a failed delete throws and leaves
        // the rest in place.
        foreach (string file in files)
        {
            File.Delete(file);
        }
        return files.Length;
    }

    public static void Copy(string source, string destination, bool overwrite)
    {
        File.Copy(source, destination, overwrite);
    }

    public static void Move(string source, string destination)
    {
        File.Move(source, destination);
    }

    /// <summary>
    /// Moves source over destination, which is overwritten when it exists.
    /// </summary>
    public static void Replace(string source, string destination)
    {
        // File.Delete does nothing for a missing file, so Replace also works when destination is
        // absent; between the two calls destination does not exist.
        File.Delete(destination);
        File.Move(source, destination);
    }

    public static void Delete(string path)
    {
        File.Delete(path);
    }

    public static void AppendText(string path, string text)
    {
        File.AppendAllText(path, text);
    }

    public static FileEntry GetEntry(string path)
    {
        var info = new FileInfo(path);
        return new FileEntry
        {
            Name = info.Name,
            Size = info.Length,
            LastWriteTime = info.LastWriteTimeUtc,
            Attributes = info.Attributes
        };
    }

    /// <summary>
    /// The files directly in the folder.
    /// </summary>
    public static FileEntry[] GetEntries(string folder)
    {
        return Directory.GetFiles(folder).Select(GetEntry).ToArray();
    }

    /// <summary>
    /// Every file under source, named by its path relative to destination with '/' separators.
    /// </summary>
    public static void GetEntries(string source, string destination, out FileEntry[] entries, out Dictionary<string, FileEntry> entriesByName)
    {
        string root = Path.GetFullPath(destination);
        entries = GetFiles(source, "*").Select(file =>
        {
            FileEntry entry = GetEntry(file);
            // E.g. file C:/g/Game/a.dll with destination C:/g is named Game/a.dll, with
            // backslashes turned into slashes.
            entry.Name = Path.GetRelativePath(root, Path.GetFullPath(file)).Replace('\\', '/');
            return entry;
        }).ToArray();
        // ToDictionary throws if two entries share a name.
        entriesByName = entries.ToDictionary(entry => entry.Name);
    }
}
