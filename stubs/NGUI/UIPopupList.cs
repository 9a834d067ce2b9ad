// Stand-in for NGUI 2.x UIPopupList: a list of items and the selected one. A new selection is shown
// on textLabel and sent to onSelectionChange and eventReceiver.SendMessage(functionName, selection);
// at Start the current selection (or the first item) is sent. The list itself is not drawn: a pick
// is made by setting `selection`.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    public delegate void OnSelectionChange(string item);

    public List<string> items = new List<string>();
    public UILabel textLabel;
    public GameObject eventReceiver;
    public string functionName = "OnSelectionChange";
    [System.NonSerialized] public OnSelectionChange onSelectionChange;

    [SerializeField] string mSelectedItem;

    public string selection
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            if (textLabel != null) textLabel.text = value;
            if (onSelectionChange != null) onSelectionChange(mSelectedItem);
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            {
                eventReceiver.SendMessage(functionName, mSelectedItem, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void Start()
    {
        if (string.IsNullOrEmpty(mSelectedItem))
        {
            if (items.Count > 0) selection = items[0];
        }
        else
        {
            string s = mSelectedItem;
            mSelectedItem = null;
            selection = s;
        }
    }
}
