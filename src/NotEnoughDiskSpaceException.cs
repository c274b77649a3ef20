/*
 * Defines three exception types that report failed updates, and a factory that hands out Version
 * objects through the IVersionFactory interface. Each Create overload passes its arguments
 * straight to the matching Version constructor, and all three parsing methods call the same static
 * Version.Parse, so callers get identical results whichever one they pick.
 */
using System;
using Launcher.Core.Versioning;

public class NotEnoughDiskSpaceException :
    Exception
{
    public long RequiredSpace { get; }

    public long AvailableSpace { get; }

    /// <summary>
    /// Both sizes go into the message and are also kept as properties, so handlers can read the
    /// numbers without parsing text.
    /// </summary>
    public NotEnoughDiskSpaceException(long requiredSpace, long availableSpace) : base(string.Format("Not enough disk space for the update. Required space [{0}], available space [{1}]", requiredSpace, availableSpace))
    {
        RequiredSpace = requiredSpace;
        AvailableSpace = availableSpace;
    }
}

public class IncorrectPackageSizeException : Exception
{
    /// <summary>
    /// No message is passed, so the base Exception default message applies.
    /// </summary>
    public IncorrectPackageSizeException()
    {
    }
}

public class UpdateAbortedException : Exception
{
    public UpdateAbortedException()
    {
    }
}

public sealed class VersionFactory : IVersionFactory
{
    public IVersion Create()
    {
        return new Launcher.Core.Versioning.Version();
    }

    public IVersion Create(int major, int minor, int patch)
    {
        return new Launcher.Core.Versioning.Version(major, minor, patch);
    }

    public IVersion Create(string version)
    {
        return new Launcher.Core.Versioning.Version(version);
    }

    /// <summary>
    /// Builds the result through Version's IVersion constructor rather than returning the argument
    /// itself.
    /// </summary>
    public IVersion Create(IVersion version)
    {
        return new Launcher.Core.Versioning.Version(version);
    }

    /// <summary>
    /// Parse, ParseExact and ParseLenient each forward unchanged to the static Version.Parse.
    /// </summary>
    public IVersion Parse(string text)
    {
        return Launcher.Core.Versioning.Version.Parse(text);
    }

    public IVersion ParseExact(string text)
    {
        return Launcher.Core.Versioning.Version.Parse(text);
    }

    public IVersion ParseLenient(string text)
    {
        return Launcher.Core.Versioning.Version.Parse(text);
    }
}
