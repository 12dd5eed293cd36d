// Stand-in for Unity's BoxCollider: only its switch; there is no physics.
namespace UnityEngine
{
    public class BoxCollider : Behaviour
    {
    }
}
