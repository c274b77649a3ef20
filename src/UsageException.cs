using System;

/// <summary>
/// A value given by the caller is out of its allowed range.
/// </summary>
public class UsageException : Exception
{
    public UsageException(string message) : base(message)
    {
    }
}
