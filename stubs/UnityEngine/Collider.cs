// Stand-in for Unity's colliders: only their on/off switch. NGUI's UICamera taps the nodes that have
// an enabled one; the Player's taps do not check for it.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }
}
