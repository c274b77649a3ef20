using System;

/// <summary>
/// A signature or delta file is not in the expected format.
/// </summary>
public class PatchFormatException : Exception
{
    public PatchFormatException(string message) : base(message)
    {
    }
}
