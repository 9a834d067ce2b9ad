using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The arena (UISkyInfo, UICenter with UIArean, UISkyRank) and the duel (UIDuelTemple, UIDuelTimeShow,
/// UIDuelResult), fed by the server stand-in.
/// </summary>
public class ArenaTests
{
    const string Center = "UIManager/UICenter/";
    const string Lobby = "UIManager/UIDuelTemple/";
    const string BoxOK = "UIManager/UIMessageBox/Btn_OK";

    public ArenaTests()
    {
        TestGame.EnterGame();
    }

    // msgtypes the client sent in a message family, oldest first
    static List<byte> Sent(CMDLocalClientParam family)
    {
        List<byte> types = new List<byte>();
        foreach (CmdInfo cmd in PlayerMain.server.GameReceived())
        {
            if (cmd.Cmd == (int)CMDType.LocalClient && cmd.Param == (int)family)
                types.Add(MySerializer.Deserialize<MSGS2C_LEVELARENA>(cmd.body).msgtype);
        }
        return types;
    }

    static T LastSent<T>(CMDLocalClientParam family)
    {
        CmdInfo[] cmds = PlayerMain.server.GameReceived();
        for (int i = cmds.Length - 1; i >= 0; i--)
        {
            if (cmds[i].Param == (int)family)
                return MySerializer.Deserialize<T>(cmds[i].body);
        }
        return default(T);
    }

    static bool WaitSent(CMDLocalClientParam family, object type)
    {
        return TestGame.WaitFor(() => Sent(family).Contains(Convert.ToByte(type)), 2f);
    }

    static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    static bool Active(string path)
    {
        return GameObject.Find(path) != null;
    }

    /// <summary>
    /// The arena as the activity link opens it: the info window asks for the list, the server sends
    /// the player's arena state and then the opponents.
    /// </summary>
    static void OpenArena(string state)
    {
        UnitySingleton<UIManager>.Instance.OpenUI(INTERFACE_TYPE.UIARENA);
        TestGame.Do("click Btn_GoSkyFloor");
        Assert.True(WaitSent(CMDLocalClientParam.ns_aeenalevel, LevelArenaMsg.MSGC2S_QUESTARENALIST));
        TestGame.Do("server MSGS2C_RETURNLARENALIST nCurRank=12 nHighRank=8 nPerDayMaxAttackCount=5 " + state);
        Assert.True(TestGame.WaitFor(() => Active(Center + "LeftUI")));
        TestGame.Do("server MSGS2C_LEVELARENA_PLAYER_LIST nSelfRank=12 nRanksNum=3"
            + " data[0].nRank=30 data[0].nPlayerID=7 data[0].sPlayerName=Wu data[0].nFightPower=50 data[0].Occ=1"
            + " data[1].nRank=10 data[1].nPlayerID=5 data[1].sPlayerName=Lin data[1].nFightPower=90 data[1].Occ=2"
            + " data[2].nRank=20 data[2].nPlayerID=6 data[2].sPlayerName=Qin data[2].nFightPower=70 data[2].Occ=3");
        Assert.True(TestGame.WaitFor(() => Active(Center + "RightUI/Center/CheckBox1")));
    }

    static void SetVar(string name, int value)
    {
        TestGame.Do("server MSGS2C_SCRIPT_SETVAR szVarName=" + name + " nValue=" + value);
        TestGame.WaitFor(() => UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData(name) == value, 2f);
    }

    [Fact]
    public void ArenaListsOpponentsByRankAndAttacksWithinTheAttempts()
    {
        SetVar("LevelArenaCount_Day", 2);
        OpenArena("nHistoryNum=2 data[0].ucIsAttack=1 data[0].ucWin=2 data[0].Playername=Wu"
            + " data[1].ucIsAttack=2 data[1].ucWin=1 data[1].Playername=Qin nRewardRank=5 nNextGetRewardTime=0");

        Assert.Equal("Current rank: 12", Text(Center + "LeftUI/PlayerInfo/RankingLabel"));
        Assert.Equal("You challenged Wu - won", Text(Center + "LeftUI/RecentRecord/Label1"));
        Assert.Equal("Qin challenged you - lost", Text(Center + "LeftUI/RecentRecord/Label2"));
        Assert.False(Active(Center + "LeftUI/RecentRecord/Label3"));
        Assert.Equal("3", Text(Center + "RightUI/Below/NumLabel"));
        Assert.Equal("5000", Text(Center + "RightUI/Top/AwardLabel"));
        Assert.Equal("10", Text(Center + "RightUI/Center/CheckBox1/RankLabel"));
        Assert.Equal("Lin", Text(Center + "RightUI/Center/CheckBox1/NameLabel"));
        Assert.Equal("Wu", Text(Center + "RightUI/Center/CheckBox3/NameLabel"));
        Assert.False(Active(Center + "RightUI/Center/CheckBox4"));

        TestGame.Do("click AtackIcon1");
        Assert.Equal("Lin is stronger than you. Challenge anyway?", Text("UIManager/UIMessageBox/Label_Text"));
        TestGame.Do("click " + BoxOK);
        Assert.True(WaitSent(CMDLocalClientParam.ns_aeenalevel, LevelArenaMsg.MSGC2S_LEVELARENA_CHALLENGE));
        MSGC2S_LEVELARENA_CHALLENGE sent = LastSent<MSGC2S_LEVELARENA_CHALLENGE>(CMDLocalClientParam.ns_aeenalevel);
        Assert.Equal(5u, sent.nPlayerID);
        Assert.Equal(10u, sent.nRank);
    }

    [Fact]
    public void ArenaOutOfAttemptsOffersABuyUntilTheBuysAreUsed()
    {
        SetVar("LevelArenaCount_Day", 5);
        OpenArena("nPerDayMaxBuyCount=1");
        Assert.Equal("0", Text(Center + "RightUI/Below/NumLabel"));

        TestGame.Do("click AtackIcon2");
        Assert.Equal("Buy one more arena fight? 1 left today.", Text("UIManager/UIMessageBox/Label_Text"));
        TestGame.Do("click " + BoxOK);
        Assert.True(WaitSent(CMDLocalClientParam.ns_aeenalevel, LevelArenaMsg.MSGC2S_LEVELARENA_BUYCOUNT));
        TestGame.Do("server MSGS2C_LEVELARENA_BUYCOUNT nBuyCount=1");
        Assert.True(TestGame.WaitFor(() => Text(Center + "RightUI/Below/NumLabel") == "1", 2f));

        // the bought fight used too: no buy is left, only the limit tip
        SetVar("LevelArenaBuyCount_Day", 1);
        SetVar("LevelArenaCount_Day", 6);
        TestGame.Do("click AtackIcon2");
        Assert.False(Active("UIManager/UIMessageBox"));
        Assert.Equal("No arena fights left today.", Text("UIManager/UITopTip/Label_Tip"));
        Assert.DoesNotContain((byte)LevelArenaMsg.MSGC2S_LEVELARENA_CHALLENGE, Sent(CMDLocalClientParam.ns_aeenalevel));
    }

    [Fact]
    public void ArenaChallengeDuringTheCooldownOffersToClearIt()
    {
        OpenArena("nNextCanAttackTime=100");
        TestGame.Do("wait 1.1");
        Assert.StartsWith("00:01:3", Text(Center + "RightUI/Below/TimeLabel"));

        TestGame.Do("click AtackIcon3", "click " + BoxOK);
        Assert.Equal("Pay to clear the arena cooldown?", Text("UIManager/UIMessageBox/Label_Text"));
        TestGame.Do("click " + BoxOK);
        Assert.True(WaitSent(CMDLocalClientParam.ns_aeenalevel, LevelArenaMsg.MSGC2S_LEVELARENA_CLEARTIME));
        Assert.DoesNotContain((byte)LevelArenaMsg.MSGC2S_LEVELARENA_CHALLENGE, Sent(CMDLocalClientParam.ns_aeenalevel));
        TestGame.Do("server MSGS2C_LEVELARENA_CLEARTIME");
        Assert.True(TestGame.WaitFor(() => !Active(Center + "RightUI/Below/TimeLabel"), 2f));
    }

    [Fact]
    public void ArenaDailyRewardShowsItsButtonWhenTheCountdownEnds()
    {
        OpenArena("nRewardRank=1 nNextGetRewardTime=2");
        Assert.False(Active(Center + "RightUI/Top/BtnGet"));
        Assert.Equal("10000", Text(Center + "RightUI/Top/AwardLabel"));
        TestGame.Do("wait 3");
        Assert.True(Active(Center + "RightUI/Top/BtnGet"));
        Assert.False(Active(Center + "RightUI/Top/TimeLabel"));

        TestGame.Do("server MSGS2C_LEVELARENA_GET_REWARD nGetWeiwang=500 nGetGold=10000 nNextGetRewardTime=60");
        Assert.True(TestGame.WaitFor(() => !Active(Center + "RightUI/Top/BtnGet"), 2f));
        Assert.Equal("Arena reward: 500 prestige and 10000 gold.", Text("UIManager/UITopTip/Label_Tip"));
    }

    [Fact]
    public void ArenaRankingButtonWaitsForItsLevelAndTheListOpensTheRanking()
    {
        OpenArena("");
        TestGame.Do("click " + Center + "Btn");
        Assert.True(Active("UIManager/UICenter"));
        Assert.Null(LastSent<RelationUserListCmd>(CMDLocalClientParam.nsrelation));

        TestGame.Do("click " + Center + "BtnClose");
        TestGame.Do("server MSGS2C_LEVELARENA_PLAYER_LIST nSelfRank=12 nRanksNum=2"
            + " data[0].nRank=1 data[0].sPlayerName=Lin data[0].Occ=2 data[0].sex=1"
            + " data[1].nRank=2 data[1].sPlayerName=Wu");
        Assert.True(TestGame.WaitFor(() => Active("UIManager/UISkyRank"), 2f));
        Assert.False(Active("UIManager/UICenter"));
        Assert.Equal("12", Text("UIManager/UISkyRank/Label_Rank"));
        Assert.Equal("Lin", Text("UIManager/UISkyRank/Panel_Sky/Grid/CheckBox0/NameLabel"));
        Assert.False(Active("UIManager/UISkyRank/Panel_Sky/Grid/CheckBox2"));
        TestGame.Do("click btn_SkyClose");
        Assert.False(Active("UIManager/UISkyRank"));
    }

    [Fact]
    public void DuelMatchGoesFromQueueingToMatched()
    {
        UnitySingleton<UIManager>.Instance.OpenUI(INTERFACE_TYPE.UIDUEL);
        Assert.Equal("Start matching", Text(Lobby + "Btn_StartMate/Label"));
        TestGame.Do("click Btn_StartMate");
        Assert.True(WaitSent(CMDLocalClientParam.nspublicwar, DuelMatchMsg.MSGC2S_PUBLICWAR_MATCH));

        TestGame.Do("server MSGS2C_PUBLICWAR_SUCCES nType=0 lefttime=30");
        Assert.True(TestGame.WaitFor(() => Text(Lobby + "Btn_StartMate/Label") == "Matching(30)", 2f));
        TestGame.Do("wait 1.1");
        Assert.Equal("Matching(29)", Text(Lobby + "Btn_StartMate/Label"));

        // the opponent comes first: TeamOne still shows the player's side
        TestGame.Do("server MSGS2C_PUBLICWAR_SUCCES nType=1 lefttime=2 num=2"
            + " data[0].teamid=2 data[0].uid=2002 data[0].szUserName=Wu data[0].szServerName=S2 data[0].level=30 data[0].winvalue=3 data[0].failvalue=1"
            + " data[1].teamid=1 data[1].uid=1001 data[1].szUserName=Alice");
        Assert.True(TestGame.WaitFor(() => Active(Lobby + "Label_StartTip"), 2f));
        Assert.False(Active(Lobby + "Btn_StartMate"));
        Assert.Equal("Wu", Text(Lobby + "TeamTwo/Label_Name"));
        Assert.Equal("4 fights, 3 wins, win rate 75%", Text(Lobby + "TeamTwo/Label_FightInfo"));
        Assert.Equal("Alice", Text(Lobby + "TeamOne/Item_PlayerInfo2/Info/Label_Name"));
        TestGame.Do("click " + Lobby + "Btn_Close");
        Assert.True(Active("UIManager/UIDuelTemple"));

        // the countdown stops at 0
        TestGame.Do("wait 4");
        Assert.Equal("0 s until the duel starts", Text(Lobby + "Label_StartTip"));
    }

    [Fact]
    public void DuelQueueCancelsByItsButtonAndTheTimeOverResetsIt()
    {
        UnitySingleton<UIManager>.Instance.OpenUI(INTERFACE_TYPE.UIDUEL);
        TestGame.Do("server MSGS2C_PUBLICWAR_SUCCES nType=0 lefttime=30");
        Assert.True(TestGame.WaitFor(() => Text(Lobby + "Btn_StartMate/Label") == "Matching(30)", 2f));
        TestGame.Do("click Btn_StartMate");
        Assert.True(WaitSent(CMDLocalClientParam.nspublicwar, DuelMatchMsg.MSGC2S_PUBLICWAR_REMOVE));

        TestGame.Do("server MSGS2C_PUBLICWAR msgtype=" + (int)DuelMatchMsg.pubwartimeover);
        Assert.True(TestGame.WaitFor(() => Text(Lobby + "Btn_StartMate/Label") == "Start matching", 2f));
        Assert.Equal("???", Text(Lobby + "TeamTwo/Item_PlayerInfo2/Info/Label_Name"));
        TestGame.Do("click Btn_StartMate");
        Assert.True(WaitSent(CMDLocalClientParam.nspublicwar, DuelMatchMsg.MSGC2S_PUBLICWAR_MATCH));
    }

    [Fact]
    public void DuelStartCountdownGivesTouchBack()
    {
        UnitySingleton<UIManager>.Instance.TouchLimit(false);
        TestGame.Do("server MSGS2C_PUBLICWAR msgtype=" + (int)DuelMatchMsg.Msg_LimitCancel);
        Assert.True(TestGame.WaitFor(() => Active("UIManager/UIDuelTimeShow"), 2f));
        Assert.Equal("5", Text("UIManager/UIDuelTimeShow/Lable_Time"));
        Assert.False(Active("UIManager/UIDuelTimeShow/objWait"));
        Assert.True(TestGame.WaitFor(() => !Active("UIManager/UIDuelTimeShow"), 6f));
        Assert.True(UnitySingleton<UIManager>.Instance.CanTouch);
    }

    [Fact]
    public void DuelResultLeavesByItselfAfterItsCountdown()
    {
        TestGame.Do("server MSGS2C_PUBLICWAR_RESULT nResult=1 exhonour=12 basehonour=30");
        Assert.True(TestGame.WaitFor(() => Active("UIManager/UIDuelResult"), 2f));
        Assert.Equal("win_pic", GameObject.Find("UIManager/UIDuelResult/Spr_Win").GetComponent<UISlicedSprite>().spriteName);
        Assert.Equal("30", Text("UIManager/UIDuelResult/Label_Honour"));
        Assert.True(Active("UIManager/UIDuelResult/Fream/Child"));
        TestGame.Do("wait 5");
        Assert.StartsWith("Leave(", Text("UIManager/UIDuelResult/Btn_OK/Label"));
        Assert.DoesNotContain((byte)DuelMatchMsg.MSGC2S_PUBLICWAR_LEAVE, Sent(CMDLocalClientParam.nspublicwar));
        Assert.True(TestGame.WaitFor(() => !Active("UIManager/UIDuelResult"), 7f));
        Assert.True(WaitSent(CMDLocalClientParam.nspublicwar, DuelMatchMsg.MSGC2S_PUBLICWAR_LEAVE));
    }

    [Fact]
    public void DuelResultLeftByItsButtonLeavesOnce()
    {
        TestGame.Do("server MSGS2C_PUBLICWAR_RESULT nResult=0 exhonour=0 basehonour=5");
        Assert.True(TestGame.WaitFor(() => Active("UIManager/UIDuelResult"), 2f));
        Assert.False(Active("UIManager/UIDuelResult/Fream/Child"));
        TestGame.Do("click UIManager/UIDuelResult/Btn_OK");
        Assert.False(Active("UIManager/UIDuelResult"));
        TestGame.Do("wait 12");
        Assert.Single(Sent(CMDLocalClientParam.nspublicwar).FindAll(t => t == (byte)DuelMatchMsg.MSGC2S_PUBLICWAR_LEAVE));
    }
}
