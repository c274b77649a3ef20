// Stand-in for the Unity engine: the base class of scripts, empty here.
namespace UnityEngine
{
    public class MonoBehaviour
    {
    }
}
