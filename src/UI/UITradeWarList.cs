using UnityEngine;

/// <summary>
/// The governor's family members (DataManager.tradeMemberList), inside UITradeWar at "UITradeList":
/// one row per member in "Panel/Grid", cloned from template "Item_Member" (child "NameLabel") and
/// named "Member_" + list index. While the governor is appointing a post (UITradeWar.GetJobPos), a
/// click on a row gives that member the post; "Btn_Close" gives up the appointment.
/// </summary>
public class UITradeWarList : UIWindow
{
    const byte GovernorJob = 1;

    bool bInit = false;
    UITradeWar tradeWar;
    UIGrid grid;
    GameObject objItem;

    void InitCompent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        tradeWar = NGUITools.FindInParents<UITradeWar>(gameObject);
        grid = transform.FindChild("Panel/Grid").GetComponent<UIGrid>();
        objItem = transform.FindChild("Item_Member").gameObject;
        objItem.SetActive(false);
    }

    public override void Show()
    {
        InitCompent();
        base.Show();
        UpdateTradeMember();
    }

    public bool IsShowUI()
    {
        return showWindow;
    }

    public void UpdateTradeMember()
    {
        InitCompent();
        GridItems.Clear(grid);
        for (int i = 0; i < UnitySingleton<DataManager>.Instance.tradeMemberList.Count; i++)
        {
            GameObject obj = GridItems.Add(objItem, grid, "Member_" + i.ToString());
            obj.transform.FindChild("NameLabel").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.tradeMemberList[i].name;
            obj.SetActive(true);
        }
        grid.repositionNow = true;
    }

    public override void OnUIEvent(string name, EUIEvent envent)
    {
        if (envent != EUIEvent.OnClick)
        {
            return;
        }
        if (name.StartsWith("Member_"))
        {
            Appoint(int.Parse(name.Replace("Member_", string.Empty)));
        }
        else if (name == "Btn_Close")
        {
            tradeWar.SetJobPos((byte)TradesJobPos.eMaxJob);
            Hide();
        }
    }

    /// <summary>
    /// Only the governor appoints, and only into a post he picked; the post is kept for
    /// UITradeWar.AppointSuccess when the server answers.
    /// </summary>
    void Appoint(int index)
    {
        byte pos = tradeWar.GetJobPos();
        if (tradeWar.GetCurJob() != GovernorJob || pos <= (byte)TradesJobPos.eInvalid || pos >= (byte)TradesJobPos.eMaxJob)
        {
            return;
        }
        MSGC2S_FVF_APPOINT msg = new MSGC2S_FVF_APPOINT();
        msg.playerID = UnitySingleton<DataManager>.Instance.tradeMemberList[index].playerID;
        msg.pos = pos;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        Hide();
    }
}
