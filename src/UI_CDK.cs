/*
 * Code-exchange panel: Show clears the input, and a click on btn_Exchange sends the typed text to
 * the game server as an MSGC2S_CHECKCARD message.
 */
using UnityEngine;
using System;


/// <summary>
/// CDK
/// </summary>
public class UI_CDK : UIWindow
{
    bool bInit = false;

    UIInput CDKLable;

    private void InitCompent()
    {
        if (!bInit)
        {
            CDKLable = transform.FindChild("Input").GetComponent<UIInput>();
            bInit = true;
        }
    }

    public override void Show()
    {
        base.Show();
        InitCompent();
        // Cleared on every Show, so a typed code does not survive switching tabs in UIExercise.
        CDKLable.text = string.Empty;
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// 事件
    /// </summary>
    /// <param name="name"></param>
    /// <param name="envent"></param>
    public override void OnUIEvent(string name, EUIEvent envent)
    {
        if (envent.Equals(EUIEvent.OnClick))
        {
            switch (name)
            {
                case "btn_Exchange":
                    //领取CDK
                    MSGC2S_CHECKCARD msg = new MSGC2S_CHECKCARD();
                    // A NUL character is appended to the input text before the message is
                    // serialized and sent.
                    msg.szCard = CDKLable.text + "\0";
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                    break;
            }
        }
    }
}
