// Stand-in for NGUI 2.x TweenAlpha: fades the UIPanel on its object from -> to.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.alpha = from * (1f - factor) + to * factor;
    }
}
