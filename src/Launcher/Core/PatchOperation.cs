namespace Launcher.Core
{
    /// <summary>
    /// What a patch or updater entry does to its file; stored as its number.
    /// </summary>
    public enum PatchOperation
    {
    }
}
