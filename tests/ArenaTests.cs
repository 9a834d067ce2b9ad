/*
 * Exercises the arena and duel windows by pushing server messages and clicking controls, then
 * checking labels, shown objects and the client packets sent. Arena tests go through OpenArena: it
 * opens the arena info window, follows its link into UICenter, and answers the list request with
 * the player's arena state and then an opponent list. Each arena test changes only the state
 * fields and the daily script variables. Duel tests drive the matching lobby, the start countdown
 * and the result window directly from server messages, using fixed waits to step through the
 * countdowns.
 */
using Xunit;
using static TestGame;

/// <summary>
/// The arena (UISkyInfo, UICenter with UIArean, UISkyRank) and the duel (UIDuelTemple, UIDuelTimeShow,
/// UIDuelResult), fed by the server stand-in.
/// </summary>
public class ArenaTests
{
    const string Center = "UIManager/UICenter/";
    const string Lobby = "UIManager/UIDuelTemple/";
    const string Result = "UIManager/UIDuelResult";
    /// <summary>
    /// OK button of the shared message box, used to confirm challenges, buys and cooldown clears.
    /// </summary>
    const string BoxOK = "UIManager/UIMessageBox/Btn_OK";

    public ArenaTests()
    {
        EnterGame();
    }

    /// <summary>
    /// The arena as the activity link opens it: the info window asks for the list, the server sends
    /// the player's arena state and then the opponents.
    /// </summary>
    static void OpenArena(string state)
    {
        UnitySingleton<UIManager>.Instance.OpenUI(INTERFACE_TYPE.UIARENA);
        // Btn_GoSkyFloor is the link that makes the client send the QUESTARENALIST request waited
        // for below.
        Do("click Btn_GoSkyFloor");
        WaitSent<MSGC2S_QUESTARENALIST>();
        // The state is appended to fixed fields: current rank 12, best rank 8 and five fights a
        // day. The left panel appearing shows the message was handled.
        Server("MSGS2C_RETURNLARENALIST nCurRank=12 nHighRank=8 nPerDayMaxAttackCount=5 " + state, () => Shown(Center + "LeftUI"));
        // The opponents are sent out of rank order (30, 10, 20) and the window lists them by rank,
        // so CheckBox1 is Lin at 10 and CheckBox3 is Wu at 30.
        Server("MSGS2C_LEVELARENA_PLAYER_LIST nSelfRank=12 nRanksNum=3"
            + " data[0].nRank=30 data[0].nPlayerID=7 data[0].sPlayerName=Wu data[0].nFightPower=50 data[0].Occ=1"
            + " data[1].nRank=10 data[1].nPlayerID=5 data[1].sPlayerName=Lin data[1].nFightPower=90 data[1].Occ=2"
            + " data[2].nRank=20 data[2].nPlayerID=6 data[2].sPlayerName=Qin data[2].nFightPower=70 data[2].Occ=3",
            () => Shown(Center + "RightUI/Center/CheckBox1"));
    }

    static void SetVar(string name, int value)
    {
        // Sets a script variable through SETVAR and waits until the main player reports the new
        // value.
        Server("MSGS2C_SCRIPT_SETVAR szVarName=" + name + " nValue=" + value,
            () => UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData(name) == value);
    }

    [Fact]
    public void ArenaListsOpponentsByRankAndAttacksWithinTheAttempts()
    {
        // Two of the five daily fights used leaves 3 on the attempts label.
        SetVar("LevelArenaCount_Day", 2);
        // The record labels below show ucIsAttack 1 with ucWin 2 read as the player challenging
        // and winning, and ucIsAttack 2 with ucWin 1 as being challenged and losing. nRewardRank=5
        // gives the 5000 award.
        OpenArena("nHistoryNum=2 data[0].ucIsAttack=1 data[0].ucWin=2 data[0].Playername=Wu"
            + " data[1].ucIsAttack=2 data[1].ucWin=1 data[1].Playername=Qin nRewardRank=5 nNextGetRewardTime=0");

        Assert.Equal("Current rank: 12", Label(Center + "LeftUI/PlayerInfo/RankingLabel"));
        Assert.Equal("You challenged Wu - won", Label(Center + "LeftUI/RecentRecord/Label1"));
        Assert.Equal("Qin challenged you - lost", Label(Center + "LeftUI/RecentRecord/Label2"));
        // Only nHistoryNum records are shown, so the third label stays hidden.
        Assert.False(Shown(Center + "LeftUI/RecentRecord/Label3"));
        Assert.Equal("3", Label(Center + "RightUI/Below/NumLabel"));
        Assert.Equal("5000", Label(Center + "RightUI/Top/AwardLabel"));
        Assert.Equal("10", Label(Center + "RightUI/Center/CheckBox1/RankLabel"));
        Assert.Equal("Lin", Label(Center + "RightUI/Center/CheckBox1/NameLabel"));
        Assert.Equal("Wu", Label(Center + "RightUI/Center/CheckBox3/NameLabel"));
        Assert.False(Shown(Center + "RightUI/Center/CheckBox4"));

        // Attacking the first row brings up a confirmation naming Lin. Only after OK does the
        // challenge packet go out, carrying Lin's player ID 5 and rank 10.
        Do("click AtackIcon1");
        Assert.Equal("Lin is stronger than you. Challenge anyway?", Label("UIManager/UIMessageBox/Label_Text"));
        Do("click " + BoxOK);
        MSGC2S_LEVELARENA_CHALLENGE sent = WaitSent<MSGC2S_LEVELARENA_CHALLENGE>();
        Assert.Equal(5u, sent.nPlayerID);
        Assert.Equal(10u, sent.nRank);
    }

    [Fact]
    public void ArenaOutOfAttemptsOffersABuyUntilTheBuysAreUsed()
    {
        SetVar("LevelArenaCount_Day", 5);
        // With all five fights used the label reads 0, and nPerDayMaxBuyCount=1 allows a single
        // buy for the day.
        OpenArena("nPerDayMaxBuyCount=1");
        Assert.Equal("0", Label(Center + "RightUI/Below/NumLabel"));

        Do("click AtackIcon2");
        Assert.Equal("Buy one more arena fight? 1 left today.", Label("UIManager/UIMessageBox/Label_Text"));
        Do("click " + BoxOK);
        WaitSent<MSGC2S_LEVELARENA_BUYCOUNT>();
        // The bought fight adds one to the attempts label.
        Server("MSGS2C_LEVELARENA_BUYCOUNT nBuyCount=1", () => Label(Center + "RightUI/Below/NumLabel") == "1");

        // the bought fight used too: no buy is left, only the limit tip
        SetVar("LevelArenaBuyCount_Day", 1);
        SetVar("LevelArenaCount_Day", 6);
        Do("click AtackIcon2");
        Assert.False(Shown("UIManager/UIMessageBox"));
        Assert.Equal("No arena fights left today.", Label("UIManager/UITopTip/Label_Tip"));
        Assert.Empty(Sent<MSGC2S_LEVELARENA_CHALLENGE>());
    }

    [Fact]
    public void ArenaChallengeDuringTheCooldownOffersToClearIt()
    {
        // A 100-second cooldown shown as hours:minutes:seconds. After 1.1 seconds about 98.9
        // seconds remain, which shows as 00:01:38 or 00:01:39, hence the prefix check.
        OpenArena("nNextCanAttackTime=100");
        Do("wait 1.1");
        Assert.StartsWith("00:01:3", Label(Center + "RightUI/Below/TimeLabel"));

        // The first OK answers the box the challenge raises. Because of the cooldown, a second box
        // offering to clear it comes next instead of a challenge packet.
        Do("click AtackIcon3", "click " + BoxOK);
        Assert.Equal("Pay to clear the arena cooldown?", Label("UIManager/UIMessageBox/Label_Text"));
        Do("click " + BoxOK);
        WaitSent<MSGC2S_LEVELARENA_CLEARTIME>();
        Assert.Empty(Sent<MSGC2S_LEVELARENA_CHALLENGE>());
        // The CLEARTIME reply hides the cooldown label.
        Server("MSGS2C_LEVELARENA_CLEARTIME", () => !Shown(Center + "RightUI/Below/TimeLabel"));
    }

    [Fact]
    public void ArenaDailyRewardShowsItsButtonWhenTheCountdownEnds()
    {
        // nRewardRank=1 gives the 10000 award. nNextGetRewardTime=2 hides the claim button behind
        // a 2-second countdown, which the 3-second wait outlasts.
        OpenArena("nRewardRank=1 nNextGetRewardTime=2");
        Assert.False(Shown(Center + "RightUI/Top/BtnGet"));
        Assert.Equal("10000", Label(Center + "RightUI/Top/AwardLabel"));
        Do("wait 3");
        Assert.True(Shown(Center + "RightUI/Top/BtnGet"));
        Assert.False(Shown(Center + "RightUI/Top/TimeLabel"));

        // The reward reply restarts the countdown at 60 seconds, which hides the button again, and
        // the tip reports the prestige and gold.
        Server("MSGS2C_LEVELARENA_GET_REWARD nGetWeiwang=500 nGetGold=10000 nNextGetRewardTime=60", () => !Shown(Center + "RightUI/Top/BtnGet"));
        Assert.Equal("Arena reward: 500 prestige and 10000 gold.", Label("UIManager/UITopTip/Label_Tip"));
    }

    [Fact]
    public void ArenaRankingButtonWaitsForItsLevelAndTheListOpensTheRanking()
    {
        OpenArena("");
        // The ranking button does nothing yet: UICenter stays open and no RelationUserListCmd is
        // sent.
        Do("click " + Center + "Btn");
        Assert.True(Shown("UIManager/UICenter"));
        Assert.Empty(Sent<RelationUserListCmd>());

        Do("click " + Center + "BtnClose");
        // With UICenter closed, a player list that arrives on its own opens UISkyRank. Only two
        // rows exist, starting at CheckBox0.
        Server("MSGS2C_LEVELARENA_PLAYER_LIST nSelfRank=12 nRanksNum=2"
            + " data[0].nRank=1 data[0].sPlayerName=Lin data[0].Occ=2 data[0].sex=1"
            + " data[1].nRank=2 data[1].sPlayerName=Wu", () => Shown("UIManager/UISkyRank"));
        Assert.False(Shown("UIManager/UICenter"));
        Assert.Equal("12", Label("UIManager/UISkyRank/Label_Rank"));
        Assert.Equal("Lin", Label("UIManager/UISkyRank/Panel_Sky/Grid/CheckBox0/NameLabel"));
        Assert.False(Shown("UIManager/UISkyRank/Panel_Sky/Grid/CheckBox2"));
        Do("click btn_SkyClose");
        Assert.False(Shown("UIManager/UISkyRank"));
    }

    [Fact]
    public void DuelQueueCancelsAndResetsThenMatches()
    {
        UnitySingleton<UIManager>.Instance.OpenUI(INTERFACE_TYPE.UIDUEL);
        // nType=0 starts matching, with a 30-second counter shown on the start button.
        Server("MSGS2C_PUBLICWAR_SUCCES nType=0 lefttime=30", () => Label(Lobby + "Btn_StartMate/Label") == "Matching(30)");
        // Clicking the button while matching sends PUBLICWAR_REMOVE. The button resets only on the
        // time-over message, which also blanks the opponent slot to ???.
        Do("click Btn_StartMate");
        WaitSent<MSGC2S_PUBLICWAR_REMOVE>();
        Server("MSGS2C_PUBLICWAR msgtype=" + (int)DuelMatchMsg.pubwartimeover, () => Label(Lobby + "Btn_StartMate/Label") == "Start matching");
        Assert.Equal("???", Label(Lobby + "TeamTwo/Item_PlayerInfo2/Info/Label_Name"));

        // Clicking while idle sends PUBLICWAR_MATCH.
        Do("click Btn_StartMate");
        WaitSent<MSGC2S_PUBLICWAR_MATCH>();
        Server("MSGS2C_PUBLICWAR_SUCCES nType=0 lefttime=30", () => Label(Lobby + "Btn_StartMate/Label") == "Matching(30)");
        // The counter runs down locally: 30 becomes 29 after 1.1 seconds.
        Do("wait 1.1");
        Assert.Equal("Matching(29)", Label(Lobby + "Btn_StartMate/Label"));

        // the opponent comes first: TeamOne still shows the player's side
        Server("MSGS2C_PUBLICWAR_SUCCES nType=1 lefttime=2 num=2"
            + " data[0].teamid=2 data[0].uid=2002 data[0].szUserName=Wu data[0].szServerName=S2 data[0].level=30 data[0].winvalue=3 data[0].failvalue=1"
            + " data[1].teamid=1 data[1].uid=1001 data[1].szUserName=Alice", () => Shown(Lobby + "Label_StartTip"));
        Assert.False(Shown(Lobby + "Btn_StartMate"));
        Assert.Equal("Wu", Label(Lobby + "TeamTwo/Label_Name"));
        // The rate comes from winvalue 3 and failvalue 1: 3 + 1 = 4 fights, and 3 / 4 = 75%.
        Assert.Equal("4 fights, 3 wins, win rate 75%", Label(Lobby + "TeamTwo/Label_FightInfo"));
        Assert.Equal("Alice", Label(Lobby + "TeamOne/Item_PlayerInfo2/Info/Label_Name"));
        // Closing during the start countdown does not close the lobby.
        Do("click " + Lobby + "Btn_Close");
        Assert.True(Shown("UIManager/UIDuelTemple"));

        // the countdown stops at 0
        Do("wait 4");
        // Four seconds is two more than lefttime, yet the label holds at 0 instead of going
        // negative.
        Assert.Equal("0 s until the duel starts", Label(Lobby + "Label_StartTip"));
    }

    [Fact]
    public void DuelStartCountdownGivesTouchBack()
    {
        // Touch is turned off first, so the final check shows that the countdown turned it back
        // on.
        UnitySingleton<UIManager>.Instance.TouchLimit(false);
        // Msg_LimitCancel opens the start countdown at 5, without the waiting object.
        Server("MSGS2C_PUBLICWAR msgtype=" + (int)DuelMatchMsg.Msg_LimitCancel, () => Shown("UIManager/UIDuelTimeShow"));
        Assert.Equal("5", Label("UIManager/UIDuelTimeShow/Lable_Time"));
        Assert.False(Shown("UIManager/UIDuelTimeShow/objWait"));
        Assert.True(WaitFor(() => !Shown("UIManager/UIDuelTimeShow"), 6f));
        Assert.True(UnitySingleton<UIManager>.Instance.CanTouch);
    }

    [Fact]
    public void DuelResultLeavesOnceByItsButtonOrByItselfAfterItsCountdown()
    {
        // With nResult 0 the Fream/Child part stays hidden, unlike the win below.
        Server("MSGS2C_PUBLICWAR_RESULT nResult=0 exhonour=0 basehonour=5", () => Shown(Result));
        Assert.False(Shown(Result + "/Fream/Child"));
        // The OK click hides the window at once. The WaitSent after the 12-second wait then
        // expects one PUBLICWAR_LEAVE for this result.
        Do("click " + Result + "/Btn_OK");
        Assert.False(Shown(Result));
        Do("wait 12");
        WaitSent<MSGC2S_PUBLICWAR_LEAVE>();

        Server("MSGS2C_PUBLICWAR_RESULT nResult=1 exhonour=12 basehonour=30", () => Shown(Result));
        // A win shows win_pic, puts basehonour 30 on the honour label, and shows the Fream/Child
        // part.
        Assert.Equal("win_pic", Find<UISlicedSprite>(Result + "/Spr_Win").spriteName);
        Assert.Equal("30", Label(Result + "/Label_Honour"));
        Assert.True(Shown(Result + "/Fream/Child"));
        Do("wait 5");
        // After 5 seconds the button reads Leave( with its countdown, and only the first result's
        // leave has been sent. The window then closes by itself and sends the second leave.
        Assert.StartsWith("Leave(", Label(Result + "/Btn_OK/Label"));
        Assert.Single(Sent<MSGC2S_PUBLICWAR_LEAVE>());
        Assert.True(WaitFor(() => !Shown(Result), 7f));
        WaitSent<MSGC2S_PUBLICWAR_LEAVE>(2);
    }
}
