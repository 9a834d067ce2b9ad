/*
 * Reads a key typed into the Input_Key label and sends it to the game server as an
 * MSGC2S_CDKEYACHIEVEMENT message when btn_Get is clicked. Show must run first so that the label
 * is found.
 */
using UnityEngine;

public class UIGiftBag : UIWindow
{
    bool bInit = false;
    private int isGet;

    UILabel uiInput;

    private void InitCompent()
    {
        if (bInit)
        {
            return;
        }

        // The label sits under the Input_Key child and holds the text the player typed.
        uiInput = transform.FindChild("Input_Key/Label").GetComponent<UILabel>();
    }

    public override void Show()
    {
        base.Show();
        InitCompent();
    }

    public override void Hide()
    {
        base.Hide();
    }


    /// <summary>
    /// 点击事件
    /// </summary>
    public override void OnUIEvent(string name, EUIEvent envent)
    {
        switch (envent)
        {
            case EUIEvent.OnClick:
                OnClick(name);
                break;
        }
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    public void OnClick(string name)
    {
        switch (name)
        {
            case "btn_Get":      //点击领取
                GetCDkey();
                break;
        }
    }

    /// <summary>
    /// 申请领取
    /// </summary>
    public void GetCDkey()
    {
        MSGC2S_CDKEYACHIEVEMENT msg = new MSGC2S_CDKEYACHIEVEMENT();
        // Sends the label text as it is, including an empty string. uiInput stays null until Show
        // has run InitCompent.
        msg.szCDKey = uiInput.text;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));

    }

    public void UpdateCDkey(int type)
    {
        isGet = type;
    }
}
