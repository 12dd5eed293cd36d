// Stand-in for Unity's BoxCollider: the area that takes a tap; nothing is hit-tested, it only
// keeps whether it is enabled.
namespace UnityEngine
{
    public class BoxCollider : Behaviour
    {
    }
}
