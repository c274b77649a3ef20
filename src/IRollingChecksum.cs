/// <summary>
/// A checksum over a block of bytes, with the name a signature file records it under.
/// </summary>
public interface IRollingChecksum
{
    string Id { get; }

    uint ComputeChecksum(byte[] data, int offset, int count);
}
