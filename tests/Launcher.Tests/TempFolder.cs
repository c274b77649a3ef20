/*
 * Gives each test its own uniquely named directory, builds paths inside it and writes text files
 * with their parent folders created. Everything is removed on Dispose.
 */
using System;
using System.IO;

/// <summary>
/// A fresh folder under the system's temporary folder, deleted with the test.
/// </summary>
public sealed class TempFolder : IDisposable
{
    public string Root { get; } = Path.Combine(Path.GetTempPath(), "launcher-tests-" + Guid.NewGuid().ToString("N"));

    public TempFolder()
    {
        Directory.CreateDirectory(Root);
    }

    public string Combine(params string[] parts)
    {
        // The parts are joined first, so a call with one nested relative path and a call with
        // separate segments give the same result.
        return Path.Combine(Root, Path.Combine(parts));
    }

    public string Write(string relativePath, string text)
    {
        string path = Combine(relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
        return path;
    }

    public void Dispose()
    {
        foreach (string file in Directory.GetFiles(Root, "*", SearchOption.AllDirectories))
        {
            // Attributes are reset first because a read-only file, such as the one RepairerTests
            // creates, would otherwise block the recursive delete.
            File.SetAttributes(file, FileAttributes.Normal);
        }
        Directory.Delete(Root, true);
    }
}
