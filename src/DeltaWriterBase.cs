using System.IO;

/// <summary>
/// Writes a delta file through one BinaryWriter.
/// </summary>
internal abstract class DeltaWriterBase
{
    protected readonly BinaryWriter binaryWriter;

    protected DeltaWriterBase(Stream output)
    {
        binaryWriter = new BinaryWriter(output);
    }
}
