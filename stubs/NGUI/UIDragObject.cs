// Stand-in for NGUI 2.x UIDragObject: dragging its object moves `target` by the drag (times scale).
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
    public Transform target;
    public Vector3 scale = Vector3.one;

    void OnDrag(Vector2 delta)
    {
        if (enabled && NGUITools.GetActive(gameObject) && target != null)
        {
            target.localPosition += Vector3.Scale(delta, scale);
        }
    }
}
