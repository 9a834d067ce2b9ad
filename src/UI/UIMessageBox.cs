using UnityEngine;

/// <summary>
/// 提示框 (UIManager.CreateTip): a notice has only OK, a question has OK and Cancel; either button
/// closes the box and answers the window that asked through its OnMessageBox(id, button).
/// </summary>
public class UIMessageBox : UIWindow
{
    bool bInit = false;
    UILabel labText;
    GameObject btnCancel;
    int tipID;
    UIWindow answerTo;

    void InitCompent()
    {
        if (bInit) return;
        bInit = true;
        labText = transform.FindChild("Label_Text").GetComponent<UILabel>();
        btnCancel = transform.FindChild("Btn_Cancel").gameObject;
    }

    public void ShowTip(bool bOnlyOK, int id, string text, UIWindow window)
    {
        InitCompent();
        tipID = id;
        answerTo = window;
        labText.text = text;
        btnCancel.SetActive(!bOnlyOK);
        Show();
    }

    public override void OnUIEvent(string name, EUIEvent envent)
    {
        if (envent != EUIEvent.OnClick) return;
        switch (name)
        {
            case "Btn_OK":
                Answer(EBtnType.OK);
                break;
            case "Btn_Cancel":
                Answer(EBtnType.Cancel);
                break;
        }
    }

    void Answer(EBtnType btnType)
    {
        Hide();
        if (answerTo != null)
        {
            answerTo.OnMessageBox(tipID, btnType);
        }
    }
}
