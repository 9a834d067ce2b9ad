/*
 * Drives the trade-war window, which shows five job slots (the Santo slot at index 0 and four
 * others), the reward goods, and a once-a-second countdown to either the war's weekly start or its
 * end. Show runs InitCompent to cache child widgets once, then InitData to clear slot data and
 * pick the countdown mode. OpenTradeWarMsg fills the slots from a server reply, so it must run
 * after Show has reset PlayerId and StrName. ChangeTime and ChangeLastTime hand off to each other
 * through BTime, SetTime and the two second counters, and Hide cancels whichever one BTime says is
 * active. Clicks send worship, reward, member-list, teleport or role-info requests, and an empty
 * slot chosen by a governor is kept in Pos until AppointSuccess fills it.
 */
using UnityEngine;
using System;

public class UITradeWar : UIWindow {

    UILabel SantoLable_Name;
    UILabel SantoLable_Num;

    GameObject SantoInfo;
    GameObject SantoNoInfo;

    UILabel SecondSantoLable_Name;
    UILabel Lable_NoInfo;

    GameObject SecondSantoInfo;
    GameObject SecondSantoNoInfo;

    UILabel SecondSanto2Lable_Name;
    UILabel Lable_NoInfo2;

    GameObject SecondSanto2Info;
    GameObject SecondSanto2NoInfo;

    UILabel ThugsLable_Name;
    UILabel Lable_NoInfo3;

    GameObject ThugsInfo;
    GameObject ThugsNoInfo;

    UILabel Thugs2Lable_Name;
    UILabel Lable_NoInfo4;

    GameObject Thugs2Info;
    GameObject Thugs2NoInfo;

    UILabel Lable_WinName;
    UILabel Lable_WinRank;
    UILabel Lable_WinNum;

    UILabel Lable_LastTime;
    UILabel Lable_Desc;

    /// <summary>
    /// bInit makes InitCompent do its lookups only once. BTime is true while the war is running and
    /// selects which repeating timer is active. allSec and allLastSec hold the remaining seconds to
    /// the start and to the end.
    /// </summary>
    bool bInit = false;
    bool BTime = false;
    int allSec = 0;
    int allLastSec = 0;
    /// <summary>
    /// Start weekday (0 = Sunday, as in DateTime.DayOfWeek), hour and minute of the war, plus its
    /// duration in seconds. While the war runs, SetTime moves hour and minute forward to the end
    /// time.
    /// </summary>
    int lasttime, week, hour, minute;
    /// <summary>
    /// Saved copy of the configured start, so SetTime can put week, hour and minute back after they
    /// were moved to the end time.
    /// </summary>
    int week1, hour1, minute1;

    UILabel Lable_Btn1;

    UITradeWarList uiTradeWarList;

    private void InitCompent()
    {
        if (bInit == true)
        {
            return;
        }

        bInit = true;

        SantoInfo = this.transform.FindChild("CityJobs/UISanto/Info").gameObject;
        SantoNoInfo = this.transform.FindChild("CityJobs/UISanto/NoInfo").gameObject;
        SantoLable_Name = SantoInfo.transform.FindChild("Lab_Name").GetComponent<UILabel>();
        SantoLable_Num = SantoInfo.transform.FindChild("Lab_Num").GetComponent<UILabel>();

        SecondSantoInfo = this.transform.FindChild("CityJobs/UISecondSanto/Info").gameObject;
        SecondSantoNoInfo = this.transform.FindChild("CityJobs/UISecondSanto/NoInfo").gameObject;
        SecondSantoLable_Name = SecondSantoInfo.transform.FindChild("Lab_Name").GetComponent<UILabel>();
        Lable_NoInfo = SecondSantoNoInfo.transform.FindChild("Lab_Name").GetComponent<UILabel>();

        SecondSanto2Info = this.transform.FindChild("CityJobs/UISecondSanto2/Info").gameObject;
        SecondSanto2NoInfo = this.transform.FindChild("CityJobs/UISecondSanto2/NoInfo").gameObject;
        SecondSanto2Lable_Name = SecondSanto2Info.transform.FindChild("Lab_Name").GetComponent<UILabel>();
        Lable_NoInfo2 = SecondSanto2NoInfo.transform.FindChild("Lab_Name").GetComponent<UILabel>();

        ThugsInfo = this.transform.FindChild("CityJobs/UIThugs/Info").gameObject;
        ThugsNoInfo = this.transform.FindChild("CityJobs/UIThugs/NoInfo").gameObject;
        ThugsLable_Name = ThugsInfo.transform.FindChild("Lab_Name").GetComponent<UILabel>();
        Lable_NoInfo3 = ThugsNoInfo.transform.FindChild("Lab_Name").GetComponent<UILabel>();

        Thugs2Info = this.transform.FindChild("CityJobs/UIThugs2/Info").gameObject;
        Thugs2NoInfo = this.transform.FindChild("CityJobs/UIThugs2/NoInfo").gameObject;
        Thugs2Lable_Name = Thugs2Info.transform.FindChild("Lab_Name").GetComponent<UILabel>();
        Lable_NoInfo4 = Thugs2NoInfo.transform.FindChild("Lab_Name").GetComponent<UILabel>();

        Lable_WinName = this.transform.FindChild("Label_winName").GetComponent<UILabel>();
        Lable_WinRank = this.transform.FindChild("Label_winRank").GetComponent<UILabel>();
        Lable_WinNum = this.transform.FindChild("Label_winNum").GetComponent<UILabel>();

        Lable_LastTime = this.transform.FindChild("Label_Time/Label_LastTime").GetComponent<UILabel>();
        Lable_Desc = this.transform.FindChild("Label_Time/Label").GetComponent<UILabel>();

        // Fills reward slots Reward0 and Reward1 into the fixed two-element arrays declared below.
        // Field initializers run before any method, so the arrays already exist here.
        for (int i = 0; i < 2; i++)
        {
            GoodsIcon[i] = this.transform.FindChild("TradeRewards/Reward" + i + "/GoodsIcon").GetComponent<UISlicedSprite>();
            Level[i] = this.transform.FindChild("TradeRewards/Reward" + i + "/Level").GetComponent<UISlicedSprite>();
            NameLable[i] = this.transform.FindChild("TradeRewards/Reward" + i + "/NameLabel").GetComponent<UILabel>();
            DescLable[i] = this.transform.FindChild("TradeRewards/Reward" + i + "/LabDesc").GetComponent<UILabel>();
        }

        Lable_Btn1 = this.transform.FindChild("Btn/Btn_1/label").GetComponent<UILabel>();

        uiTradeWarList = this.transform.FindChild("UITradeList").GetComponent<UITradeWarList>();

        HelpObj = this.transform.FindChild("HelpPanel").gameObject;

        JoinSpr = this.transform.FindChild("Btn/Btn_JoinWar/bg").GetComponent<UISlicedSprite>();
    }

    UISlicedSprite[] GoodsIcon = new UISlicedSprite[2];
    UISlicedSprite[] Level = new UISlicedSprite[2];
    UILabel[] NameLable = new UILabel[2];
    UILabel[] DescLable = new UILabel[2];

    /// <summary>
    /// PlayerId and StrName are indexed by slot: 0 is the Santo slot, 1 to 4 are the other four. A
    /// curJob equal to GovernorJob lets the viewer appoint to empty slots and bars them from
    /// worshipping.
    /// </summary>
    const int MaxJobNum = 5;
    const int GovernorJob = 1;
    const int TradeWarMapID = 301;
    uint[] PlayerId = new uint[MaxJobNum];
    string[] StrName = new string[MaxJobNum];
    /// <summary>
    /// Slot position the viewer chose to appoint. ClickMember sets it, AppointSuccess reads it, and
    /// GetJobPos and SetJobPos expose it.
    /// </summary>
    byte Pos = (byte)TradesJobPos.eInvalid;
    byte curJob = 0;

    GameObject HelpObj;

    UISlicedSprite JoinSpr;

    /// <summary>
    /// Worship throttle. While bWish is false, further worship clicks are ignored until FixedUpdate
    /// has counted showTime below zero, about one second after a send.
    /// </summary>
    float showTime = 1;
    bool bWish = false;
    /// <summary>
    /// True between Show and Hide. UpdateWorsh writes the worship label only while it is set.
    /// </summary>
    bool isShow = false;

    void InitData()
    {
        // Slot data is cleared on every Show, so any reply applied before Show would be wiped.
        // OpenTradeWarMsg therefore calls Show before reading its message.
        ShowGoodInfo();

        ShowTimeObj();

        HelpObj.SetActive(false);

        for (int i = 0; i < MaxJobNum; i++)
        {
            PlayerId[i] = 0;
            StrName[i] = string.Empty;
        }

        // Reopening the window ends any running worship cooldown.
        bWish = true;
        if (UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_TRADEWAR)
        {
            Helper.SetBtnSprite(JoinSpr, EBTN_TYPE.BTN_GREEN, true);
        }
    }

    void ShowGoodInfo()
    {
        // List entry i fills reward slot i. With an empty list, the slots keep whatever they
        // showed before.
        if(UnitySingleton<DataManager>.Instance.tradeWarGoods.TradeGoodsList.Count != 0)
        {
            for (int i = 0; i < UnitySingleton<DataManager>.Instance.tradeWarGoods.TradeGoodsList.Count; i++)
            {
                GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(UnitySingleton<DataManager>.Instance.tradeWarGoods.TradeGoodsList[i].Index);

                if (goods != null)
                {
                    GoodsIcon[i].gameObject.SetActive(true);

                    GoodsIcon[i].spriteName = goods.IconName;
                    NameLable[i].text = UnitySingleton<DataManager>.Instance.GetString(goods.TextName);
                    DescLable[i].text = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<DataManager>.Instance.tradeWarGoods.TradeGoodsList[i].GoodDescIndex);

                    // Only qualities above ROULETTEQUALITY_1 get a level badge; lower qualities
                    // hide it.
                    if (goods.Quality > (int)ROULETTEQUALITY.ROULETTEQUALITY_1)
                    {
                        Level[i].gameObject.SetActive(true);
                        Level[i].spriteName = UnitySingleton<GoodsManager>.Instance.GetLevelIconName(goods.Quality);
                    }
                    else
                    {
                        Level[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    // Goods that cannot be found blank the whole slot, so text from an earlier
                    // open does not remain.
                    Level[i].gameObject.SetActive(false);

                    GoodsIcon[i].gameObject.SetActive(false);
                    NameLable[i].text = string.Empty;
                    DescLable[i].text = string.Empty;
                }
            }
        }
    }

    void ShowTimeObj()
    {
        BTime = false;

        // Only the first activity flagged TradeWar == 1 is used, and only its first time entry. If
        // none matches, BTime stays false and no countdown starts.
        for (int i = 0; i < UnitySingleton<DataManager>.Instance.ActivitiesInfo.activeiList.Count; i++)
        {
            if (UnitySingleton<DataManager>.Instance.ActivitiesInfo.activeiList[i].TradeWar == 1)
            {
                week = UnitySingleton<DataManager>.Instance.ActivitiesInfo.activeiList[i].time.timeinfo[0].Week;
                hour = UnitySingleton<DataManager>.Instance.ActivitiesInfo.activeiList[i].time.timeinfo[0].Hour;
                minute = UnitySingleton<DataManager>.Instance.ActivitiesInfo.activeiList[i].time.timeinfo[0].Min;
                lasttime = UnitySingleton<DataManager>.Instance.ActivitiesInfo.activeiList[i].LastTime;


                week1 = week; hour1 = hour; minute1 = minute;

                // A BInTime result of ACTIVITIESSTATUS_2 is treated as the war being under way, so
                // the countdown runs to the end time. Any other result counts down to the next
                // start.
                if (MySingleton<Helper>.Instance.BInTime(UnitySingleton<DataManager>.Instance.ActivitiesInfo.activeiList[i], 1) == (int)ACTIVITIESSTATUS.ACTIVITIESSTATUS_2)
                {
                    Lable_Desc.text = UnitySingleton<DataManager>.Instance.GetString(156024);

                    BTime = true;
                    if (UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_TRADEWAR)
                    {
                        Helper.SetBtnSprite(JoinSpr, EBTN_TYPE.BTN_GREEN, true);
                    }
                    else
                    {
                        Helper.SetBtnSprite(JoinSpr, EBTN_TYPE.BTN_GREEN, false);
                    }
                    // SetTime must run before GetLastTime, so that hour and minute already hold
                    // the end time when the seconds are computed.
                    SetTime();
                    GetLastTime(week, hour, minute, 0);
                    // A timer is started on every Show. Hide cancels the one that matches BTime.
                    InvokeRepeating("ChangeLastTime", 0.0f, 1.0f);
                }
                else
                {
                    Lable_Desc.text = UnitySingleton<DataManager>.Instance.GetString(115471);

                    BTime = false;

                    Helper.SetBtnSprite(JoinSpr, EBTN_TYPE.BTN_GREEN, true);
                    SetTime();
                    GetSec(week, hour, minute, 0);
                    InvokeRepeating("ChangeTime", 0.0f, 1.0f);

                }
                break;
            }
        }
    }

    /// <summary>
    /// While the war runs, adds the duration lasttime onto the start hour and minute; otherwise it
    /// restores the saved start. Example: a 20:00 start with lasttime 5400 takes the middle branch,
    /// so hour becomes 21, lasttime 1800 and minute 30, giving 21:30. Minutes may pass 59 (20:50
    /// plus 1800 gives minute 80). GetLastTime absorbs this because it converts each unit to
    /// seconds linearly.
    /// </summary>
    void SetTime()
    {
        if (BTime)
        {
            if (lasttime % (3600) == 0)
            {
                hour += lasttime / (3600);
            }
            else if (lasttime / (3600) > 0)
            {
                hour += lasttime / (3600);
                lasttime = lasttime % (3600);

                minute += lasttime / 60;
            }
            else
            {
                minute += lasttime / 60;
            }
        }
        else
        {
            week = week1;
            hour = hour1;
            minute = minute1;
        }
    }

    /// <summary>
    /// True when the last reply had a player in slot 0. It gates Btn_1 and UISanto, and it picks
    /// the text shown in empty slots.
    /// </summary>
    bool IsHaveSanto = false;

    /// <summary>
    /// Applies a query reply. Entries whose pos is MaxJobNum or more are dropped, and a later entry
    /// with the same pos overwrites an earlier one. myJob is kept in curJob for the click rules.
    /// </summary>
    public void OpenTradeWarMsg(MSGS2C_FVF_QUERYINFO msg)
    {
        Show();

        curJob = msg.myJob;

        for(int i = 0; i < msg.num; i++)
        {
            if(msg.data[i].pos < MaxJobNum)
            {
                PlayerId[msg.data[i].pos] = msg.data[i].playerID;
                StrName[msg.data[i].pos] = msg.data[i].name;
            }
        }
        //州长
        if(PlayerId[0] != 0)
        {
            SantoLable_Name.text = StrName[0];
            SantoLable_Num.text = UnitySingleton<DataManager>.Instance.GetString(115478) + msg.worshipNum.ToString();

            // Family name, rank and win count belong to the slot-0 block, so the else branch
            // blanks them.
            Lable_WinName.text = msg.familyName;
            Lable_WinRank.text = msg.familyRank.ToString();
            Lable_WinNum.text = msg.winTimes.ToString();

            SantoInfo.SetActive(true);
            SantoNoInfo.SetActive(false);

            IsHaveSanto = true;
        }
        else
        {
            Lable_WinName.text = string.Empty;
            Lable_WinRank.text = string.Empty;
            Lable_WinNum.text = string.Empty;

            SantoInfo.SetActive(false);
            SantoNoInfo.SetActive(true);

            IsHaveSanto = false;
        }
        //图腾南
        if (PlayerId[1] != 0)
        {
            SecondSantoLable_Name.text = StrName[1];

            SecondSantoInfo.SetActive(true);
            SecondSantoNoInfo.SetActive(false);
        }
        else
        {
            // An empty slot shows one text to a governor viewer when slot 0 is filled, and another
            // text to everyone else. The same choice repeats for each of the four slots.
            if(curJob == GovernorJob && IsHaveSanto)
            {
                Lable_NoInfo.text = UnitySingleton<DataManager>.Instance.GetString(115483);
            }
            else
            {
                Lable_NoInfo.text = UnitySingleton<DataManager>.Instance.GetString(160223);
            }
            
            SecondSantoInfo.SetActive(false);
            SecondSantoNoInfo.SetActive(true);
        }
        //图腾北
        if (PlayerId[2] != 0)
        {
            SecondSanto2Lable_Name.text = StrName[2];

            SecondSanto2Info.SetActive(true);
            SecondSanto2NoInfo.SetActive(false);
        }
        else
        {
            if (curJob == GovernorJob && IsHaveSanto)
            {
                Lable_NoInfo2.text = UnitySingleton<DataManager>.Instance.GetString(115483);
            }
            else
            {
                Lable_NoInfo2.text = UnitySingleton<DataManager>.Instance.GetString(160223);
            }

            SecondSanto2Info.SetActive(false);
            SecondSanto2NoInfo.SetActive(true);
        }
        //泼皮镇
        if (PlayerId[3] != 0)
        {
            ThugsLable_Name.text = StrName[3];

            ThugsInfo.SetActive(true);
            ThugsNoInfo.SetActive(false);
        }
        else
        {
            if (curJob == GovernorJob && IsHaveSanto)
            {
                Lable_NoInfo3.text = UnitySingleton<DataManager>.Instance.GetString(115483);
            }
            else
            {
                Lable_NoInfo3.text = UnitySingleton<DataManager>.Instance.GetString(160223);
            }

            ThugsInfo.SetActive(false);
            ThugsNoInfo.SetActive(true);
        }
        //泼皮林
        if (PlayerId[4] != 0)
        {
            Thugs2Lable_Name.text = StrName[4];

            Thugs2Info.SetActive(true);
            Thugs2NoInfo.SetActive(false);
        }
        else
        {
            if (curJob == GovernorJob && IsHaveSanto)
            {
                Lable_NoInfo4.text = UnitySingleton<DataManager>.Instance.GetString(115483);
            }
            else
            {
                Lable_NoInfo4.text = UnitySingleton<DataManager>.Instance.GetString(160223);
            }

            Thugs2Info.SetActive(false);
            Thugs2NoInfo.SetActive(true);
        }

        Lable_Btn1.text = UnitySingleton<DataManager>.Instance.GetString(160224);
    }

    /// <summary>
    /// base.Show runs first, then the widget lookup and the data reset. isShow is set only after
    /// these.
    /// </summary>
    public override void Show()
    {
        base.Show();
        InitCompent();
        InitData();

        isShow = true;
    }

    public override void Hide()
    {
        base.Hide();

        isShow = false;

        // Only the timer matching the current BTime can be running, because each switch between
        // modes cancels the other.
        if (BTime == false)
        {
            CancelInvoke("ChangeTime");
        }
        else
        {
            CancelInvoke("ChangeLastTime");
        }

        // Closing this window also closes the member list panel if it is open.
        if(uiTradeWarList.IsShowUI())
        {
            ShowCityMemberUI(false);
        }
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so a showTime of 1 lasts about
    /// one second of game time.
    /// </summary>
    private void FixedUpdate()
    {
        if(bWish == false)
        {
            showTime -= Time.deltaTime;
            if (showTime < 0)
            {
                bWish = true;
            }
        }
    }

    public override void OnUIEvent(string name, EUIEvent envent)
    {
        switch (envent)
        {
            case EUIEvent.OnClick:
                {
                    _OnClik(name);
                }
                break;
            default:
                break;
        }
    }

    private void _OnClik(string name)
    {
        // A click on Reward0 or Reward1 opens tips for the goods at that index of TradeGoodsList;
        // a bare "Reward" name is ignored. The switch below still runs afterwards but matches none
        // of these names.
        if (name.StartsWith("Reward"))
        {
            if(name.Replace("Reward",string.Empty).Equals(string.Empty))
            {
                return;
            }

            int j = int.Parse(name.Replace("Reward", string.Empty));

            GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(UnitySingleton<DataManager>.Instance.tradeWarGoods.TradeGoodsList[j].Index);
            UnitySingleton<UIManager>.Instance.ShowGoodsTips(goods,ShowType.SHOW_OTHER);
    
        }

        switch (name)
        {
            case "Btn_1":
                {
                    // The member list can only be requested while slot 0 is filled; otherwise a
                    // tip is shown instead.
                    if(IsHaveSanto == false)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TipFrameTpye.TIP_TYPE_MIDDLE, UnitySingleton<DataManager>.Instance.GetString(156009));
                        return;
                    }

                    SendMemberListMsg();
                }
                break;
            case "Btn_GetReward":
                {
                    // The reward request message is sent with no fields set.
                    MSGC2S_FVF_REWARDGIFT msg = new MSGC2S_FVF_REWARDGIFT();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                }
                break;
            case "Btn_Help":
                {
                    HelpObj.SetActive(true);
                }
                break;
            case "Btn_JoinWar":
                {
                    // Acts only while the war runs and the player is outside the trade-war scene.
                    // A player with a trade (tradeID != 0) who is off map TradeWarMapID gets a
                    // teleport request. On that map, the main player instead looks for the role
                    // named by a text entry. Both paths close the window; without a trade, only a
                    // tip is shown.
                    if (BTime)
                    {
                        if(UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_TRADEWAR)
                        {
                            return;
                        }

                        if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().myTrade.tradeID != 0)
                        {
                            if (UnitySingleton<SceneManager>.Instance.GetCurMapInfo().MapID != TradeWarMapID)
                            {
                                MSGC2S_MISC_CHUANSONG go = new MSGC2S_MISC_CHUANSONG();
                                go.type = (byte)TELETYPE.TELETYPE_TRADEENTRY;
                                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(go));
                                Hide();
                            }
                            else
                            {
                                UnitySingleton<PlayerManager>.Instance.GetMainPlayer().FindRole(UnitySingleton<DataManager>.Instance.GetString(160330));

                                Hide();
                            }
                        }
                        else
                        {
                            UnitySingleton<UIManager>.Instance.ShowTip(TipFrameTpye.TIP_TYPE_MIDDLE, UnitySingleton<DataManager>.Instance.GetString(156025));
                        }
                        
                    }
                }
                break;
            case "Btn_Worship":
                {
                    // Worship needs slot 0 to be filled and a viewer who is not the governor.
                    // bWish then limits sends to about one per second.
                    if (PlayerId[0] != 0)
                    {
                        if(curJob != GovernorJob)        //自己是否是州长
                        {
                            if (bWish)
                            {
                                MSGC2S_FVF_WORSHIP msg = new MSGC2S_FVF_WORSHIP();
                                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));

                                // These are set only after a send, so the one-second lock starts
                                // from this click.
                                bWish = false;
                                showTime = 1;
                            }
                        }
                        else
                        {
                            UnitySingleton<UIManager>.Instance.ShowTip(TipFrameTpye.TIP_TYPE_MIDDLE, UnitySingleton<DataManager>.Instance.GetString(156006));
                        }
                        
                    }
                    else
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TipFrameTpye.TIP_TYPE_MIDDLE, UnitySingleton<DataManager>.Instance.GetString(156010));
                    }
                }
                break;
            case "Btn_Close":
                {
                    Hide();
                }
                break;
            case "UISanto":
                {
                    // Opens role info for the slot-0 player, except when slot 0 is empty or the
                    // viewer is the governor.
                    if(IsHaveSanto != true)
                    {
                        return;
                    }

                    if(curJob == GovernorJob)
                    {
                        return;
                    }
                    else
                    {
                        UnitySingleton<NetManager>.Instance.CheckRoleInfo(PlayerId[0]);
                    }

                    
                }
                break;
            case "UISecondSanto":
                {
                    // An empty slot passes 0, so ClickMember can offer appointment to a governor.
                    if (PlayerId[1] != 0)
                    {
                        ClickMember(PlayerId[1], (byte)TradesJobPos.eIronStremGuid);
                    }
                    else
                    {
                        ClickMember(0, (byte)TradesJobPos.eIronStremGuid);
                    }
                }
                break;
            case "UISecondSanto2":
                {
                    if (PlayerId[2] != 0)
                    {
                        ClickMember(PlayerId[2], (byte)TradesJobPos.eIronYardGuid);
                    }
                    else
                    {
                        ClickMember(0, (byte)TradesJobPos.eIronYardGuid);
                    }
                }
                break;
            case "UIThugs":
                {
                    if (PlayerId[3] != 0)
                    {
                        ClickMember(PlayerId[3], (byte)TradesJobPos.eThugsTown);
                    }
                    else
                    {
                        ClickMember(0, (byte)TradesJobPos.eThugsTown);
                    }
                }
                break;
            case "UIThugs2":
                {
                    if(PlayerId[4] != 0)
                    {
                        ClickMember(PlayerId[4], (byte)TradesJobPos.eThugsForest);
                    }
                    else
                    {
                        ClickMember(0, (byte)TradesJobPos.eThugsForest);
                    }
                }
                break;
            case "Btn_HelpOK":
                {
                    HelpObj.SetActive(false);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// For an empty slot, only a governor goes on: the member list is requested and the slot is
    /// remembered in Pos. For a filled slot, the player's role info is opened unless that player is
    /// the viewer.
    /// </summary>
    void ClickMember(uint Playerid, byte pos)
    {
        if(Playerid == 0)
        {
            if(curJob == GovernorJob)
            {
                SendMemberListMsg();

                // Pos is stored here and read later by AppointSuccess, once a member has been
                // chosen.
                Pos = pos;
            }
            else
            {
                return;
            }
        }
        else
        {
            if(UnitySingleton<PlayerManager>.Instance.GetMainUserID() != Playerid)
            {
                UnitySingleton<NetManager>.Instance.CheckRoleInfo(Playerid);
            }
            else
            {
                return;
            }
        }
    }

    void SendMemberListMsg()
    {
        MSGC2S_FVF_QUERYMEMBERLIST msg = new MSGC2S_FVF_QUERYMEMBERLIST();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// curJob and Pos are exposed to callers outside this class through these accessors.
    /// </summary>
    public byte GetCurJob()
    {
        return curJob;
    }

    public byte GetJobPos()
    {
        return Pos;
    }

    public void SetJobPos(byte pos)
    {
        Pos = pos;
    }

    public void ShowCityMemberUI(bool bshow)
    {
        // uiTradeWarList comes from InitCompent, so it is null until the window has been shown
        // once.
        if(uiTradeWarList != null)
        {
            if (bshow)
            {
                uiTradeWarList.Show();
            }
            else
            {
                uiTradeWarList.Hide();
            }
        }
    }

    public void UpdateTradeMember()
    {
        if(uiTradeWarList != null)
        {
            uiTradeWarList.UpdateTradeMember();
        }
    }

    /// <summary>
    /// Fills the slot remembered in Pos with the appointed member; when Pos equals eMaxJob, nothing
    /// changes. PlayerId is written for any other Pos. The switch updates a label only for the four
    /// TradesJobPos values it lists.
    /// </summary>
    public void AppointSuccess(MemberListInfo info)
    {
        if(Pos != (int)TradesJobPos.eMaxJob)
        {
            PlayerId[Pos] = info.playerID;
            switch(Pos)
            {
                case (int)TradesJobPos.eIronStremGuid:
                    {
                        SecondSantoLable_Name.text = info.name;
                        SecondSantoInfo.SetActive(true);
                        SecondSantoNoInfo.SetActive(false);
                    }
                    break;
                case (int)TradesJobPos.eIronYardGuid:
                    {
                        SecondSanto2Lable_Name.text = info.name;
                        SecondSanto2Info.SetActive(true);
                        SecondSanto2NoInfo.SetActive(false);
                    }
                    break;
                case (int)TradesJobPos.eThugsTown:
                    {
                        ThugsLable_Name.text = info.name;
                        ThugsInfo.SetActive(true);
                        ThugsNoInfo.SetActive(false);
                    }
                    break;
                case (int)TradesJobPos.eThugsForest:
                    {
                        Thugs2Lable_Name.text = info.name;
                        Thugs2Info.SetActive(true);
                        Thugs2NoInfo.SetActive(false);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Updates the worship count label only while the window is open.
    /// </summary>
    public void UpdateWorsh(uint num)
    {
        if(isShow)
        {
            SantoLable_Num.text = UnitySingleton<DataManager>.Instance.GetString(115478) + num.ToString();
        }
    }

    public override EUIType GetUIType()
    {
        return EUIType.UITEADEWAR;
    }

    /// <summary>
    /// Returns the seconds from server time to the given weekday and time, counted within the
    /// current week. A negative result means that moment has passed, so a week (604800) is added.
    /// Example: a Saturday (6) 20:00:00 target at Friday (5) 21:30:00 gives 86400 - 3600 - 1800 =
    /// 81000.
    /// </summary>
    void GetSec(int week, int hour, int minute, int second)
    {
        DateTime time = Helper.GetServerUTCTime();

        allSec = (week - ((int)time.DayOfWeek)) * 24 * 60 * 60 + (hour - time.Hour) * 60 * 60 + (minute - time.Minute) * 60 + (second - time.Second);
        if (allSec < 0)
        {
            allSec += 7 * 24 * 60 * 60;
        }
    }

    /// <summary>
    /// Runs once a second. It splits allSec into days, hours, minutes and seconds for the label,
    /// then stores allSec minus one. allSec is used as scratch during the split, which is why its
    /// value is copied to allsec first. Example: 90061 shows as 1 day, 1 hour, 1 minute and 1
    /// second.
    /// </summary>
    void ChangeTime()
    {
        if (!BTime)
        {
            int allsec = allSec;
            int day = allSec / (24 * 60 * 60);

            allSec = allSec % (24 * 60 * 60);

            int allhour = allSec / (60 * 60);
            allSec = allSec % (60 * 60);
            int allminute = allSec / 60;
            int second = allSec % 60;

            allsec = allsec - 1;
            allSec = allsec;

            // When all parts are zero, the start has been reached. The code switches to running,
            // computes the end with SetTime and then GetLastTime, and swaps the repeating timer.
            // The label below is still written this tick from the zero values.
            if (day <= 0 && allhour <= 0 && allminute <= 0 && second <= 0)
            {
                Lable_Desc.text = UnitySingleton<DataManager>.Instance.GetString(156024);

                BTime = true;
                if(UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_TRADEWAR)
                {
                    Helper.SetBtnSprite(JoinSpr, EBTN_TYPE.BTN_GREEN, true);
                }
                else
                {
                    Helper.SetBtnSprite(JoinSpr, EBTN_TYPE.BTN_GREEN, false);
                }
                SetTime();
                GetLastTime(week, hour, minute, 0);
                CancelInvoke("ChangeTime");
                InvokeRepeating("ChangeLastTime", 0.0f, 1.0f);
            }

            Lable_LastTime.text = UnitySingleton<DataManager>.Instance.GetString(110341, day.ToString()) + UnitySingleton<DataManager>.Instance.GetString(110342, allhour.ToString())
                    + UnitySingleton<DataManager>.Instance.GetString(160228, allminute.ToString()) + UnitySingleton<DataManager>.Instance.GetString(160229, (second).ToString());

        }
    }

    /// <summary>
    /// Uses the same weekday arithmetic as GetSec, but a time already past gives 0 instead of
    /// wrapping, so ChangeLastTime ends the war on its next tick.
    /// </summary>
    void GetLastTime(int week, int hour, int minute, int second)
    {
        DateTime time = Helper.GetServerUTCTime();

        allLastSec = (week - ((int)time.DayOfWeek)) * 24 * 60 * 60 + (hour - time.Hour) * 60 * 60 + (minute - time.Minute) * 60 + (second - time.Second);
        if (allLastSec < 0)
        {
            allLastSec = 0;
        }
    }

    /// <summary>
    /// Counts allLastSec down the same way as ChangeTime. The end test ignores days, and the label
    /// shows only minutes within the hour and seconds.
    /// </summary>
    void ChangeLastTime()
    {
        if (BTime)
        {
            int allsec = allLastSec;
            int day = allLastSec / (24 * 60 * 60);

            allLastSec = allLastSec % (24 * 60 * 60);

            int allhour = allLastSec / (60 * 60);
            allLastSec = allLastSec % (60 * 60);
            int allminute = allLastSec / 60;
            int second = allLastSec % 60;

            allsec = allsec - 1;
            allLastSec = allsec;

            // At zero, the window goes back to waiting. SetTime restores the saved start, and
            // GetSec wraps a week ahead because that start now lies in the past.
            if (allhour <= 0 && allminute <= 0 && second <= 0)
            {
                Lable_Desc.text = UnitySingleton<DataManager>.Instance.GetString(115471);

                BTime = false;

                Helper.SetBtnSprite(JoinSpr, EBTN_TYPE.BTN_GREEN, true);
                SetTime();
                GetSec(week, hour, minute, 0);
                CancelInvoke("ChangeLastTime");
                InvokeRepeating("ChangeTime", 0.0f, 1.0f);
            }

            Lable_LastTime.text = UnitySingleton<DataManager>.Instance.GetString(160337, allminute + " " + second);
        }
    }
}
