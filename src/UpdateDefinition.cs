using System.Collections.Generic;

/// <summary>
/// A signature file as read back: its algorithms and its blocks in file order.
/// </summary>
internal sealed class UpdateDefinition
{
    public IHashAlgorithm HashAlgorithm { get; }

    public IRollingChecksum RollingChecksum { get; }

    public List<ChunkSignature> LocalFilesFromPreviousUpdateQueue { get; } = new List<ChunkSignature>();

    public UpdateDefinition(IHashAlgorithm hashAlgorithm, IRollingChecksum rollingChecksum)
    {
        HashAlgorithm = hashAlgorithm;
        RollingChecksum = rollingChecksum;
    }
}
