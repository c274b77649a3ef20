namespace Launcher.Core
{
    /// <summary>
    /// Marks a definition that reads and writes itself as JSON.
    /// </summary>
    public interface IJsonSerializable
    {
    }
}
