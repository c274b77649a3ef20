/*
 * Declares an empty public class that has no members.
 */
namespace CalviTor.Patch.Launcher
{
    public class LauncherBase
    {
    }
}
