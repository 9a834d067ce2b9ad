/*
 * A small info window: Btn_GoSkyFloor sends an arena list request to the server, and Btn_CloseInfo
 * hides the window.
 */
using UnityEngine;

public class UISkyInfo : UIWindow
{
    private UILabel Label_Info;

    public override void Show()
    {
        // The label is looked up again on every Show, not cached once.
        this.Label_Info = base.transform.FindChild("Label_Info").GetComponent<UILabel>();
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void OnUIEvent(string name, EUIEvent envent)
    {
        EUIEvent eUIEvent = envent;
        if (eUIEvent <= EUIEvent.Released)
        {
            this.Onclick(name);
        }
    }

    private void Onclick(string name)
    {
        if (name != null)
        {
            if (name == "Btn_GoSkyFloor")
            {
                // The request is sent with no fields set, and the window stays open.
                MSGC2S_QUESTARENALIST value = new MSGC2S_QUESTARENALIST();
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(value));
                return;
            }
            if (name == "Btn_CloseInfo")
            {
                this.Hide();
                return;
            }
        }
    }

    public override EUIType GetUIType()
    {
        return EUIType.UISkyInfo;
    }
}
