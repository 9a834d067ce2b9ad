// Stand-in for NGUI 2.x TweenRotation: turns the local rotation from -> to (Euler angles; the
// stand-in's Quaternion keeps angles, so they are interpolated directly).
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
    }
}
