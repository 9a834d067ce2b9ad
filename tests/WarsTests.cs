/*
 * Tests for the camp war, city war, world boss, country war report, gods cemetery and banquet
 * screens. Each test drives the game only as the user and server would: it feeds server messages
 * through Server, clicks with Do, and checks window labels under the UIManager root. It reads
 * outgoing traffic with Sent and WaitSent. Every test depends on the constructor having entered
 * the game first, because all of them share the one engine world that TestGame holds.
 */
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// The camp war, the city war, the world boss, the gods cemetery and the banquet, fed by the server
/// stand-in after the game is entered as a user does.
/// </summary>
public class WarsTests
{
    /// <summary>
    /// Game windows sit under this root object, so Text, Active and Opens add it to the path. HUD
    /// buttons such as Btn_TradeWar and Btn_GetBossReward are looked up without it.
    /// </summary>
    const string UI = "UIManager/";

    public WarsTests()
    {
        EnterGame();
    }

    static string Text(string path)
    {
        return Label(UI + path);
    }

    static bool Active(string path)
    {
        return Shown(UI + path);
    }

    /// <summary>Runs frames until the window at path shows.</summary>
    static bool Opens(string path)
    {
        // Waits at most two simulated seconds, so a window that never opens fails the test
        // quickly.
        return WaitFor(() => Active(path), 2f);
    }

    /// <summary>
    /// Builds the fields for entry i of a camp battle result, with a leading space so the pieces
    /// can be appended to the message line. For example, Camper(3, "D", 1, 2, 0, 0) gives "
    /// playerlist[3].szName=D playerlist[3].camp=1 playerlist[3].kills=2 …".
    /// </summary>
    static string Camper(int i, string name, int camp, int kills, int assists, int dies)
    {
        string p = " playerlist[" + i + "].";
        return p + "szName=" + name + p + "camp=" + camp + p + "kills=" + kills + p + "assists=" + assists + p + "dies=" + dies;
    }

    [Fact]
    public void CampWar_ResultListsEachCampByKillsThenAssistsThenFewerDeaths_AndLeaves()
    {
        Server("MSGS2C_PERSONALREWARDCAMPBATTLE nKills=7 nAssists=0 nDies=1");
        // Camp 2 puts E first with 7 kills, then A, B and C with 5 kills each. B and C beat A on
        // assists (4 against 1), and C comes before B on fewer deaths (2 against 9). That gives
        // the order E, C, B, A checked below, while D is alone in camp 1.
        Server("MSGS2C_RESULTCAMPBATTLE num=5 selfExploit=40 nScore=3" + Camper(0, "A", 2, 5, 1, 3)
            + Camper(1, "B", 2, 5, 4, 9) + Camper(2, "C", 2, 5, 4, 2) + Camper(3, "D", 1, 2, 0, 0) + Camper(4, "E", 2, 7, 0, 1));
        Assert.True(Opens("UICampWar"));

        string left = "UICampWar/Panel1/CampInfo1/PlayerInfo00";
        Assert.Equal(new[] { "E", "C", "B", "A" }, new[] { Text(left + "0/NameLabel"), Text(left + "1/NameLabel"), Text(left + "2/NameLabel"), Text(left + "3/NameLabel") });
        Assert.Equal("D", Text("UICampWar/Panel2/CampInfo2/PlayerInfo000/NameLabel"));
        // Each side's count is its players' total kills: 5+5+5+7 = 22 for camp 2, and 2 for camp
        // 1.
        Assert.Equal("22     VS     2", Text("UICampWar/NumLabel"));
        Assert.Equal("[3c76ff]Chang'an[-] wins the camp battle!", Text("UICampWar/Frame/ResultLabel"));

        Do("click " + UI + "UICampWar/Btn_Ok");
        // WaitSent checks the count exactly, so clicking Btn_Ok must send the leave request only
        // once.
        WaitSent<MSGC2S_LEAVECAMPBATTLE>();
        Assert.False(Active("UICampWar"));
    }

    [Fact]
    public void CityWar_OpensFromTheHudWithItsPosts_AndWorshipsOncePerSecond()
    {
        Do("click Btn_TradeWar");
        WaitSent<MSGC2S_FVF_QUERYINFO>();
        // Posts 0 and 2 are filled. The post in between has no holder, so its NoInfo view with
        // "Vacant" is shown.
        Server("MSGS2C_FVF_QUERYINFO myJob=0 num=2 data[0].pos=0 data[0].playerID=2001 data[0].name=Boss"
            + " data[1].pos=2 data[1].playerID=2002 data[1].name=Second worshipNum=5 familyName=Eagles familyRank=1 winTimes=3");
        Assert.True(Opens("UITradeWar/CityJobs/UISanto/Info"));
        Assert.Equal("Boss", Text("UITradeWar/CityJobs/UISanto/Info/Lab_Name"));
        Assert.Equal("Worshipped: 5", Text("UITradeWar/CityJobs/UISanto/Info/Lab_Num"));
        Assert.Equal("Vacant", Text("UITradeWar/CityJobs/UISecondSanto/NoInfo/Lab_Name"));
        Assert.Equal("Second", Text("UITradeWar/CityJobs/UISecondSanto2/Info/Lab_Name"));
        Assert.Equal("Eagles", Text("UITradeWar/Label_winName"));
        Assert.Equal("Icon_10001", Find<UISlicedSprite>(UI + "UITradeWar/TradeRewards/Reward0/GoodsIcon").spriteName);

        // Two quick clicks send only one worship, because the second falls inside the one-second
        // limit. After waiting 1.1 seconds, the next click sends the second one.
        Do("click " + UI + "UITradeWar/Btn/Btn_Worship", "click " + UI + "UITradeWar/Btn/Btn_Worship");
        WaitSent<MSGC2S_FVF_WORSHIP>();
        Do("wait 1.1", "click " + UI + "UITradeWar/Btn/Btn_Worship");
        WaitSent<MSGC2S_FVF_WORSHIP>(2);
        Server("MSGS2C_FVF_WORSHIP worshipNum=6");
        Assert.True(WaitFor(() => Text("UITradeWar/CityJobs/UISanto/Info/Lab_Num") == "Worshipped: 6"));

        // Claiming sends the gift request. Clicking a reward slot opens the goods tips window
        // instead of sending anything.
        Do("click " + UI + "UITradeWar/Btn/Btn_GetReward", "click " + UI + "UITradeWar/TradeRewards/Reward1");
        WaitSent<MSGC2S_FVF_REWARDGIFT>();
        Assert.True(Opens("UIGoodsTips"));

        // A reward the goods table lacks hides its icon; the next answer that knows it shows it again.
        const string icon = "UITradeWar/TradeRewards/Reward0/GoodsIcon";
        // The reward's goods index is changed in place in the loaded table. Putting back 10001
        // lets the second answer find the goods again, which brings back the Icon_10001 sprite
        // seen above.
        TradeGoodsInfo reward = UnitySingleton<DataManager>.Instance.tradeWarGoods.TradeGoodsList[0];
        reward.Index = 1;
        // An answer with num=0 posts still redraws the reward icons, so it is enough to make the
        // hidden or shown icon take effect.
        Server("MSGS2C_FVF_QUERYINFO myJob=0 num=0", () => !Active(icon));
        reward.Index = 10001;
        Server("MSGS2C_FVF_QUERYINFO myJob=0 num=0", () => Active(icon));
    }

    [Fact]
    public void CityWar_JoinsOnlyWhileTheWarRuns_AndWithAFamily()
    {
        // Saturday 20:30 UTC: the city war of Activities.xml (Saturday 20:00, an hour) runs.
        UnitySingleton<GameApp>.Instance.ServerTime = (ulong)new System.DateTimeOffset(2024, 6, 1, 20, 30, 0, System.TimeSpan.Zero).ToUnixTimeMilliseconds();
        Server("MSGS2C_FVF_QUERYINFO myJob=0 num=0");
        Assert.True(Opens("UITradeWar"));
        Assert.Equal("Trade war in progress, ends in:", Text("UITradeWar/Label_Time/Label"));
        // With no family ID known yet, Join does nothing. The half-second wait gives any teleport
        // request time to appear before the test checks that none was sent.
        Do("click " + UI + "UITradeWar/Btn/Btn_JoinWar", "wait 0.5");
        Assert.Empty(Sent<MSGC2S_MISC_CHUANSONG>());

        // Frames run until the family ID is stored, so the next click sees the player as a family
        // member.
        Server("MSGS2C_FAMILY_INFO unFamilyID=5", () => UnitySingleton<DataManager>.Instance.MyTradeInfo.unFamilyID == 5);
        Do("click " + UI + "UITradeWar/Btn/Btn_JoinWar");
        // The join teleports with the trade-entry type and closes the war window.
        Assert.Equal((byte)TELETYPE.TELETYPE_TRADEENTRY, WaitSent<MSGC2S_MISC_CHUANSONG>().type);
        Assert.False(Active("UITradeWar"));
    }

    [Fact]
    public void CityWar_TheGovernorAppointsAMemberToAnEmptyPost_ButCannotWorshipHimself()
    {
        // With myJob=1 an empty post asks to be appointed, not just "Vacant" as with myJob=0.
        // Alice, the role entered in the constructor, holds post 0 herself.
        Server("MSGS2C_FVF_QUERYINFO myJob=1 num=1 data[0].pos=0 data[0].playerID=1001 data[0].name=Alice worshipNum=2");
        Assert.True(Opens("UITradeWar/CityJobs/UIThugs/NoInfo"));
        Assert.Equal("Vacant - click to appoint", Text("UITradeWar/CityJobs/UIThugs/NoInfo/Lab_Name"));

        Do("click " + UI + "UITradeWar/CityJobs/UIThugs");
        WaitSent<MSGC2S_FVF_QUERYMEMBERLIST>();
        Server("MSGS2C_FVF_QUERYMEMBERLIST num=2 data[0].playerID=3001 data[0].name=Ann data[1].playerID=3002 data[1].name=Bob");
        // The member list is built from the answer in order, so Member_1 is Bob. The appointment
        // then carries his ID 3002 and the Thugs post.
        Assert.True(Opens("UITradeWar/UITradeList/Panel/Grid/Member_1"));
        Do("click " + UI + "UITradeWar/UITradeList/Panel/Grid/Member_1");
        MSGC2S_FVF_APPOINT appoint = WaitSent<MSGC2S_FVF_APPOINT>();
        Assert.Equal(3002u, appoint.playerID);
        Assert.Equal((byte)TradesJobPos.eThugsTown, appoint.pos);
        Server("MSGS2C_FVF_APPOINT info.playerID=3002 info.name=Bob");
        Assert.True(Opens("UITradeWar/CityJobs/UIThugs/Info"));
        Assert.Equal("Bob", Text("UITradeWar/CityJobs/UIThugs/Info/Lab_Name"));

        // Alice holds the first post herself, so Worship sends nothing.
        Do("click " + UI + "UITradeWar/Btn/Btn_Worship", "wait 0.5");
        Assert.Empty(Sent<MSGC2S_FVF_WORSHIP>());
    }

    [Fact]
    public void CityWar_TheWarMapShowsTheSidePanel_WhichAsksForAndCountsDownTheTimeLeft()
    {
        // Entering map 301 alone opens the side panel and asks the server for the time left.
        UnitySingleton<SceneManager>.Instance.EnterMap(301);
        Assert.True(Opens("UITradeWarInfo"));
        WaitSent<MSGC2S_FVF_LEFTTIME>();
        Server("MSGS2C_FVF_LEFTTIME lefttime=125");
        Server("MSGS2C_FVF_OCCUPY name=Eagles");
        Assert.True(WaitFor(() => Text("UITradeWarInfo/Frame/Label6") == "Eagles"));
        // 125 seconds is 2 minutes 5 seconds, shown as "02:05". After 1.1 simulated seconds it
        // counts down on its own to "02:04".
        Assert.Equal("02:05", Text("UITradeWarInfo/Frame/Label7"));
        Do("wait 1.1");
        Assert.Equal("02:04", Text("UITradeWarInfo/Frame/Label7"));

        // Leaving for map 101 closes the panel.
        UnitySingleton<SceneManager>.Instance.EnterMap(101);
        Assert.False(Active("UITradeWarInfo"));
    }

    [Fact]
    public void WorldBoss_KeepsWhoEntered_TheEndRankingOpensTheResult_AndTheClaimClosesTheReward()
    {
        Server("MSGS2C_ENTERLEADERWARREGION num=2 data[0].uid=5 data[0].szName=Ann data[1].uid=6 data[1].szName=Bob");
        Server("MSGS2C_RANKLEADERWARREGION");
        Assert.True(Opens("UIBossResult"));
        // Entrants are stored by uid, so uid 6 maps to Bob.
        Assert.Equal("Bob", UnitySingleton<DataManager>.Instance.leaderwarjoinplayers[6]);

        // The script variable leaderwar_reward=1 shows the HUD claim button. A reward answer with
        // nRet=1 hides it again.
        Server("MSGS2C_SCRIPT_SETVAR szVarName=leaderwar_reward nValue=1");
        Assert.True(WaitFor(() => Shown("Btn_GetBossReward")));
        Do("click Btn_GetBossReward");
        WaitSent<MSGC2S_MISC_LEADERWARREGIONRANK>();
        Server("MSGS2C_MISCLEADERWARREGIONREWARD nRet=1");
        Assert.True(WaitFor(() => !Shown("Btn_GetBossReward")));
    }

    [Fact]
    public void Country_TheCampStateShowsTheGrandInfo_WhichAsksForTheWarReport()
    {
        // The button stays hidden until the country variable CampState is 1.
        Assert.False(Shown("Btn_GetGrandInfo"));
        Server("MSGS2C_COUNTRY_GETVAR szVarName=CampState nValue=1");
        Assert.True(WaitFor(() => Shown("Btn_GetGrandInfo")));
        Do("click Btn_GetGrandInfo");
        WaitSent<MSGC2S_MISC_WORLDTREEWARRESULT>();
    }

    /// <summary>
    /// Sets the floor progress and experience variables, then sends a script message box for script
    /// 9 with box type 2 and a countdown of the given seconds. This opens the floor reward window.
    /// </summary>
    static void FloorCleared(int seconds)
    {
        Server("MSGS2C_SCRIPT_SETVAR szVarName=GodsCemetery_Schedule nValue=100");
        Server("MSGS2C_SCRIPT_SETVAR szVarName=godcemetery_reward_exp nValue=1000");
        Server("MSGS2C_SCRIPT_MSGBOX nScriptID=9 nBoxType=2 nTime=" + seconds);
        Assert.True(Opens("UIGodsReward"));
    }

    [Fact]
    public void GodsCemetery_AFloorRewardIsClaimedOnce_ByTheButtonOrWhenTheCountdownEnds()
    {
        FloorCleared(3);
        Assert.Equal("Well done, you reached Floor 1!", Text("UIGodsReward/LabelFunction/LabelSchedule"));
        Assert.Equal("1000", Text("UIGodsReward/LabelFunction/LabelExp"));
        Assert.Equal("2500", Text("UIGodsReward/LabelFunction/LabelExp_"));
        Assert.Equal("Icon_20002", Find<UISlicedSprite>(UI + "UIGodsReward/Panel/Grid/GoodsItem(Clone)/Icon").spriteName);
        // Clicking the button and then waiting past the 3-second countdown sends exactly one
        // reply, with nReturn 0, and one reward claim. So the countdown does not claim a second
        // time.
        Do("click " + UI + "UIGodsReward/Button_Reward", "wait 4");
        Assert.Equal(0, WaitSent<MSGC2S_SCRIPT_MSGBOX>().nReturn);
        WaitSent<MSGC2S_MISC_GODCENETERYREWARD>();
        Assert.False(Active("UIGodsReward"));

        FloorCleared(2);
        // With a 2-second countdown, the button reads 1 after 1.1 seconds. When the countdown runs
        // out, it sends the second reply itself, with nReturn 1 and script ID 9. The exact count
        // of 2 also shows that only one claim is made.
        Do("wait 1.1");
        Assert.Equal("Claim reward(1)", Text("UIGodsReward/Button_Reward/Label"));
        Do("wait 3");
        MSGC2S_SCRIPT_MSGBOX box = WaitSent<MSGC2S_SCRIPT_MSGBOX>(2);
        Assert.Equal(9, box.nScriptID);
        Assert.Equal(1, box.nReturn);
        WaitSent<MSGC2S_MISC_GODCENETERYREWARD>(2);
        Assert.False(Active("UIGodsReward"));
    }

    [Fact]
    public void GodsCemetery_TheEntryAnswersTheScript_OnlyWhileAttemptsRemain()
    {
        // A GodsCemetery_Num of 2 shows 0 attempts left, and with no attempts Enter sends no
        // script reply.
        Server("MSGS2C_SCRIPT_SETVAR szVarName=GodsCemetery_Num nValue=2");
        Server("MSGS2C_SCRIPT_MSGBOX nScriptID=4 nBoxType=1");
        Assert.True(Opens("UIGodsCemtery"));
        Assert.Equal("Attempts left today: 0", Text("UIGodsCemtery/LabelFunction/LabelNum"));
        Do("click " + UI + "UIGodsCemtery/Button_Enter", "wait 0.5");
        Assert.Empty(Sent<MSGC2S_SCRIPT_MSGBOX>());

        Server("MSGS2C_SCRIPT_SETVAR szVarName=GodsCemetery_Num nValue=1");
        // The reward answer refreshes the label from the new GodsCemetery_Num of 1, which gives 1
        // attempt left.
        Server("MSGS2C_MISCGODCENETERYREWARD nRet=1");
        Assert.True(WaitFor(() => Text("UIGodsCemtery/LabelFunction/LabelNum") == "Attempts left today: 1"));
        Do("click " + UI + "UIGodsCemtery/Button_Enter");
        Assert.Equal(1, WaitSent<MSGC2S_SCRIPT_MSGBOX>().nReturn);
    }

    [Fact]
    public void GodsCemetery_TheRunPanelPricesTheBlessing_AndBuysItOnlyWithEnoughGems()
    {
        UnitySingleton<SceneManager>.Instance.EnterMap(701);
        Assert.True(Opens("UIGodsCemteryMessage") && Opens("UIGodsInfo"));
        Assert.Equal("[ff0000]500[-]", Text("UIGodsCemteryMessage/Frame/Label_Pow"));
        // For internalid 11, strParams holds the count of monsters shown on the panel.
        Server("MSGS2C_SHOWREGIONRECOUNTDIALOG internalid=11 strParams=7");
        Assert.True(WaitFor(() => Text("UIGodsCemteryMessage/LabelFunction/Label_MonsterNum") == "7"));
        Do("click " + UI + "UIGodsCemteryMessage/Button_Buff");
        Assert.Equal("10", Text("UIGodsCemteryMessage/Buff/UIBUFF/Label_Gem"));

        // With too few gems, Up opens the charge window instead. Once pGem is set to 10, the same
        // click sends the buy request.
        Do("click " + UI + "UIGodsCemteryMessage/Button_Up");
        Assert.True(Opens("UICharge"));
        UnitySingleton<PlayerManager>.Instance.GetMainPlayer().pGem = 10;
        Do("click " + UI + "UIGodsCemteryMessage/Button_Up");
        WaitSent<MSGC2S_MISC_GODCENETERYBUFFBUY>();
        Server("MSGS2C_SCRIPT_SETVAR szVarName=godcemetery_buff_level nValue=1");
        Server("MSGS2C_MISCGODCENETERYBUFFBUY nRet=1");
        // After buff level 1, the next step is priced at 40 gems and the attack bonus reads 2%.
        Assert.True(WaitFor(() => Text("UIGodsCemteryMessage/Buff/UIBUFF/Label_Gem") == "40"));
        Assert.Equal("2%", Text("UIGodsCemteryMessage/Buff/UIBUFF/Label_ATK"));
    }

    [Fact]
    public void Banquet_TheEndOfTheMeditationShowsItsTotals()
    {
        // The activity-end message alone opens the banquet totals window with its experience and
        // Lilian values.
        Server("MSGS2C_SITDOWN_ACTIVITYEND nActivityExp=12000 nActivityLilian=340");
        Assert.True(Opens("UISeaSkyGrandBanquet"));
        Assert.Equal("12000", Text("UISeaSkyGrandBanquet/Lable_Exp"));
        Assert.Equal("340", Text("UISeaSkyGrandBanquet/Lable_LifeExp"));
        Do("click " + UI + "UISeaSkyGrandBanquet/Btn_Close");
        Assert.False(Active("UISeaSkyGrandBanquet"));
    }
}
