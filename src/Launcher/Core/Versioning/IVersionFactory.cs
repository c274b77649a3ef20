namespace Launcher.Core.Versioning
{
    /// <summary>
    /// Creates IVersion values from parts, from text, or from another version.
    /// </summary>
    public interface IVersionFactory
    {
        IVersion Create();
        IVersion Create(int major, int minor, int patch);
        IVersion Create(string version);
        IVersion Create(IVersion version);
        IVersion Parse(string text);
        IVersion ParseExact(string text);
        IVersion ParseLenient(string text);
    }
}
