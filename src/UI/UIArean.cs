/// <summary>
/// 竞技场: the questions and notices of the arena screen (UICenter) and the requests they lead to;
/// Hide closes the arena.
/// </summary>
public class UIArean : UIWindow
{
    // ShowTips kinds, as UICenter passes them
    const int TIP_CHALLENGE = 1;
    const int TIP_BUYCOUNT = 2;
    const int TIP_CLEARTIME = 3;
    const int TIP_REWARD = 4;
    const int TIP_STRONGER = 6;

    // string ids; a question's id is also the id its answer comes back with
    const int STR_CHALLENGE = 120105;
    const int STR_STRONGER = 120106;
    const int STR_BUYCOUNT = 120107;
    const int STR_CLEARTIME = 120108;
    const int STR_REWARD = 120109;

    MSGS2C_RETURNLARENALIST info;
    uint targetID;
    uint targetRank;

    /// <summary>
    /// kind 1: challenge str? 6: str is stronger, challenge anyway? 2: buy a fight, num buys left?
    /// 3: pay to clear the cooldown? 4: num prestige and str gold received.
    /// </summary>
    public void ShowTips(int kind, int num, string str)
    {
        DataManager data = UnitySingleton<DataManager>.Instance;
        UIManager ui = UnitySingleton<UIManager>.Instance;
        switch (kind)
        {
            case TIP_CHALLENGE:
                ui.CreateTip(false, STR_CHALLENGE, data.GetString(STR_CHALLENGE, str), this);
                break;
            case TIP_STRONGER:
                ui.CreateTip(false, STR_STRONGER, data.GetString(STR_STRONGER, str), this);
                break;
            case TIP_BUYCOUNT:
                ui.CreateTip(false, STR_BUYCOUNT, data.GetString(STR_BUYCOUNT, num.ToString()), this);
                break;
            case TIP_CLEARTIME:
                ui.CreateTip(false, STR_CLEARTIME, data.GetString(STR_CLEARTIME), this);
                break;
            case TIP_REWARD:
                ui.ShowTip(0, data.GetString(STR_REWARD, num.ToString(), str));
                break;
        }
    }

    /// <summary>
    /// The opponent the next challenge is against.
    /// </summary>
    public void InitData(MSGS2C_RETURNLARENALIST msg, uint playerID, uint rank)
    {
        info = msg;
        targetID = playerID;
        targetRank = rank;
    }

    public override void OnMessageBox(int index, EBtnType btnType)
    {
        if (btnType != EBtnType.OK)
        {
            return;
        }
        switch (index)
        {
            case STR_CHALLENGE:
            case STR_STRONGER:
                Challenge();
                break;
            case STR_BUYCOUNT:
                Send(new MSGC2S_LEVELARENA_BUYCOUNT());
                break;
            case STR_CLEARTIME:
                Send(new MSGC2S_LEVELARENA_CLEARTIME());
                break;
        }
    }

    /// <summary>
    /// While the fight cooldown runs no challenge is sent; clearing it is offered instead.
    /// </summary>
    void Challenge()
    {
        if (info.nNextCanAttackTime != 0)
        {
            ShowTips(TIP_CLEARTIME, 0, string.Empty);
            return;
        }
        MSGC2S_LEVELARENA_CHALLENGE msg = new MSGC2S_LEVELARENA_CHALLENGE();
        msg.nPlayerID = targetID;
        msg.nRank = targetRank;
        Send(msg);
    }

    void Send(object msg)
    {
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// Leaving the arena for another screen closes the arena screen too.
    /// </summary>
    public override void Hide()
    {
        UICenter center = UnitySingleton<UIManager>.Instance.FindWindow<UICenter>();
        if (center != null && center.showWindow)
        {
            center.Hide();
        }
        base.Hide();
    }
}
