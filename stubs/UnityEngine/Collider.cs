// Stand-in for Unity's colliders: a node with one can be tapped (NGUI's UICamera hits colliders).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center = Vector3.zero;
    }
}
