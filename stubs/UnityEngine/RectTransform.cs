// Stand-in for the Unity engine: a UI rectangle, only its upper anchor.
namespace UnityEngine
{
    public class RectTransform
    {
        public Vector2 anchorMax;
    }
}
