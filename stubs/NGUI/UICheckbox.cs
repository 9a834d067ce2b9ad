// Stand-in for NGUI 2.x UICheckbox: a check state with radio groups (radioButtonRoot). A change is
// sent to eventReceiver.SendMessage(functionName, isChecked); a click toggles it, and a radio box
// only turns on. NeedSetTrue is the project's own addition (see below).
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    public bool startsChecked = true;
    public Transform radioButtonRoot;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";

    /// <summary>
    /// Project addition: turns this box on at its next update, once every box of its radio group has
    /// started and applied its own startsChecked, so the window's choice is the one that stays on.
    /// </summary>
    public bool NeedSetTrue;

    [SerializeField] bool mChecked = true;
    bool mStarted = false;

    /// <summary>Before Start any value is taken; after it a radio box can only be turned on.</summary>
    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            if (radioButtonRoot == null || value || !mStarted) Set(value);
        }
    }

    void Start()
    {
        if (eventReceiver == null) eventReceiver = gameObject;
        mChecked = !startsChecked;
        mStarted = true;
        Set(startsChecked);
    }

    void Update()
    {
        if (NeedSetTrue)
        {
            NeedSetTrue = false;
            isChecked = true;
        }
    }

    void OnClick()
    {
        if (enabled) isChecked = !isChecked;
    }

    void Set(bool state)
    {
        if (!mStarted)
        {
            mChecked = state;
            startsChecked = state;
        }
        else if (mChecked != state)
        {
            if (radioButtonRoot != null && state)
            {
                foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
                {
                    if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
                }
            }
            mChecked = state;
            // Kept with the state so that a copy of a started box starts as the box stands.
            startsChecked = state;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            {
                eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
