// Stand-in for NGUI 2.x UILabel: holds its text (colour through UIWidget).
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";

    /// <summary>As in NGUI, null is kept as an empty text.</summary>
    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}
