// Stand-in for Unity's trigger colliders: the stand-in world compares enabled boxes each frame and sends the trigger messages.
namespace UnityEngine
{
    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }
}
