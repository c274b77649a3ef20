using System.IO;

public static class DirectoryHelper
{
    public static bool Exists(string path)
    {
        return Directory.Exists(path);
    }

    /// <summary>
    /// An empty path is the current folder, which already exists.
    /// </summary>
    public static void Create(string path)
    {
        if (!string.IsNullOrEmpty(path))
        {
            Directory.CreateDirectory(path);
        }
    }

    public static void Delete(string path)
    {
        Directory.Delete(path, true);
    }
}
