/*
 * Drives an arena panel: the left side shows the main player's profile, ranks and last five fight
 * records, the right side up to five opponents, and the top and bottom the daily reward and
 * remaining attacks. Open fills it from the list message, calling Show when needed so InitCompent
 * has cached the widgets first; InitRight fills opponent slots only while the window is shown.
 * Clicks go through OnUIEvent to Onclick, which reads the saved message and slots and forwards
 * most actions to the UIArean given to Open. FixedUpdate runs two one-second countdowns, attack
 * cooldown and reward timer, switched by flags that Open, GetReward, ClearNextTime and Hide set or
 * clear.
 */
using ProtoBuf;
using System;
using UnityEngine;

public class UICenter : UIWindow
{
    /// <summary>
    /// One opponent row: its checkbox, labels and head icon, plus the player id and rank that
    /// Onclick hands to UIArean.InitData when that row is attacked.
    /// </summary>
    public struct CheckInfo
    {
        public uint Playerid;

        public UICheckbox Checkbox;

        public UILabel NameLabel;

        public UILabel LevelLabel;

        public UILabel AtackLabel;

        public UILabel RankingLabel;

        public UILabel OccLabel;

        public uint rank;

        public UISlicedSprite QIcon;
    }

    /// <summary>
    /// Five recent-record rows filled in msg.data order; rows at or past nHistoryNum are hidden by
    /// Open.
    /// </summary>
    private UISlicedSprite[] dataIcon = new UISlicedSprite[5];

    private UILabel[] dataLabel = new UILabel[5];

    /// <summary>
    /// Five opponent slots; a slot's index is the digit in CheckBox1..5 and AtackIcon1..5 minus
    /// one.
    /// </summary>
    private UICenter.CheckInfo[] CheckRole = new UICenter.CheckInfo[5];

    /// <summary>
    /// True between Show and Hide; InitRight ignores messages while it is false.
    /// </summary>
    private bool bShow;

    /// <summary>
    /// Last list message from Open; Onclick and ChangeCount read its daily limits, and FixedUpdate
    /// counts its nNextCanAttackTime down in place.
    /// </summary>
    private MSGS2C_RETURNLARENALIST info;

    /// <summary>
    /// Set while the attack cooldown runs; FixedUpdate counts only while it is true.
    /// </summary>
    private bool bNextTime;

    /// <summary>
    /// Set while the reward timer runs; FixedUpdate counts nexttime down only while it is true.
    /// </summary>
    private bool bDayTime;

    private GameObject LeftUI;

    private UILabel NameLabel;

    private UILabel LevelLabel;

    private UILabel CachetlLabel;

    private UILabel TitlelLabel;

    private UILabel RankingLabel;

    private UILabel HightLabel;

    private UILabel AttactLabel;

    private UISlicedSprite QIcon;

    private UISprite TitleIcon;

    private GameObject CheckObj;

    private UILabel MoneyLabel;

    private UILabel CachLabel;

    private UILabel TimeLabel;

    private GameObject NextDaylabel;

    private UILabel LimitLabel;

    private UILabel NetxLabel;

    private UIArean Arean;

    /// <summary>
    /// Seconds left on the reward timer; BtnGet acts only once this is zero.
    /// </summary>
    private int nexttime;

    private GameObject BtnGet;

    /// <summary>
    /// Zero-based slot picked with a BtnHead button; the choice menu actions (chat, team invite,
    /// info, friend) all act on this slot.
    /// </summary>
    private int CurChooseIndex;

    private bool binit;

    /// <summary>
    /// Fixed-step time accumulated toward the next whole second of the attack cooldown.
    /// </summary>
    private float next;

    /// <summary>
    /// Fixed-step time accumulated toward the next whole second of the reward timer.
    /// </summary>
    private float dayt;

    /// <summary>
    /// Looks up and caches every widget by child path once per instance; the binit guard makes
    /// repeat Show calls skip the lookups. Opponent slots start unchecked and hidden so only slots
    /// later filled by InitRight appear.
    /// </summary>
    private void InitCompent()
    {
        if (this.binit)
        {
            return;
        }
        this.binit = true;
        this.LeftUI = base.transform.FindChild("LeftUI").gameObject;
        this.NameLabel = this.LeftUI.transform.FindChild("PlayerInfo/NameLabel").GetComponent<UILabel>();
        this.LevelLabel = this.LeftUI.transform.FindChild("PlayerInfo/LevelLabel").GetComponent<UILabel>();
        this.CachetlLabel = this.LeftUI.transform.FindChild("PlayerInfo/CachetlLabel").GetComponent<UILabel>();
        this.TitlelLabel = this.LeftUI.transform.FindChild("PlayerInfo/TitlelLabel").GetComponent<UILabel>();
        this.RankingLabel = this.LeftUI.transform.FindChild("PlayerInfo/RankingLabel").GetComponent<UILabel>();
        this.HightLabel = this.LeftUI.transform.FindChild("PlayerInfo/HightLabel").GetComponent<UILabel>();
        this.AttactLabel = this.LeftUI.transform.FindChild("PlayerInfo/AttackLabel").GetComponent<UILabel>();
        this.QIcon = this.LeftUI.transform.FindChild("PlayerInfo/QIcon").GetComponent<UISlicedSprite>();
        this.CheckObj = base.transform.FindChild("ChoiseMenu").gameObject;
        this.TitleIcon = this.LeftUI.transform.FindChild("PlayerInfo/TitleIcon").GetComponent<UISprite>();
        for (int i = 0; i < 5; i++)
        {
            // Scene children are numbered from 1, so index 0 maps to Label1, Icon1 and CheckBox1.
            string text = (i + 1).ToString();
            this.dataLabel[i] = this.LeftUI.transform.FindChild("RecentRecord/Label" + text).GetComponent<UILabel>();
            this.dataIcon[i] = this.LeftUI.transform.FindChild("RecentRecord/Icon" + text).GetComponent<UISlicedSprite>();
            this.CheckRole[i].Playerid = 0u;
            this.CheckRole[i].Checkbox = base.transform.FindChild("RightUI/Center/CheckBox" + text).GetComponent<UICheckbox>();
            this.CheckRole[i].NameLabel = this.CheckRole[i].Checkbox.transform.FindChild("NameLabel").GetComponent<UILabel>();
            this.CheckRole[i].LevelLabel = this.CheckRole[i].Checkbox.transform.FindChild("LevelLabel").GetComponent<UILabel>();
            this.CheckRole[i].OccLabel = this.CheckRole[i].Checkbox.transform.FindChild("OccLabel").GetComponent<UILabel>();
            this.CheckRole[i].AtackLabel = this.CheckRole[i].Checkbox.transform.FindChild("AtackLabel").GetComponent<UILabel>();
            this.CheckRole[i].RankingLabel = this.CheckRole[i].Checkbox.transform.FindChild("RankLabel").GetComponent<UILabel>();
            this.CheckRole[i].QIcon = this.CheckRole[i].Checkbox.transform.FindChild("QIcon").GetComponent<UISlicedSprite>();
            this.CheckRole[i].Checkbox.isChecked = false;
            this.CheckRole[i].Checkbox.gameObject.SetActive(false);
        }
        this.MoneyLabel = base.transform.FindChild("RightUI/Top/AwardLabel").GetComponent<UILabel>();
        this.CachLabel = base.transform.FindChild("RightUI/Top/CachetlLabel").GetComponent<UILabel>();
        this.TimeLabel = base.transform.FindChild("RightUI/Top/TimeLabel").GetComponent<UILabel>();
        // Timer labels start blank until FixedUpdate writes the first tick.
        this.TimeLabel.text = string.Empty;
        this.NextDaylabel = base.transform.FindChild("RightUI/Top/NextLabel").gameObject;
        this.LimitLabel = base.transform.FindChild("RightUI/Below/NumLabel").GetComponent<UILabel>();
        this.NetxLabel = base.transform.FindChild("RightUI/Below/TimeLabel").GetComponent<UILabel>();
        this.NetxLabel.text = string.Empty;
        this.BtnGet = base.transform.FindChild("RightUI/Top/BtnGet").gameObject;
    }

    /// <summary>
    /// Fills the whole panel from the server list message and the main player's data, sets the
    /// visibility of the cooldown and reward widgets, and stores both the message and the UIArean
    /// for later clicks and countdowns.
    /// </summary>
    public void Open(MSGS2C_RETURNLARENALIST msg, UIArean arean)
    {
        // Show sets bShow and runs InitCompent, so every widget field used below is filled.
        if (!this.bShow)
        {
            this.Show();
        }
        // The choice menu is closed on each Open so a menu left from an earlier head click does
        // not stay up.
        this.CheckObj.SetActive(false);
        this.info = msg;
        this.NameLabel.text = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().DisName;
        // Each value is wrapped in the NGUI colour tags [ffffff]…[-] so it shows in white after
        // its localized caption.
        this.LevelLabel.text = UnitySingleton<DataManager>.Instance.GetString(100078) + "[ffffff]" + UnitySingleton<PlayerManager>.Instance.GetMainPlayer().byLevel.ToString() + "[-]";
        this.CachetlLabel.text = UnitySingleton<DataManager>.Instance.GetString(100079) + "[ffffff]" + UnitySingleton<PlayerManager>.Instance.GetMainPlayer().Prestige.ToString() + "[-]";
        this.TitlelLabel.text = UnitySingleton<DataManager>.Instance.GetString(100080) + "[ffffff]" + UnitySingleton<DataManager>.Instance.GetTitleName((int)UnitySingleton<PlayerManager>.Instance.GetMainPlayer().TitleID) + "[-]";
        this.RankingLabel.text = UnitySingleton<DataManager>.Instance.GetString(100081, new string[] { msg.nCurRank.ToString() });
        this.HightLabel.text = UnitySingleton<DataManager>.Instance.GetString(100082, new string[] { msg.nHighRank.ToString() });
        this.QIcon.spriteName = MySingleton<Helper>.Instance.GetHeadIcon(UnitySingleton<PlayerManager>.Instance.GetMainPlayer().byHead);
        // A TitleID of 0 hides the title icon; any other value looks up and sizes the icon.
        if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().TitleID != 0u)
        {
            this.TitleIcon.gameObject.SetActive(true);
            this.TitleIcon.spriteName = UnitySingleton<DataManager>.Instance.GetTitleIconName((int)UnitySingleton<PlayerManager>.Instance.GetMainPlayer().TitleID);
            this.TitleIcon.MakePixelPerfect();
        }
        else
        {
            this.TitleIcon.gameObject.SetActive(false);
        }
        // Script data values are strings; an empty string counts as zero, so b and b2 default to 0
        // when the LevelArenaCount_Day or LevelArenaBuyCount_Day values are unset.
        byte b = 0;
        byte b2 = 0;
        if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetScriptDataValue("LevelArenaCount_Day") != string.Empty)
        {
            b = byte.Parse(UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetScriptDataValue("LevelArenaCount_Day"));
        }
        if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetScriptDataValue("LevelArenaBuyCount_Day") != string.Empty)
        {
            b2 = byte.Parse(UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetScriptDataValue("LevelArenaBuyCount_Day"));
        }
        // Remaining attacks = daily max + bought count - used count; for example 10 + 2 - 5 shows
        // 7.
        this.LimitLabel.text = (this.info.nPerDayMaxAttackCount + (int)b2 - (int)b).ToString();
        // ucIsAttack picks one of two localized strings, each given the opponent's name; ucWin
        // then appends the result text and sets the icon.
        for (int i = 0; i < (int)msg.nHistoryNum; i++)
        {
            switch (msg.data[i].ucIsAttack)
            {
                case 1:
                    this.dataLabel[i].text = UnitySingleton<DataManager>.Instance.GetString(100083, new string[] { msg.data[i].Playername });
                    break;
                case 2:
                    this.dataLabel[i].text = UnitySingleton<DataManager>.Instance.GetString(100084, new string[] { msg.data[i].Playername });
                    break;
            }
            // ucWin 2 gives win_icon and string 100212; 1 and 3 both give lose_icon and string
            // 100211.
            switch (msg.data[i].ucWin)
            {
                case 1:
                    this.dataIcon[i].spriteName = "lose_icon";
                    this.dataLabel[i].text += UnitySingleton<DataManager>.Instance.GetString(100211);
                    break;
                case 2:
                    this.dataIcon[i].spriteName = "win_icon";
                    this.dataLabel[i].text += UnitySingleton<DataManager>.Instance.GetString(100212);
                    break;
                case 3:
                    this.dataIcon[i].spriteName = "lose_icon";
                    this.dataLabel[i].text += UnitySingleton<DataManager>.Instance.GetString(100211);
                    break;
            }
            this.dataLabel[i].gameObject.SetActive(true);
            this.dataIcon[i].gameObject.SetActive(true);
        }
        // Rows beyond the history count are hidden so records from an earlier Open do not stay
        // visible.
        if (msg.nHistoryNum < 5u)
        {
            for (int j = (int)msg.nHistoryNum; j < 5; j++)
            {
                this.dataLabel[j].gameObject.SetActive(false);
                this.dataIcon[j].gameObject.SetActive(false);
            }
        }
        // A non-zero cooldown starts the countdown, and the label keeps its old text until the
        // first tick; with no cooldown the label is set to "=", which CutBtn treats as no
        // cooldown.
        if (msg.nNextCanAttackTime != 0u)
        {
            this.bNextTime = true;
            this.NetxLabel.gameObject.SetActive(true);
        }
        else
        {
            this.NetxLabel.text = "=";
            this.NetxLabel.gameObject.SetActive(false);
        }
        // Reward area has three states: rank 0 hides it all, a zero timer shows the claim button,
        // otherwise the countdown runs.
        if (msg.nRewardRank == 0u)
        {
            this.BtnGet.gameObject.SetActive(false);
            this.TimeLabel.gameObject.SetActive(false);
            this.NextDaylabel.SetActive(false);
        }
        else
        {
            if (msg.nNextGetRewardTime == 0u)
            {
                this.BtnGet.gameObject.SetActive(true);
                this.TimeLabel.gameObject.SetActive(false);
                this.NextDaylabel.SetActive(false);
                // In the level arena scene the claim button stays hidden even when the reward is
                // claimable.
                if (UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_LEVELARENA)
                {
                    this.BtnGet.gameObject.SetActive(false);
                }
            }
            else
            {
                // Starts the reward countdown from the server's seconds value.
                this.bDayTime = true;
                this.BtnGet.gameObject.SetActive(false);
                this.nexttime = (int)msg.nNextGetRewardTime;
                this.TimeLabel.gameObject.SetActive(true);
                this.NextDaylabel.SetActive(true);
            }
        }
        this.Arean = arean;
        // Both reward labels default to "0" if no bracket holds the rank; if several brackets
        // match, the last one wins. For example rank 15 fits a bracket with minrank 11 and maxrank
        // 20.
        this.MoneyLabel.text = "0";
        this.CachLabel.text = "0";
        for (int k = 0; k < UnitySingleton<DataManager>.Instance.AreanDayReward.Count; k++)
        {
            if ((int)msg.nRewardRank >= UnitySingleton<DataManager>.Instance.AreanDayReward[k].minrank && (int)msg.nRewardRank <= UnitySingleton<DataManager>.Instance.AreanDayReward[k].maxrank)
            {
                this.MoneyLabel.text = UnitySingleton<DataManager>.Instance.AreanDayReward[k].gold.ToString();
                this.CachLabel.text = UnitySingleton<DataManager>.Instance.AreanDayReward[k].weiwang.ToString();
            }
        }
        // The main player's power shown here is what Onclick compares against each opponent's
        // power.
        this.AttactLabel.text = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().PowerValue.ToString();
    }

    /// <summary>
    /// Sorts msg.data by ascending nRank in place with a bubble sort, so the first slot gets the
    /// lowest rank number; for example ranks 12, 5, 9 become 5, 9, 12. It then fills one slot per
    /// entry and hides the rest.
    /// </summary>
    public void InitRight(MSGS2C_LEVELARENA_PLAYER_LIST msg)
    {
        if (!this.bShow)
        {
            return;
        }
        // The guard keeps the unsigned nRanksNum - 1u from wrapping when the list is empty.
        if (msg.nRanksNum > 0u)
        {
            for (int i = 0; i < (int)(msg.nRanksNum - 1u); i++)
            {
                for (int j = 0; j < (int)((ulong)msg.nRanksNum - (ulong)((long)i) - 1uL); j++)
                {
                    if (msg.data[j].nRank > msg.data[j + 1].nRank)
                    {
                        MSGS2C_LEVELARENA_PLAYER_LIST.ArenaRank arenaRank = msg.data[j];
                        msg.data[j] = msg.data[j + 1];
                        msg.data[j + 1] = arenaRank;
                    }
                }
            }
        }
        for (int k = 0; k < (int)msg.nRanksNum; k++)
        {
            this.CheckRole[k].Checkbox.gameObject.SetActive(true);
            this.CheckRole[k].Playerid = msg.data[k].nPlayerID;
            this.CheckRole[k].NameLabel.text = msg.data[k].sPlayerName;
            this.CheckRole[k].AtackLabel.text = msg.data[k].nFightPower.ToString();
            this.CheckRole[k].LevelLabel.text = "LV." + msg.data[k].nLevel.ToString();
            this.CheckRole[k].RankingLabel.text = msg.data[k].nRank.ToString();
            // The occupation caption is the localized string at 90003 offset by Occ.
            this.CheckRole[k].OccLabel.text = UnitySingleton<DataManager>.Instance.GetString(90003 + (int)msg.data[k].Occ);
            // The rank is kept as a number so Onclick can pass it on without parsing the label.
            this.CheckRole[k].rank = msg.data[k].nRank;
            this.CheckRole[k].QIcon.spriteName = MySingleton<Helper>.Instance.GetHeadIcon(msg.data[k].nHeadPic);
        }
        // Slots past the entry count are hidden so opponents from an earlier list do not stay
        // visible.
        if (msg.nRanksNum < 5u)
        {
            for (int l = (int)msg.nRanksNum; l < 5; l++)
            {
                this.CheckRole[l].Checkbox.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// bShow is set before InitCompent and base.Show, so InitRight accepts data as soon as the
    /// window opens.
    /// </summary>
    public override void Show()
    {
        this.bShow = true;
        this.InitCompent();
        base.Show();
    }

    /// <summary>
    /// Clearing both timer flags stops FixedUpdate from counting while hidden; nexttime and the
    /// stored cooldown keep their values until the next Open sets them again.
    /// </summary>
    public override void Hide()
    {
        this.bShow = false;
        this.bNextTime = false;
        this.bDayTime = false;
        base.Hide();
    }

    /// <summary>
    /// Only events whose enum value is at or below Released reach Onclick; later events are
    /// ignored.
    /// </summary>
    public override void OnUIEvent(string name, EUIEvent envent)
    {
        EUIEvent eUIEvent = envent;
        if (eUIEvent <= EUIEvent.Released)
        {
            this.Onclick(name);
        }
    }

    /// <summary>
    /// Dispatches on the clicked widget's name; names with the AtackIcon and BtnHead prefixes carry
    /// a 1-based slot number.
    /// </summary>
    private void Onclick(string name)
    {
        if (name.StartsWith("AtackIcon"))
        {
            // For example "AtackIcon3" gives slot index 2.
            int num = int.Parse(name.Replace("AtackIcon", string.Empty)) - 1;
            byte b = 0;
            byte b2 = 0;
            if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetScriptDataValue("LevelArenaCount_Day") != string.Empty)
            {
                b = byte.Parse(UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetScriptDataValue("LevelArenaCount_Day"));
            }
            if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetScriptDataValue("LevelArenaBuyCount_Day") != string.Empty)
            {
                b2 = byte.Parse(UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetScriptDataValue("LevelArenaBuyCount_Day"));
            }
            // With no attacks left no fight starts: if purchases remain the arena offers to buy,
            // otherwise tip 120104 is shown.
            if (this.info.nPerDayMaxAttackCount + (int)b2 - (int)b == 0)
            {
                // Purchases left = daily buy max + VIP bonus - bought count; for example 5 + 2 - 3
                // = 4, passed as ShowTips(2, 4).
                int num2 = this.info.nPerDayMaxBuyCount + UnitySingleton<DataManager>.Instance.GetMyVipSkyFightNum() - (int)b2;
                if (num2 > 0)
                {
                    this.Arean.ShowTips(2, num2, string.Empty);
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(0, UnitySingleton<DataManager>.Instance.GetString(120104));
                }
                return;
            }
            // Compares the player's power with the opponent's power as shown in the label: a
            // weaker player gets tip 6, others get tip 1, both with the opponent's name. The fight
            // data is passed on either way.
            if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().PowerValue < int.Parse(this.CheckRole[num].AtackLabel.text))
            {
                this.Arean.ShowTips(6, 0, this.CheckRole[num].NameLabel.text);
            }
            else
            {
                this.Arean.ShowTips(1, 0, this.CheckRole[num].NameLabel.text);
            }
            // Marks the chosen row and hands the stored message, the player id and the rank to
            // UIArean.
            this.CheckRole[num].Checkbox.isChecked = true;
            this.Arean.InitData(this.info, this.CheckRole[num].Playerid, this.CheckRole[num].rank);
            return;
        }
        else
        {
            if (name.StartsWith("BtnHead"))
            {
                // The 1-based number from the button name becomes the zero-based slot used by the
                // choice menu actions.
                this.CurChooseIndex = int.Parse(name.Replace("BtnHead", string.Empty)) - 1;
                this.CheckObj.SetActive(true);
                return;
            }
            if (name == "BtnClose")
            {
                UnitySingleton<UIManager>.Instance.ShowArean(false);
                return;
            }
            if (name == "Btn")
            {
                // The request is only sent if function 7 is available; otherwise the click does
                // nothing.
                if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(7))
                {
                    return;
                }
                RelationUserListCmd relationUserListCmd = new RelationUserListCmd();
                relationUserListCmd.nType = 10;
                // This request goes through SendNoCRC, while the other requests in this class use
                // Send.
                UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize(relationUserListCmd));
                this.Arean.Hide();
                return;
            }
            else
            {
                if (name == "AddBtn")
                {
                    // Same purchases-left formula as the no-attacks branch, but reachable at any
                    // time.
                    byte b3 = 0;
                    if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetScriptDataValue("LevelArenaBuyCount_Day") != string.Empty)
                    {
                        b3 = byte.Parse(UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetScriptDataValue("LevelArenaBuyCount_Day"));
                    }
                    int num3 = this.info.nPerDayMaxBuyCount + UnitySingleton<DataManager>.Instance.GetMyVipSkyFightNum() - (int)b3;
                    if (num3 > 0)
                    {
                        this.Arean.ShowTips(2, num3, string.Empty);
                    }
                    else
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(0, UnitySingleton<DataManager>.Instance.GetString(120104));
                    }
                    return;
                }
                if (name == "CutBtn")
                {
                    // "=" marks no cooldown, so tip 3 is offered only while a countdown is shown.
                    if (!this.NetxLabel.text.Equals("="))
                    {
                        this.Arean.ShowTips(3, 0, string.Empty);
                    }
                    return;
                }
                if (name == "BtnGet")
                {
                    // The claim goes ahead only once the reward timer has reached zero.
                    if (this.nexttime == 0)
                    {
                        this.Arean.Hide();
                        UnitySingleton<UIManager>.Instance._ShowReward();
                    }
                    return;
                }
                switch (name)
                {
                    // The choice menu actions below use the slot saved by the last BtnHead click.
                    case "Btn_Chat":
                        UnitySingleton<UIManager>.Instance.ShowPrivateChat(this.CheckRole[this.CurChooseIndex].NameLabel.text);
                        this.Arean.Hide();
                        return;
                    case "Btn_Group":
                        // Team invites are refused in the camp battle scene with tip 100282.
                        if (UnitySingleton<SceneManager>.Instance.CurSceneType != SCENETYPE.ROOM_USAGE_CAMPBATTLE)
                        {
                            MSGC2S_INVITE2TEAM mSGC2S_INVITE2TEAM = new MSGC2S_INVITE2TEAM();
                            mSGC2S_INVITE2TEAM.szName = this.CheckRole[this.CurChooseIndex].NameLabel.text;
                            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mSGC2S_INVITE2TEAM));
                            this.CheckObj.SetActive(false);
                        }
                        else
                        {
                            UnitySingleton<UIManager>.Instance.ShowTip(0, UnitySingleton<DataManager>.Instance.GetString(100282));
                        }
                        return;
                    case "Btn_QuestInfo":
                        UnitySingleton<NetManager>.Instance.CheckRoleInfo(this.CheckRole[this.CurChooseIndex].Playerid);
                        this.Arean.Hide();
                        return;
                    case "Btn_AddFrend":
                        {
                            MSGC2S_NRELATION_ADD mSGC2S_NRELATION_ADD = new MSGC2S_NRELATION_ADD();
                            mSGC2S_NRELATION_ADD.nType = 1;
                            mSGC2S_NRELATION_ADD.szName = this.CheckRole[this.CurChooseIndex].NameLabel.text;
                            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mSGC2S_NRELATION_ADD));
                            this.CheckObj.SetActive(false);
                            return;
                        }
                    case "Close":
                        this.CheckObj.SetActive(false);
                        return;
                    case "Gold":
                        {
                            // Shows the tooltip for a fixed goods entry; if the lookup returns
                            // null, nothing is shown.
                            GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(33000);
                            if (goods != null)
                            {
                                UnitySingleton<UIManager>.Instance.ShowGoodsTips(goods, ShowType.SHOW_OTHER);
                                return;
                            }
                            return;
                        }
                    case "Weiwang":
                        {
                            GoodsData goods2 = UnitySingleton<GoodsManager>.Instance.GetGoods(33042);
                            if (goods2 != null)
                            {
                                UnitySingleton<UIManager>.Instance.ShowGoodsTips(goods2, ShowType.SHOW_OTHER);
                                return;
                            }
                            return;
                        }
                }
            }
        }
    }

    /// <summary>
    /// Recomputes remaining attacks using curConnt as the bought count; for example max 10,
    /// curConnt 3 and 4 used gives 9.
    /// </summary>
    public void ChangeCount(int curConnt)
    {
        byte b = 0;
        if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetScriptDataValue("LevelArenaCount_Day") != string.Empty)
        {
            b = byte.Parse(UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetScriptDataValue("LevelArenaCount_Day"));
        }
        this.LimitLabel.text = (this.info.nPerDayMaxAttackCount + curConnt - (int)b).ToString();
    }

    /// <summary>
    /// Leaves the same state as the cooldown expiring in FixedUpdate; zeroing the stored time keeps
    /// a later bNextTime from resuming the old countdown.
    /// </summary>
    public void ClearNextTime()
    {
        this.bNextTime = false;
        this.info.nNextCanAttackTime = 0u;
        this.NetxLabel.text = "=";
        this.NetxLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows tip 4 with the prestige gained and the gold amount as text, refreshes the prestige
    /// label, and starts the reward countdown from the server's next-claim seconds.
    /// </summary>
    public void GetReward(MSGS2C_LEVELARENA_GET_REWARD msg)
    {
        this.Arean.ShowTips(4, (int)msg.nGetWeiwang, msg.nGetGold.ToString());
        this.CachetlLabel.text = UnitySingleton<DataManager>.Instance.GetString(100079) + UnitySingleton<PlayerManager>.Instance.GetMainPlayer().Prestige.ToString();
        this.bDayTime = true;
        this.BtnGet.SetActive(false);
        this.nexttime = (int)msg.nNextGetRewardTime;
        this.TimeLabel.gameObject.SetActive(true);
        this.NextDaylabel.SetActive(true);
    }

    /// <summary>
    /// Each countdown adds fixedDeltaTime and ticks once per whole second, then resets its
    /// accumulator to zero, so any time past one second is dropped.
    /// </summary>
    private void FixedUpdate()
    {
        if (this.bNextTime)
        {
            this.next += Time.fixedDeltaTime;
            if (this.info.nNextCanAttackTime != 0u)
            {
                if (this.next >= 1f)
                {
                    this.next = 0f;
                    this.info.nNextCanAttackTime -= 1u;
                    // The seconds are split into hours, minutes and seconds; for example 3725
                    // ticks to 3724, giving 1, 2 and 4, shown as "01:02:04".
                    int num = (int)(this.info.nNextCanAttackTime / 3600u);
                    int num2 = (int)(this.info.nNextCanAttackTime - 3600u * (uint)num) / 60;
                    int num3 = (int)this.info.nNextCanAttackTime - num * 3600 - num2 * 60;
                    this.NetxLabel.text = string.Format("{0:00}:{1:00}:{2:00}", num, num2, num3);
                }
            }
            else
            {
                // At zero the cooldown label is hidden and set to "=" so CutBtn stops offering tip
                // 3.
                this.next = 0f;
                this.bNextTime = false;
                this.NetxLabel.text = "=";
                this.NetxLabel.gameObject.SetActive(false);
            }
        }
        if (this.bDayTime)
        {
            this.dayt += Time.fixedDeltaTime;
            if (this.nexttime != 0)
            {
                if (this.dayt >= 1f)
                {
                    this.dayt = 0f;
                    // Same split as the cooldown, with int arithmetic on nexttime.
                    this.nexttime--;
                    int num = this.nexttime / 3600;
                    int num2 = (this.nexttime - 3600 * num) / 60;
                    int num3 = this.nexttime - num * 3600 - num2 * 60;
                    this.TimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}", num, num2, num3);
                }
            }
            else
            {
                // When the reward timer ends the claim button reappears, except in the level arena
                // scene, the same rule Open uses.
                this.bDayTime = false;
                this.TimeLabel.gameObject.SetActive(false);
                this.NextDaylabel.SetActive(false);
                this.BtnGet.gameObject.SetActive(true);
                if (UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_LEVELARENA)
                {
                    this.BtnGet.gameObject.SetActive(false);
                }
            }
        }
    }
}
