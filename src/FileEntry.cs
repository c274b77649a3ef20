/*
 * Holds a file's name, size, last write time and attributes as a mutable record, with a
 * constructor that copies another entry's values through its properties.
 */
using System;
using System.IO;
public class FileEntry
{
    private string name;
    private long size;
    private DateTime lastWriteTime;
    private FileAttributes attributes;
    public long Size{ get{ return size; } set{ size = value; } }
    /// <summary>
    /// Reading source.Name throws NullReferenceException when source is null, so callers must pass
    /// an existing entry.
    /// </summary>
    public FileEntry(FileEntry source)
    {
        Name = source.Name;
        Size = source.Size;
        LastWriteTime = source.LastWriteTime;
        Attributes = source.Attributes;
    }
    public DateTime LastWriteTime{ get{ return lastWriteTime; } set{ lastWriteTime = value; } }
    public string Name{ get{ return name; } set{ name = value; } }
    public FileAttributes Attributes{ get{ return attributes; } set{ attributes = value; } }
    public FileEntry() {}
}
