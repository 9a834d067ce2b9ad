// Stand-in for NGUI 2.x's example script SpinWithMouse: a horizontal drag turns `target` (or its own
// object) about the vertical axis.
using UnityEngine;

public class SpinWithMouse : MonoBehaviour
{
    public Transform target;
    public float speed = 1f;

    void OnDrag(Vector2 delta)
    {
        Transform t = target != null ? target : transform;
        t.localEulerAngles += new Vector3(0f, -0.5f * delta.x * speed, 0f);
    }
}
