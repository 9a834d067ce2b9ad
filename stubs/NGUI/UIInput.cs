// Stand-in for NGUI 2.x UIInput: the typed text, shown on its label (the prompt, SetDefaultText, while
// the text is empty). Typing arrives as UICamera sends it, OnInput(chars): backspace removes a
// character, Enter submits through eventReceiver.SendMessage(functionName), other characters are added.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public GameObject eventReceiver;
    public string functionName = "OnSubmit";

    [SerializeField] string mText = "";
    [SerializeField] string mDefaultText = "";
    [SerializeField] bool mDoInit = true;

    public string text
    {
        get
        {
            Init();
            return mText;
        }
        set
        {
            Init();
            mText = value;
            UpdateLabel();
        }
    }

    /// <summary>
    /// Project addition: sets the prompt shown while the text is empty (at first, the label's own
    /// text), as NGUI's defaultText does.
    /// </summary>
    public void SetDefaultText(string value)
    {
        Init();
        if (label != null && label.text == mDefaultText) label.text = value;
        mDefaultText = value;
    }

    void Init()
    {
        if (!mDoInit) return;
        mDoInit = false;
        if (label == null)
        {
            UILabel[] labels = GetComponentsInChildren<UILabel>(true);
            if (labels.Length > 0) label = labels[0];
        }
        // NGUI switches an input with no label off; here it still holds its text.
        if (label != null) mDefaultText = label.text;
    }

    void UpdateLabel()
    {
        if (label != null) label.text = string.IsNullOrEmpty(mText) ? mDefaultText : mText;
    }

    void OnInput(string input)
    {
        Init();
        if (!enabled || !NGUITools.GetActive(gameObject)) return;
        foreach (char c in input)
        {
            if (c == '\b')
            {
                if (!string.IsNullOrEmpty(mText)) mText = mText.Substring(0, mText.Length - 1);
            }
            else if (c == '\r' || c == '\n')
            {
                UpdateLabel();
                if (eventReceiver == null) eventReceiver = gameObject;
                eventReceiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
                return;
            }
            else if (c >= ' ')
            {
                mText += c;
            }
        }
        UpdateLabel();
    }
}
