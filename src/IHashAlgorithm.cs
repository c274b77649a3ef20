using System.IO;

/// <summary>
/// A strong hash with the name a signature or delta file records it under.
/// </summary>
public interface IHashAlgorithm
{
    string Id { get; }

    int RecordDataLength { get; }

    byte[] HashStream1(Stream stream);

    byte[] HashBuffer1(byte[] buffer, int offset, int count);
}
