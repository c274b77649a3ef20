using System.IO;

/// <summary>
/// Reads a delta file through one BinaryReader: its header (the hash algorithm and the new file's
/// expected hash), read once, then its commands.
/// </summary>
public abstract class VVWWWWWWVWVVWVVWWWWWWWVWWWWWVVWVWWWVWWVVVWWVWWV
{
    protected readonly BinaryReader WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV;
    protected readonly IProgressReporter WWWVWWWVWWVVVWWVVVVWVVWVVWWWVVWVWWWVWVVVVVVWVWW;
    /// <summary>
    /// Set once the header has been read and checked.
    /// </summary>
    protected bool VWVVVWWVWWVVVWWVWVWWWVWWWVVVWWVWWWVWWWVVVVWVWWW;
    /// <summary>
    /// The new file's expected hash, from the header.
    /// </summary>
    protected byte[] VWWWWVVWWWVVWWVWVWWVWVVVWWWVVVVWVWWVVVWVWWVVVVV;
    /// <summary>
    /// The hash algorithm the header names.
    /// </summary>
    protected IHashAlgorithm WWVVWWWWWVVWVWVVVVWWWWWWWWWVWVVWWWWVWVVWVVWWVVW;

    protected VVWWWWWWVWVVWVVWWWWWWWVWWWWWVVWVWWWVWWVVVWWVWWV(Stream deltaStream, IProgressReporter progressReporter)
    {
        WVWVVWVVVVVWVWWWVWVVVWWWWWVVVWVWVWWWVWVWWVVWVWV = new BinaryReader(deltaStream);
        WWWVWWWVWWVVVWWVVVVWVVWVVWWWVVWVWWWVWVVVVVVWVWW = progressReporter;
    }
}
