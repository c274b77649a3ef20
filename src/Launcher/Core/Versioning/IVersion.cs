namespace Launcher.Core.Versioning
{
    /// <summary>
    /// Declares no members, so any type can implement it as a marker.
    /// </summary>
    public interface IVersion
    {
    }
}
