/// <summary>
/// Receives a signature: first its metadata, then one call per block.
/// </summary>
internal interface ISignatureWriter
{
    void WriteMetadata(IHashAlgorithm hashAlgorithm, IRollingChecksum rollingChecksum, byte[] fileHash);

    void WriteChunk(ChunkSignature chunk);
}
