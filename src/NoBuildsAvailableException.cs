using System;

/// <summary>
/// Declares no constructors, so only the implicit parameterless one exists.
/// </summary>
public class NoBuildsAvailableException : Exception
{
}
