// Stand-in for NGUI 2.x SpringPanel: springs its panel's local position to `target` over time and
// switches itself off on arrival.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    float mThreshold = 0f;

    void Update()
    {
        Transform t = transform;
        if (mThreshold == 0f) mThreshold = (target - t.localPosition).magnitude * 0.005f;
        Vector3 after = NGUIMath.SpringLerp(t.localPosition, target, strength, Time.deltaTime);
        if (mThreshold >= (after - target).magnitude)
        {
            after = target;
            enabled = false;
        }
        t.localPosition = after;
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        if (!sp.enabled)
        {
            sp.mThreshold = 0f;
            sp.enabled = true;
        }
        return sp;
    }
}
