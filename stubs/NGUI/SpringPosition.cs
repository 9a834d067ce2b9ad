// Stand-in for NGUI 2.x SpringPosition: springs its object's local position to `target` over time
// and switches itself off on arrival.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    float mThreshold = 0f;

    void Update()
    {
        Transform t = transform;
        if (mThreshold == 0f) mThreshold = (target - t.localPosition).magnitude * 0.001f;
        t.localPosition = NGUIMath.SpringLerp(t.localPosition, target, strength, Time.deltaTime);
        if (mThreshold >= (target - t.localPosition).magnitude)
        {
            t.localPosition = target;
            enabled = false;
        }
    }
}
