/*
 * Lets the player type a suggestion, sends it to the game server and shows tips for the outcome.
 * Show runs Init to find the input once and clear it. Clicks are routed through _OnClick, and the
 * server's reply comes back through SendResult.
 */
using ProtoBuf;

public class UIFeedBack : UIWindow
{
    bool bInit = false;

    UIInput ContentInput;
    private void Init()
    {
        // The child lookup runs only on the first call, but the text is cleared on every call, so
        // each opening starts empty.
        if (!bInit)
        {
            ContentInput = transform.FindChild("ContentInput").GetComponent<UIInput>();
        }
        ContentInput.text = string.Empty;
        bInit = true;
    }

    public override void Show()
    {
        Init();
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void OnUIEvent(string name, EUIEvent envent)
    {
        switch (envent)
        {
            case EUIEvent.OnClick:
                _OnClick(name);
                break;
        }
    }

    private void _OnClick(string name)
    {
        switch (name)
        {
            case "BtnClose":
                Hide();
                break;
            case "BtnSend":
                if (!ContentInput.text.Equals(string.Empty))
                {
                    string str = ContentInput.text;
                    EventLogSuggest msg = new EventLogSuggest();
                    msg.uid = UnitySingleton<PlayerManager>.Instance.GetMainUserID();
                    msg.num = str.Length;
                    // The text is sent as one single-character string per UTF-16 unit. For
                    // example, "hi!" gives num 3 and data "h", "i", "!".
                    msg.data = new string[msg.num];
                    for (int i = 0; i < msg.num; i++)
                    {
                        msg.data[i] = str.Substring(i, 1);
                    }
                    UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize(msg));
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(0,UnitySingleton<DataManager>.Instance.GetString(160139));
                }
                break;
            case "BtnLinkAdr":
                break;
            case "BtnLinkBBS":
                break;
        }
    }

    public void SendResult(EventLogSuggestResult info)
    {
        // A result of 0 clears the input and shows tip 160143; any other result leaves the typed
        // text in place.
        if (info.result == 0)
        {
            ContentInput.text = string.Empty;
            UnitySingleton<UIManager>.Instance.ShowTip(0, UnitySingleton<DataManager>.Instance.GetString(160143));
        }
    }
}
