using UnityEngine;

/// <summary>
/// The update notice: child "Label" (UILabel) shows the text of data table "Notice"; "Btn_Close"
/// closes it.
/// </summary>
public class UINotice : UIWindow
{
    public override void Show()
    {
        TextAsset notice = (TextAsset)Resources.Load("Notice");
        transform.FindChild("Label").GetComponent<UILabel>().text = notice.text;
        base.Show();
    }

    public override void OnUIEvent(string name, EUIEvent envent)
    {
        if (envent == EUIEvent.OnClick && name == "Btn_Close")
        {
            Hide();
        }
    }
}
