using System.IO;

/// <summary>
/// Writes a delta file through one BinaryWriter.
/// </summary>
internal abstract class VVWWVVVWWVWWVVVWWVWVWVVVVVWVVVVVVWVWVVVVWVVWVWV
{
    protected readonly BinaryWriter VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV;

    protected VVWWVVVWWVWWVVVWWVWVWVVVVVWVVVVVVWVWVVVVWVVWVWV(Stream output)
    {
        VVWWVWVVWVWVVWVWWWWWWWVWWWWVVVWVWWVWWWWWWVWWVWV = new BinaryWriter(output);
    }
}
