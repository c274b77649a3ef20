/*
 * Declares an empty interface that implementers satisfy without adding any members.
 */
namespace Launcher.Core
{
    public interface IUpdater
    {
    }
}
