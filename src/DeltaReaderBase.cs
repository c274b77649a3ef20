using System.IO;

/// <summary>
/// Reads a delta file through one BinaryReader: its header (the hash algorithm and the new file's
/// expected hash), read once, then its commands.
/// </summary>
public abstract class DeltaReaderBase
{
    protected readonly BinaryReader binaryReader;
    protected readonly IProgressReporter readProgress;
    /// <summary>
    /// Set once the header has been read and checked.
    /// </summary>
    protected bool headerRead;
    /// <summary>
    /// The new file's expected hash, from the header.
    /// </summary>
    protected byte[] expectedHash;
    /// <summary>
    /// The hash algorithm the header names.
    /// </summary>
    protected IHashAlgorithm headerAlgorithm;

    protected DeltaReaderBase(Stream deltaStream, IProgressReporter progressReporter)
    {
        binaryReader = new BinaryReader(deltaStream);
        readProgress = progressReporter;
    }
}
