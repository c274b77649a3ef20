using System;
using System.IO;
using System.Linq;

public static class PathUtility
{
    public static string Combine(params string[] parts)
    {
        // A rooted later part discards the parts before it, so "a" and "/b" give "/b".
        return Path.Combine(parts);
    }

    /// <summary>
    /// Joins URL-style with one '/' between parts, e.g. "http://host/builds/" and "/a.dat" give
    /// "http://host/builds/a.dat".
    /// </summary>
    public static string Join(params string[] parts)
    {
        // An empty middle part still adds a slash, so "a", "", "b" gives "a//b". A single part
        // only loses its trailing slashes.
        return string.Join("/", parts.Select((part, i) =>
            i == 0 ? part.TrimEnd('/') : i == parts.Length - 1 ? part.TrimStart('/') : part.Trim('/')));
    }

    public static string GetFileName(string path)
    {
        return Path.GetFileName(path);
    }

    public static string GetDirectoryName(string path)
    {
        return Path.GetDirectoryName(path);
    }

    public static string GetFolderPath(Environment.SpecialFolder folder)
    {
        return Environment.GetFolderPath(folder);
    }
}
