/*
 * Pairs a HashAlgorithm with a string name and exposes both through many thin public methods. The
 * constructor stores the name through the private Id setter, and the Id getter and every GetName
 * method read back that one field. The HashStream methods hash a stream from its current position
 * onward, and the HashBuffer methods hash a slice of an array. RecordDataLength and the
 * GetHashSizePart methods divide the algorithm's HashSize, which is in bits, by a fixed integer.
 * All hashing and size queries go through the single stored algorithm instance, and nothing here
 * disposes it.
 */
using System.IO;
using System.Security.Cryptography;

internal sealed class NamedHashAlgorithm : IHashAlgorithm
{
    /// <summary>
    /// Set only by the constructor and never replaced. A null argument is stored as given, and each
    /// hashing or size call then fails with NullReferenceException.
    /// </summary>
    private readonly HashAlgorithm hashAlgorithm;

    /// <summary>
    /// The constructor writes this field through Id, and the private SetName methods also write it.
    /// The Id getter and every GetName method return it unchanged.
    /// </summary>
    private string name;

    public byte[] HashStream1(Stream stream)
    {
        // ComputeHash reads from the stream's current position until the stream reports its end. A
        // stream that has already been read to the end therefore yields the hash of empty input.
        return hashAlgorithm.ComputeHash(stream);
    }

    public byte[] HashStream2(Stream stream)
    {
        return hashAlgorithm.ComputeHash(stream);
    }

    private void SetName1(string value)
    {
        name = value;
    }

    public string GetName1()
    {
        return name;
    }

    private void SetName2(string value)
    {
        name = value;
    }

    public byte[] HashBuffer1(byte[] buffer, int offset, int count)
    {
        // Hashes count bytes starting at offset. A null buffer, or a range that runs past the end
        // of the array, throws rather than being truncated.
        return hashAlgorithm.ComputeHash(buffer,
            offset, count);
    }

    public int GetHashSizePart1()
    {
        // Integer division truncates, so a 256-bit hash gives 256 / 5 = 51, not 51.2.
        return hashAlgorithm.HashSize / 5;
    }

    public byte[] HashStream3(Stream stream)
    {
        return hashAlgorithm.ComputeHash(stream);
    }

    public byte[] HashStream4(Stream stream)
    {
        return hashAlgorithm.ComputeHash(stream);
    }

    public byte[] HashStream5(Stream stream)
    {
        return hashAlgorithm.ComputeHash(stream);
    }

    /// <summary>
    /// This gives the same result as RecordDataLength. Both divide the bit size by 8.
    /// </summary>
    public int GetHashSizePart2()
    {
        // For a 256-bit algorithm this returns 32.
        return hashAlgorithm.HashSize / 8;
    }

    public string GetName2()
    {
        return name;
    }

    public byte[] HashStream6(Stream stream)
    {
        return hashAlgorithm.ComputeHash(stream);
    }

    public NamedHashAlgorithm(string name,
        HashAlgorithm hashAlgorithm)
    {
        // Assigning through Id writes the name field before any getter can run. The readonly
        // algorithm field can be set only here.
        Id = name;
        this.hashAlgorithm = hashAlgorithm;
    }

    public byte[] HashBuffer2(byte[] buffer,
        int offset, int count)
    {
        return hashAlgorithm.ComputeHash(buffer,
            offset, count);
    }

    public string GetName3()
    {
        return name;
    }

    public string GetName4()
    {
        return name;
    }

    public byte[] HashStream7(Stream stream)
    {
        return hashAlgorithm.ComputeHash(stream);
    }

    public string GetName5()
    {
        return name;
    }

    public string GetName6()
    {
        return name;
    }

    public string GetName7()
    {
        return name;
    }

    public string GetName8()
    {
        return name;
    }

    /// <summary>
    /// The setter is private, so outside code can read the name but cannot change it after
    /// construction.
    /// </summary>
    public string Id
    {
        get { return name; }
        private set { name = value; }
    }

    private void SetName3(string value)
    {
        name = value;
    }

    public byte[] HashBuffer3(byte[] buffer,
        int offset, int count)
    {
        return hashAlgorithm.ComputeHash(buffer,
            offset, count);
    }

    public byte[] HashStream8(Stream stream)
    {
        return hashAlgorithm.ComputeHash(stream);
    }

    public byte[] HashBuffer4(byte[] buffer,
        int offset, int count)
    {
        return hashAlgorithm.ComputeHash(buffer,
            offset, count);
    }

    public int GetHashSizePart3()
    {
        // Dividing by 1 returns HashSize unchanged, still in bits, for example 256 for a 256-bit
        // algorithm.
        return hashAlgorithm.HashSize / 1;
    }

    public byte[] HashBuffer5(byte[] buffer,
        int offset, int count)
    {
        return hashAlgorithm.ComputeHash(buffer,
            offset, count);
    }

    private void SetName4(string value)
    {
        name = value;
    }

    public string GetName9()
    {
        return name;
    }

    public byte[] HashStream9(Stream stream)
    {
        return hashAlgorithm.ComputeHash(stream);
    }

    private void SetName5(string value)
    {
        name = value;
    }

    public byte[] HashBuffer6(byte[] buffer,
        int offset, int count)
    {
        return hashAlgorithm.ComputeHash(buffer,
            offset, count);
    }

    public int GetHashSizePart4()
    {
        // For a 256-bit algorithm this returns 128.
        return hashAlgorithm.HashSize / 2;
    }

    public int GetHashSizePart5()
    {
        // For a 256-bit algorithm, 256 / 3 truncates to 85.
        return hashAlgorithm.HashSize / 3;
    }

    private void SetName6(string value)
    {
        name = value;
    }

    public byte[] HashStream10(Stream stream)
    {
        return hashAlgorithm.ComputeHash(stream);
    }

    public string GetName10()
    {
        return name;
    }

    public byte[] HashBuffer7(byte[] buffer,
        int offset, int count)
    {
        return hashAlgorithm.ComputeHash(buffer,
            offset, count);
    }

    public byte[] HashBuffer8(byte[] buffer,
        int offset, int count)
    {
        return hashAlgorithm.ComputeHash(buffer,
            offset, count);
    }

    private void SetName7(string value)
    {
        name = value;
    }

    public int RecordDataLength
    {
        // Converts the bit size to whole bytes, for example 160 bits to 20 bytes. Any remainder
        // bits are dropped by integer division.
        get { return hashAlgorithm.HashSize / 8; }
    }

    public byte[] HashStream11(Stream stream)
    {
        return hashAlgorithm.ComputeHash(stream);
    }

    public string GetName11()
    {
        return name;
    }

    public byte[] HashBuffer9(byte[] buffer,
        int offset, int count)
    {
        return hashAlgorithm.ComputeHash(buffer,
            offset, count);
    }

    private void SetName8(string value)
    {
        name = value;
    }

    private void SetName9(string value)
    {
        name = value;
    }

    public string GetName12()
    {
        return name;
    }

    public byte[] HashStream12(Stream stream)
    {
        return hashAlgorithm.ComputeHash(stream);
    }

    private void SetName10(string value)
    {
        name = value;
    }

    public int GetHashSizePart6()
    {
        // For a 256-bit algorithm, 256 / 6 truncates to 42.
        return hashAlgorithm.HashSize / 6;
    }

    public int GetHashSizePart7()
    {
        int divisor = 8;
        // Gives the same value as RecordDataLength, with the divisor held in a local variable.
        return hashAlgorithm.HashSize / divisor;
    }

    private void SetName11(string value)
    {
        name = value;
    }

    public int GetHashSizePart8()
    {
        // For a 256-bit algorithm this returns 64.
        return hashAlgorithm.HashSize / 4;
    }

    public byte[] HashBuffer10(byte[] buffer,
        int offset, int count)
    {
        return hashAlgorithm.ComputeHash(buffer,
            offset, count);
    }

    public string GetName13()
    {
        return name;
    }

    private void SetName12(string value)
    {
        name = value;
    }

    public string GetName14()
    {
        return name;
    }

    public byte[] HashStream13(Stream stream)
    {
        return hashAlgorithm.ComputeHash(stream);
    }

    public string GetName15()
    {
        return name;
    }

    public int GetHashSizePart9()
    {
        return hashAlgorithm.HashSize / 4;
    }

    public int GetHashSizePart10()
    {
        int divisor = 8;
        return hashAlgorithm.HashSize / divisor;
    }

    public byte[] HashStream14(Stream stream)
    {
        return hashAlgorithm.ComputeHash(stream);
    }

    public byte[] HashStream15(Stream stream)
    {
        return hashAlgorithm.ComputeHash(stream);
    }

    public string GetName16()
    {
        return name;
    }

    public byte[] HashBuffer11(byte[] buffer,
        int offset, int count)
    {
        return hashAlgorithm.ComputeHash(buffer,
            offset, count);
    }

    public byte[] HashStream16(Stream stream)
    {
        return hashAlgorithm.ComputeHash(stream);
    }

    private void SetName13(string value)
    {
        name = value;
    }

    public int GetHashSizePart11()
    {
        return hashAlgorithm.HashSize / 3;
    }

    public string GetName17()
    {
        return name;
    }

    private void SetName14(string value)
    {
        name = value;
    }

    public byte[] HashBuffer12(byte[] buffer,
        int offset, int count)
    {
        return hashAlgorithm.ComputeHash(buffer,
            offset, count);
    }

    private void SetName15(string value)
    {
        name = value;
    }

    public int GetHashSizePart12()
    {
        return hashAlgorithm.HashSize / 3;
    }

    public string GetName18()
    {
        return name;
    }

    public string GetName19()
    {
        return name;
    }

    private void SetName16(string value)
    {
        name = value;
    }

    public int GetHashSizePart13()
    {
        // For a 256-bit algorithm, 256 / 7 truncates to 36.
        return hashAlgorithm.HashSize / 7;
    }

    public string GetName20()
    {
        return name;
    }

    public string GetName21()
    {
        return name;
    }

    public string GetName22()
    {
        return name;
    }

    public int GetHashSizePart14()
    {
        return hashAlgorithm.HashSize / 5;
    }

    public byte[] HashBuffer13(byte[] buffer,
        int offset, int count)
    {
        return hashAlgorithm.ComputeHash(buffer,
            offset, count);
    }

    public string GetName23()
    {
        return name;
    }

    public byte[] HashBuffer14(byte[] buffer,
        int offset, int count)
    {
        return hashAlgorithm.ComputeHash(buffer,
            offset, count);
    }

    private void SetName17(string value)
    {
        name = value;
    }

    public byte[] HashStream17(Stream stream)
    {
        return hashAlgorithm.ComputeHash(stream);
    }

    public byte[] HashBuffer15(byte[] buffer,
        int offset, int count)
    {
        return hashAlgorithm.ComputeHash(buffer,
            offset, count);
    }

    public string GetName24()
    {
        return name;
    }

    public byte[] HashBuffer16(byte[] buffer,
        int offset, int count)
    {
        return hashAlgorithm.ComputeHash(buffer,
            offset, count);
    }

    public byte[] HashStream18(Stream stream)
    {
        return hashAlgorithm.ComputeHash(stream);
    }

    public int GetHashSizePart15()
    {
        return hashAlgorithm.HashSize / 3;
    }

    public byte[] HashBuffer17(byte[] buffer,
        int offset, int count)
    {
        return hashAlgorithm.ComputeHash(buffer,
            offset, count);
    }

    private void SetName18(string value)
    {
        name = value;
    }

    private void SetName19(string value)
    {
        name = value;
    }

    public byte[] HashBuffer18(byte[] buffer,
        int offset, int count)
    {
        return hashAlgorithm.ComputeHash(buffer,
            offset, count);
    }

    public int GetHashSizePart16()
    {
        // Matches GetHashSizePart6, so a 256-bit algorithm again gives 42.
        return hashAlgorithm.HashSize / 6;
    }

    private void SetName20(string value)
    {
        name = value;
    }

    public byte[] HashBuffer19(byte[] buffer,
        int offset, int count)
    {
        return hashAlgorithm.ComputeHash(buffer,
            offset, count);
    }

    public byte[] HashStream19(Stream stream)
    {
        // The stream is left positioned after the data that was read. This method neither rewinds
        // nor closes it, so hashing the same stream again requires the caller to reset its
        // position.
        return hashAlgorithm.ComputeHash(stream);
    }

    public string GetName25()
    {
        // Returns whatever the constructor stored, including null if null was passed as the name.
        return name;
    }
}
