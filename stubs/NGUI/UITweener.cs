// Stand-in for NGUI 2.x UITweener, the base of the tweens: the factor runs from 0 to 1 over `duration`
// seconds of simulated time, eased by `method`, once. A tween that ends calls
// eventReceiver.SendMessage(callWhenFinished, this) and switches itself off.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        BounceIn,
    }

    public enum Style
    {
        Once,
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;

    float mFactor = 0f;

    void Update()
    {
        mFactor += ((duration > 0f) ? 1f / duration : 1000f) * Time.deltaTime;
        if (mFactor > 1f)
        {
            mFactor = 1f;
            Sample(mFactor, true);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            }
            // Stays on if a listener above started it again.
            if (mFactor == 1f) enabled = false;
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (method == Method.BounceIn) val = BounceLogic(val);
        OnUpdate(val, isFinished);
    }

    static float BounceLogic(float val)
    {
        if (val < 0.363636f) return 7.5685f * val * val;
        if (val < 0.727272f)
        {
            val -= 0.545454f;
            return 7.5625f * val * val + 0.75f;
        }
        if (val < 0.90909f)
        {
            val -= 0.818181f;
            return 7.5625f * val * val + 0.9375f;
        }
        val -= 0.9545454f;
        return 7.5625f * val * val + 0.984375f;
    }

    /// <summary>Back to the start (from), applied at once.</summary>
    public void Reset()
    {
        mFactor = 0f;
        Sample(mFactor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}
