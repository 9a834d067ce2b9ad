using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The camp war, the city war, the world boss, the gods cemetery and the banquet, fed by the server
/// stand-in after the game is entered as a user does.
/// </summary>
public class WarsTests
{
    const string UI = "UIManager/";

    public WarsTests()
    {
        TestGame.EnterGame();
    }

    // What the client sent as T (same family and msgtype), oldest first.
    static List<T> Sent<T>() where T : new()
    {
        CmdInfo mine = MySerializer.Parse(MySerializer.Serialize(new T()));
        List<T> list = new List<T>();
        foreach (CmdInfo cmd in PlayerMain.server.GameReceived())
        {
            if (cmd.Cmd == mine.Cmd && cmd.Param == mine.Param && cmd.body.Length > 1 && cmd.body[1] == mine.body[1])
                list.Add(MySerializer.Deserialize<T>(cmd.body));
        }
        return list;
    }

    static bool WaitSent<T>(int count) where T : new()
    {
        return TestGame.WaitFor(() => Sent<T>().Count >= count, 2f) && Sent<T>().Count == count;
    }

    static string Text(string path)
    {
        return GameObject.Find(UI + path).GetComponent<UILabel>().text;
    }

    static bool Active(string path)
    {
        return GameObject.Find(UI + path) != null;
    }

    static bool Shown(string path)
    {
        return TestGame.WaitFor(() => Active(path), 2f);
    }

    static void Server(string line)
    {
        TestGame.Do("server " + line);
    }

    static string Camper(int i, string name, int camp, int kills, int assists, int dies)
    {
        string p = " playerlist[" + i + "].";
        return p + "szName=" + name + p + "camp=" + camp + p + "kills=" + kills + p + "assists=" + assists + p + "dies=" + dies;
    }

    [Fact]
    public void CampWar_ResultListsEachCampByKillsThenAssistsThenFewerDeaths_AndLeaves()
    {
        Server("MSGS2C_PERSONALREWARDCAMPBATTLE nKills=7 nAssists=0 nDies=1");
        Server("MSGS2C_RESULTCAMPBATTLE num=5 selfExploit=40 nScore=3" + Camper(0, "A", 2, 5, 1, 3)
            + Camper(1, "B", 2, 5, 4, 9) + Camper(2, "C", 2, 5, 4, 2) + Camper(3, "D", 1, 2, 0, 0) + Camper(4, "E", 2, 7, 0, 1));
        Assert.True(Shown("UICampWar"));

        string left = "UICampWar/Panel1/CampInfo1/PlayerInfo00";
        Assert.Equal(new[] { "E", "C", "B", "A" }, new[] { Text(left + "0/NameLabel"), Text(left + "1/NameLabel"), Text(left + "2/NameLabel"), Text(left + "3/NameLabel") });
        Assert.Equal("D", Text("UICampWar/Panel2/CampInfo2/PlayerInfo000/NameLabel"));
        Assert.Equal("22     VS     2", Text("UICampWar/NumLabel"));
        Assert.Equal("[3c76ff]Chang'an[-] wins the camp battle!", Text("UICampWar/Frame/ResultLabel"));

        TestGame.Do("click " + UI + "UICampWar/Btn_Ok");
        Assert.True(WaitSent<MSGC2S_LEAVECAMPBATTLE>(1));
        Assert.False(Active("UICampWar"));
    }

    [Fact]
    public void CityWar_OpensFromTheHudWithItsPosts_AndWorshipsOncePerSecond()
    {
        TestGame.Do("click Btn_TradeWar");
        Assert.True(WaitSent<MSGC2S_FVF_QUERYINFO>(1));
        Server("MSGS2C_FVF_QUERYINFO myJob=0 num=2 data[0].pos=0 data[0].playerID=2001 data[0].name=Boss"
            + " data[1].pos=2 data[1].playerID=2002 data[1].name=Second worshipNum=5 familyName=Eagles familyRank=1 winTimes=3");
        Assert.True(Shown("UITradeWar/CityJobs/UISanto/Info"));
        Assert.Equal("Boss", Text("UITradeWar/CityJobs/UISanto/Info/Lab_Name"));
        Assert.Equal("Worshipped: 5", Text("UITradeWar/CityJobs/UISanto/Info/Lab_Num"));
        Assert.Equal("Vacant", Text("UITradeWar/CityJobs/UISecondSanto/NoInfo/Lab_Name"));
        Assert.Equal("Second", Text("UITradeWar/CityJobs/UISecondSanto2/Info/Lab_Name"));
        Assert.Equal("Eagles", Text("UITradeWar/Label_winName"));
        Assert.Equal("Icon_10001", GameObject.Find(UI + "UITradeWar/TradeRewards/Reward0/GoodsIcon").GetComponent<UISlicedSprite>().spriteName);

        TestGame.Do("click " + UI + "UITradeWar/Btn/Btn_Worship", "click " + UI + "UITradeWar/Btn/Btn_Worship");
        Assert.True(WaitSent<MSGC2S_FVF_WORSHIP>(1));
        TestGame.Do("wait 1.1", "click " + UI + "UITradeWar/Btn/Btn_Worship");
        Assert.True(WaitSent<MSGC2S_FVF_WORSHIP>(2));
        Server("MSGS2C_FVF_WORSHIP worshipNum=6");
        Assert.True(TestGame.WaitFor(() => Text("UITradeWar/CityJobs/UISanto/Info/Lab_Num") == "Worshipped: 6"));

        TestGame.Do("click " + UI + "UITradeWar/Btn/Btn_GetReward", "click " + UI + "UITradeWar/TradeRewards/Reward1");
        Assert.True(WaitSent<MSGC2S_FVF_REWARDGIFT>(1));
        Assert.True(Shown("UIGoodsTips"));
    }

    [Fact]
    public void CityWar_JoinsOnlyWhileTheWarRuns_AndWithAFamily()
    {
        // Saturday 20:30 UTC: the city war of Activities.xml (Saturday 20:00, an hour) runs.
        UnitySingleton<GameApp>.Instance.ServerTime = (ulong)new System.DateTimeOffset(2024, 6, 1, 20, 30, 0, System.TimeSpan.Zero).ToUnixTimeMilliseconds();
        Server("MSGS2C_FVF_QUERYINFO myJob=0 num=0");
        Assert.True(Shown("UITradeWar"));
        Assert.Equal("Trade war in progress, ends in:", Text("UITradeWar/Label_Time/Label"));
        TestGame.Do("click " + UI + "UITradeWar/Btn/Btn_JoinWar", "wait 0.5");
        Assert.Empty(Sent<MSGC2S_MISC_CHUANSONG>());

        Server("MSGS2C_FAMILY_INFO unFamilyID=5");
        TestGame.Do("wait 0.2", "click " + UI + "UITradeWar/Btn/Btn_JoinWar");
        Assert.True(WaitSent<MSGC2S_MISC_CHUANSONG>(1));
        Assert.Equal((byte)TELETYPE.TELETYPE_TRADEENTRY, Sent<MSGC2S_MISC_CHUANSONG>()[0].type);
        Assert.False(Active("UITradeWar"));
    }

    [Fact]
    public void CityWar_TheGovernorAppointsAMemberToAnEmptyPost_ButCannotWorshipHimself()
    {
        Server("MSGS2C_FVF_QUERYINFO myJob=1 num=1 data[0].pos=0 data[0].playerID=1001 data[0].name=Alice worshipNum=2");
        Assert.True(Shown("UITradeWar/CityJobs/UIThugs/NoInfo"));
        Assert.Equal("Vacant - click to appoint", Text("UITradeWar/CityJobs/UIThugs/NoInfo/Lab_Name"));

        TestGame.Do("click " + UI + "UITradeWar/CityJobs/UIThugs");
        Assert.True(WaitSent<MSGC2S_FVF_QUERYMEMBERLIST>(1));
        Server("MSGS2C_FVF_QUERYMEMBERLIST num=2 data[0].playerID=3001 data[0].name=Ann data[1].playerID=3002 data[1].name=Bob");
        Assert.True(Shown("UITradeWar/UITradeList/Panel/Grid/Member_1"));
        TestGame.Do("click " + UI + "UITradeWar/UITradeList/Panel/Grid/Member_1");
        Assert.True(WaitSent<MSGC2S_FVF_APPOINT>(1));
        Assert.Equal(3002u, Sent<MSGC2S_FVF_APPOINT>()[0].playerID);
        Assert.Equal((byte)TradesJobPos.eThugsTown, Sent<MSGC2S_FVF_APPOINT>()[0].pos);
        Server("MSGS2C_FVF_APPOINT info.playerID=3002 info.name=Bob");
        Assert.True(Shown("UITradeWar/CityJobs/UIThugs/Info"));
        Assert.Equal("Bob", Text("UITradeWar/CityJobs/UIThugs/Info/Lab_Name"));

        TestGame.Do("click " + UI + "UITradeWar/Btn/Btn_Worship", "wait 0.5");
        Assert.Empty(Sent<MSGC2S_FVF_WORSHIP>());
    }

    [Fact]
    public void CityWar_TheWarMapShowsTheSidePanel_WhichAsksForAndCountsDownTheTimeLeft()
    {
        UnitySingleton<SceneManager>.Instance.EnterMap(301);
        Assert.True(Shown("UITradeWarInfo"));
        Assert.True(WaitSent<MSGC2S_FVF_LEFTTIME>(1));
        Server("MSGS2C_FVF_LEFTTIME lefttime=125");
        Server("MSGS2C_FVF_OCCUPY name=Eagles");
        Assert.True(TestGame.WaitFor(() => Text("UITradeWarInfo/Frame/Label6") == "Eagles"));
        Assert.Equal("02:05", Text("UITradeWarInfo/Frame/Label7"));
        TestGame.Do("wait 1.1");
        Assert.Equal("02:04", Text("UITradeWarInfo/Frame/Label7"));

        UnitySingleton<SceneManager>.Instance.EnterMap(101);
        Assert.False(Active("UITradeWarInfo"));
    }

    [Fact]
    public void WorldBoss_KeepsWhoEntered_TheEndRankingOpensTheResult_AndTheClaimClosesTheReward()
    {
        Server("MSGS2C_ENTERLEADERWARREGION num=2 data[0].uid=5 data[0].szName=Ann data[1].uid=6 data[1].szName=Bob");
        Server("MSGS2C_RANKLEADERWARREGION");
        Assert.True(Shown("UIBossResult"));
        Assert.Equal("Bob", UnitySingleton<DataManager>.Instance.leaderwarjoinplayers[6]);

        Server("MSGS2C_SCRIPT_SETVAR szVarName=leaderwar_reward nValue=1");
        Assert.True(TestGame.WaitFor(() => GameObject.Find("Btn_GetBossReward") != null));
        TestGame.Do("click Btn_GetBossReward");
        Assert.True(WaitSent<MSGC2S_MISC_LEADERWARREGIONRANK>(1));
        Server("MSGS2C_MISCLEADERWARREGIONREWARD nRet=1");
        Assert.True(TestGame.WaitFor(() => GameObject.Find("Btn_GetBossReward") == null));
    }

    [Fact]
    public void Country_TheCampStateShowsTheGrandInfo_WhichAsksForTheWarReport()
    {
        Assert.Null(GameObject.Find("Btn_GetGrandInfo"));
        Server("MSGS2C_COUNTRY_GETVAR szVarName=CampState nValue=1");
        Assert.True(TestGame.WaitFor(() => GameObject.Find("Btn_GetGrandInfo") != null));
        TestGame.Do("click Btn_GetGrandInfo");
        Assert.True(WaitSent<MSGC2S_MISC_WORLDTREEWARRESULT>(1));
    }

    static void FloorCleared(int seconds)
    {
        Server("MSGS2C_SCRIPT_SETVAR szVarName=GodsCemetery_Schedule nValue=100");
        Server("MSGS2C_SCRIPT_SETVAR szVarName=godcemetery_reward_exp nValue=1000");
        Server("MSGS2C_SCRIPT_MSGBOX nScriptID=9 nBoxType=2 nTime=" + seconds);
        Assert.True(Shown("UIGodsReward"));
    }

    [Fact]
    public void GodsCemetery_AFloorRewardIsClaimedByTheButton_AndNotAgainByTheCountdown()
    {
        FloorCleared(3);
        Assert.Equal("Well done, you reached Floor 1!", Text("UIGodsReward/LabelFunction/LabelSchedule"));
        Assert.Equal("1000", Text("UIGodsReward/LabelFunction/LabelExp"));
        Assert.Equal("2500", Text("UIGodsReward/LabelFunction/LabelExp_"));
        Assert.Equal("Icon_20002", GameObject.Find(UI + "UIGodsReward/Panel/Grid/GoodsItem(Clone)/Icon").GetComponent<UISlicedSprite>().spriteName);

        TestGame.Do("click " + UI + "UIGodsReward/Button_Reward", "wait 4");
        Assert.Single(Sent<MSGC2S_MISC_GODCENETERYREWARD>());
        Assert.Equal(0, Sent<MSGC2S_SCRIPT_MSGBOX>()[0].nReturn);
        Assert.Single(Sent<MSGC2S_SCRIPT_MSGBOX>());
        Assert.False(Active("UIGodsReward"));
    }

    [Fact]
    public void GodsCemetery_AFloorRewardIsClaimedOnceWhenTheCountdownEnds()
    {
        FloorCleared(2);
        TestGame.Do("wait 1.1");
        Assert.Equal("Claim reward(1)", Text("UIGodsReward/Button_Reward/Label"));
        TestGame.Do("wait 3");
        Assert.Single(Sent<MSGC2S_MISC_GODCENETERYREWARD>());
        Assert.Equal(9, Sent<MSGC2S_SCRIPT_MSGBOX>()[0].nScriptID);
        Assert.Equal(1, Sent<MSGC2S_SCRIPT_MSGBOX>()[0].nReturn);
        Assert.False(Active("UIGodsReward"));
    }

    [Fact]
    public void GodsCemetery_TheEntryAnswersTheScript_OnlyWhileAttemptsRemain()
    {
        Server("MSGS2C_SCRIPT_SETVAR szVarName=GodsCemetery_Num nValue=2");
        Server("MSGS2C_SCRIPT_MSGBOX nScriptID=4 nBoxType=1");
        Assert.True(Shown("UIGodsCemtery"));
        Assert.Equal("Attempts left today: 0", Text("UIGodsCemtery/LabelFunction/LabelNum"));
        TestGame.Do("click " + UI + "UIGodsCemtery/Button_Enter", "wait 0.5");
        Assert.Empty(Sent<MSGC2S_SCRIPT_MSGBOX>());

        Server("MSGS2C_SCRIPT_SETVAR szVarName=GodsCemetery_Num nValue=1");
        Server("MSGS2C_MISCGODCENETERYREWARD nRet=1");
        Assert.True(TestGame.WaitFor(() => Text("UIGodsCemtery/LabelFunction/LabelNum") == "Attempts left today: 1"));
        TestGame.Do("click " + UI + "UIGodsCemtery/Button_Enter");
        Assert.True(WaitSent<MSGC2S_SCRIPT_MSGBOX>(1));
        Assert.Equal(1, Sent<MSGC2S_SCRIPT_MSGBOX>()[0].nReturn);
    }

    [Fact]
    public void GodsCemetery_TheRunPanelPricesTheBlessing_AndBuysItOnlyWithEnoughGems()
    {
        UnitySingleton<SceneManager>.Instance.EnterMap(701);
        Assert.True(Shown("UIGodsCemteryMessage") && Shown("UIGodsInfo"));
        Assert.Equal("[ff0000]500[-]", Text("UIGodsCemteryMessage/Frame/Label_Pow"));
        Server("MSGS2C_SHOWREGIONRECOUNTDIALOG internalid=11 strParams=7");
        Assert.True(TestGame.WaitFor(() => Text("UIGodsCemteryMessage/LabelFunction/Label_MonsterNum") == "7"));
        TestGame.Do("click " + UI + "UIGodsCemteryMessage/Button_Buff");
        Assert.Equal("10", Text("UIGodsCemteryMessage/Buff/UIBUFF/Label_Gem"));

        TestGame.Do("click " + UI + "UIGodsCemteryMessage/Button_Up");
        Assert.True(Shown("UICharge"));
        UnitySingleton<PlayerManager>.Instance.GetMainPlayer().pGem = 10;
        TestGame.Do("click " + UI + "UIGodsCemteryMessage/Button_Up");
        Assert.True(WaitSent<MSGC2S_MISC_GODCENETERYBUFFBUY>(1));
        Server("MSGS2C_SCRIPT_SETVAR szVarName=godcemetery_buff_level nValue=1");
        Server("MSGS2C_MISCGODCENETERYBUFFBUY nRet=1");
        Assert.True(TestGame.WaitFor(() => Text("UIGodsCemteryMessage/Buff/UIBUFF/Label_Gem") == "40"));
        Assert.Equal("2%", Text("UIGodsCemteryMessage/Buff/UIBUFF/Label_ATK"));
    }

    [Fact]
    public void Banquet_TheEndOfTheMeditationShowsItsTotals()
    {
        Server("MSGS2C_SITDOWN_ACTIVITYEND nActivityExp=12000 nActivityLilian=340");
        Assert.True(Shown("UISeaSkyGrandBanquet"));
        Assert.Equal("12000", Text("UISeaSkyGrandBanquet/Lable_Exp"));
        Assert.Equal("340", Text("UISeaSkyGrandBanquet/Lable_LifeExp"));
        TestGame.Do("click " + UI + "UISeaSkyGrandBanquet/Btn_Close");
        Assert.False(Active("UISeaSkyGrandBanquet"));
    }
}
