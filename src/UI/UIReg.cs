using System;
using UnityEngine;

/// <summary>
/// 注册界面: btn_Register registers the typed account with the login server (the login request
/// with GameApp.nowIsReg); on success the new account is remembered and logged in. btn_RegReturn is
/// handled by UILoginController.
/// </summary>
public class UIReg : UIWindow
{
    private UIInput inputID;
    private UIInput inputKey;

    public override void Show()
    {
        base.Show();
        if (inputID != null)
            return;
        inputID = transform.FindChild("Input_ID").GetComponent<UIInput>();
        inputKey = transform.FindChild("Input_Key").GetComponent<UIInput>();
    }

    public override void OnUIEvent(String name, EUIEvent envent)
    {
        if (envent == EUIEvent.OnClick && name == "btn_Register")
        {
            Register();
        }
    }

    /// <summary>
    /// Both fields are needed, and the NetManager send state blocks a second request as on the
    /// login window.
    /// </summary>
    void Register()
    {
        if (string.IsNullOrEmpty(inputID.text) || string.IsNullOrEmpty(inputKey.text))
        {
            UnitySingleton<UIManager>.Instance.CreateTip(true, 110314);
            return;
        }
        if (UnitySingleton<NetManager>.Instance.GetSendState())
        {
            UnitySingleton<UIManager>.Instance.CreateTip(true, 100434);
            return;
        }
        UnitySingleton<NetManager>.Instance.SetSendState();
        GameApp app = UnitySingleton<GameApp>.Instance;
        app.nowIsReg = true;
        app.regAcc = inputID.text;
        app.regPW = inputKey.text;
        app.bFastLogin = false;
        app.CurNetType = 1;
        StartCoroutine(UnitySingleton<NetManager>.Instance.LoginLoginServer(app.regAcc, app.regPW, 1));
    }
}
