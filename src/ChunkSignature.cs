/// <summary>
/// One block of a signature: where it starts, its length, its rolling checksum and strong hash.
/// </summary>
public class ChunkSignature
{
    public long StartOffset;
    public short Length;
    public uint RollingChecksum;
    public byte[] Hash;
}
