// Stand-in for NGUI 2.x UISlider: a value from 0 to 1. A change (and the first value, at Start) is
// sent to eventReceiver.SendMessage(functionName, value).
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";

    [SerializeField] float rawValue = 1f;

    public float sliderValue
    {
        get { return rawValue; }
        set { Set(value, false); }
    }

    void Start()
    {
        Set(rawValue, true);
    }

    void Set(float input, bool force)
    {
        float val = Mathf.Clamp01(input);
        if (val < 0.001f) val = 0f;
        float before = rawValue;
        rawValue = val;
        if (force || before != val)
        {
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            {
                eventReceiver.SendMessage(functionName, val, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
