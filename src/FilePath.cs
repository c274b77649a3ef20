using System.IO;

/// <summary>
/// A file or folder path as the file system facade passes it around.
/// </summary>
public class FilePath
{
    public string FullPath { get; }

    public string DirectoryPath { get; }

    /// <summary>
    /// A path whose folder is already known: the path stays as it is given.
    /// </summary>
    public FilePath(string directory, string path)
    {
        DirectoryPath = directory;
        FullPath = path;
    }

    public static FilePath Create(string path)
    {
        return new FilePath(Path.GetDirectoryName(path), path);
    }

    /// <summary>
    /// A folder path: the folder is the path itself.
    /// </summary>
    public static FilePath CreateDirectory(string path)
    {
        return new FilePath(path, path);
    }

    public static FilePath CreateNormalized(string path)
    {
        return Create(path.Replace('\\', '/'));
    }

    public static explicit operator FilePath(string path)
    {
        return Create(path);
    }
}
