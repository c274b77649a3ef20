using System;
using System.Security.Cryptography;

/// <summary>
/// The hash algorithms and rolling checksums that signature and delta files may name.
/// </summary>
internal static class SupportedAlgorithms
{
    public static class Hashing
    {
        public static IHashAlgorithm Default()
        {
            // Each call builds a new SHA1 instance, so no hash state is shared between callers.
            return new NamedHashAlgorithm("SHA1", SHA1.Create());
        }

        public static IHashAlgorithm Create(string name)
        {
            // The match is ordinal and case-sensitive, so "sha1" throws NotSupportedException.
            if (name == "SHA1")
            {
                return Default();
            }
            throw new NotSupportedException(string.Format("Unknown hash algorithm: {0}", name));
        }
    }

    public static class Checksum
    {
        public static IRollingChecksum Default()
        {
            return new ChecksumCalculator();
        }

        public static IRollingChecksum Create(string name)
        {
            // Only the exact text "Adler32" is accepted. Null or any other name throws.
            if (name == "Adler32")
            {
                return Default();
            }
            throw new NotSupportedException(string.Format("Unknown rolling checksum algorithm: {0}", name));
        }
    }
}
