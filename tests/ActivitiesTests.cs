/*
 * Drives the activity window with scripted server messages and simulated clicks, then checks
 * labels, checkbox states and the client packets sent. Each test starts in the game with the
 * window closed by the constructor. It sets script variables through Var so the window's counts
 * have something to compare against, then pushes achievement, vitality, sign-in or reach messages,
 * and opens the window with Btn_Reward. Server state goes in before the window opens, because the
 * tab the window picks on opening depends on what is pending.
 */
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// The activity window (UIExercise: achievements, vitality, sign-in, codes) opened from the HUD, the
/// gift bag (nothing in the game opens it: its own Show) and the reached notices, fed by the server
/// stand-in.
/// </summary>
public class ActivitiesTests
{
    /// <summary>
    /// Full path of the activity window root, put in front of the tab checkboxes, the reward grid
    /// and the vitality step label.
    /// </summary>
    const string Win = "UIManager/UIExercise/";

    /// <summary>
    /// In the game; entering with the day's sign-in pending opens the window once by itself: closed.
    /// </summary>
    public ActivitiesTests()
    {
        EnterGame();
        // Closing the window here means each test's own Btn_Reward click opens it again after that
        // test's server messages have arrived.
        Assert.True(WaitFor(() => Shown("UIManager/UIExercise"), 2f));
        Do("click UIExercise/btn_Close");
    }

    static Player Me
    {
        // The main player is looked up again on each access, so checks read the current player
        // object.
        get { return UnitySingleton<PlayerManager>.Instance.GetMainPlayer(); }
    }

    static void Var(string name, int value)
    {
        // Sets a script variable through a SETVAR message and waits until the main player reports
        // the same int, so later steps never run ahead of the message. For example, Var("level",
        // 35) makes the level goal read 35 / 40 once the goal moves to 40.
        Server("MSGS2C_SCRIPT_SETVAR szVarName=" + name + " nValue=" + value, () => Me.GetIntData(name) == value);
    }

    [Fact]
    public void AchievementTabListsCategoriesAndTasksAndRedrawsOnUpdate()
    {
        // sign_daily at 1 marks today's sign-in as done, so the sign tab has nothing pending and
        // is not the tab picked on open.
        Var("sign_daily", 1);
        // Progress labels read this level capped at the goal: 30 / 30 while the goal is 30, and 35
        // / 40 after it moves to 40.
        Var("level", 35);
        // nIdx picks the step in the Growth category's queue: 0 is the level-30 goal and, as the
        // later update shows, 1 is the level-40 goal.
        Server("MSGS2C_ACHIEVEMENT_UPDATE nType=2 nScriptIdx=0 nIdx=0", () => UnitySingleton<DataManager>.Instance.myAchievement.ContainsKey(2));
        // A reward count of 1 for type 2 makes NotAllReward return 1, which puts the badge on the
        // achievement tab and the blue tip on the Growth row.
        Server("MSGS2C_ACHIEVEMENT_REWARDNUM nType=2 nNum=1", () => UnitySingleton<DataManager>.Instance.NotAllReward() == 1);
        Do("click Btn_Reward", "wait 0.1");

        // nothing to sign or claim elsewhere: the achievements, on the category with a reward
        Assert.True(Find<UICheckbox>(Win + "CheckBox/btn_Reward").isChecked);
        Assert.Equal("1", Label(Win + "CheckBox/btn_Reward/LabelRewardNum"));
        Assert.Equal(4, GameObject.Find(Win + "Reward/Reward/Grid").transform.childCount);
        Assert.Equal("Growth", Label("Item_Reward2/NameLabel"));
        Assert.True(Find<UICheckbox>("Item_Reward2").isChecked);
        Assert.True(Shown("Item_Reward2/effect_Active_Tip_blue"));
        Assert.Equal("Reach level 30", Label("Item_Task20/NameLabel"));
        Assert.Equal("30 / 30", Label("Item_Task20/CompletLabel"));

        // The claim sends REWARDACHIEVEMENT with the category type, and the row changes only when
        // the server answers with the next step.
        Do("click Item_Task20/btn_Get");
        Assert.Equal(2, WaitSent<MSGC2S_REWARDACHIEVEMENT>().nType);
        // The same row is redrawn with the level-40 goal. Level 35 is below that goal, so the
        // claim button hides.
        Server("MSGS2C_ACHIEVEMENT_UPDATE nType=2 nScriptIdx=0 nIdx=1", () => Label("Item_Task20/NameLabel") == "Reach level 40");
        Assert.Equal("35 / 40", Label("Item_Task20/CompletLabel"));
        Assert.False(Shown("Item_Task20/btn_Get"));
        // Dropping the count to 0 clears both the category tip and the tab badge.
        Server("MSGS2C_ACHIEVEMENT_REWARDNUM nType=2 nNum=0", () => !Shown("Item_Reward2/effect_Active_Tip_blue"));
        Assert.False(Shown(Win + "CheckBox/btn_Reward/LabelRewardNum"));

        // the beginner goals, by the level reached; a claimed one shows its mark
        Do("click Item_Reward1");
        // Level 35 meets both the 10 and the 20 goals of category 1, so both rows show full
        // progress.
        Assert.Equal("10 / 10", Label("Item_Task10/CompletLabel"));
        Assert.Equal("20 / 20", Label("Item_Task11/CompletLabel"));
        // nReward=1 on script index 1 marks only that row as claimed, and the other row keeps its
        // button.
        Server("MSGS2C_ACHIEVEMENT_UPDATE nType=1 nScriptIdx=1 nIdx=1 nReward=1", () => Shown("Item_Task11/isGet"));
        Assert.False(Shown("Item_Task11/btn_Get"));
        Assert.True(Shown("Item_Task10/btn_Get"));
    }

    [Fact]
    public void VitalityRowClaimsWhenDoneAndLinksToItsTargetOtherwise()
    {
        Var("sign_daily", 1);
        // Twelve common tasks today covers row 1002's goal of 10, which is shown capped as 10 /
        // 10.
        Var("common_task_count_day", 12);
        // nState=0 registers vitality entry 1 as done but unclaimed. That pending claim is what
        // opens the window on the vitality tab.
        Server("MSGS2C_ACHIEVEMENT_VITALITY nScriptIdx=1 nState=0", () => Me.playerActives.ContainsKey(1));
        Do("click Btn_Reward", "wait 0.1");

        // a goal to claim opens the vitality tab
        Assert.True(Find<UICheckbox>(Win + "CheckBox/btn_Active").isChecked);
        Assert.Equal("1", Label(Win + "CheckBox/btn_Active/LabelRewardNum"));
        Assert.True(Find<UICheckbox>("Item_Target1").isChecked);
        Assert.Equal("10 / 10", Label("0Item_Active1002/CompletLabel"));
        Assert.Equal("Claim", Label("0Item_Active1002/btn_Get/Label"));
        // The total reads 0 of 130 here and 20 after the claim below, so only claimed rows count
        // toward it.
        Assert.Equal("0 / 130", Label(Win + "Active/Step/Label"));

        Do("click 0Item_Active1002/btn_Get");
        Assert.Equal(1, WaitSent<MSGC2S_REWARDVITALITY>().nScriptIdx);
        // nState=1 is the claimed state: the row swaps its button for the isGet mark and the step
        // total rises.
        Server("MSGS2C_ACHIEVEMENT_VITALITY nScriptIdx=1 nState=1", () => Shown("0Item_Active1002/isGet"));
        Assert.False(Shown("0Item_Active1002/btn_Get"));
        Assert.Equal("20 / 130", Label(Win + "Active/Step/Label"));
        Assert.False(Shown(Win + "CheckBox/btn_Active/LabelRewardNum"));

        // a goal not done goes to its window instead
        Assert.Equal("Go", Label("0Item_Active1003/btn_Get/Label"));
        Do("click 0Item_Active1003/btn_Get");
        // A Go row sends no claim, so there is still only one REWARDVITALITY. Its link closes the
        // activity window and opens UIRoom.
        Assert.Single(Sent<MSGC2S_REWARDVITALITY>());
        Assert.True(Shown("UIManager/UIRoom"));
        Assert.False(Shown("UIManager/UIExercise"));
    }

    [Fact]
    public void SignInShowsTodayToClaimAndAPushedDayMovesOn()
    {
        Var("sign_daily", 0);
        // The player stores the pushed count plus one, so 2 becomes 3, and Item_Sign2, labelled
        // Day 3, becomes today's row.
        Server("MSGS2C_MISCSIGNDAYUPDATE nContinuousNewSign=2", () => Me.m_nContinuousNewSign == 3);
        Do("click Btn_Reward", "wait 0.1");

        Assert.True(Find<UICheckbox>(Win + "CheckBox/btn_Sign").isChecked);
        Assert.Equal("Day 3", Label("Item_Sign2/LabelName"));
        Assert.True(Shown("Item_Sign1/isGet"));
        Assert.False(Shown("Item_Sign1/btn_Get"));
        // Today's row is the one with the green button background; the later row has a different
        // sprite.
        Assert.Equal("Btn_Green", Find<UISprite>("Item_Sign2/btn_Get/Background").spriteName);
        Assert.NotEqual("Btn_Green", Find<UISprite>("Item_Sign3/btn_Get/Background").spriteName);

        // only today's row claims
        Do("click Item_Sign3/btn_Get", "click Item_Sign2/btn_Get");
        WaitSent<MSGC2S_MISC_SIGNDAYREWARD>();
        Var("sign_daily", 1);
        // After the reward reply, Item_Sign2 shows as claimed and the tab badge is gone.
        Server("MSGS2C_MISCSIGNDAYREWARD nContinuousNewSign=2", () => Shown("Item_Sign2/isGet"));
        Assert.False(Shown(Win + "CheckBox/btn_Sign/LabelRewardNum"));

        Var("sign_daily", 0);
        // A new day: sign_daily goes back to 0 and a pushed count of 3 is stored as 4, which moves
        // the green button to Item_Sign3 and brings back a badge of 1.
        Server("MSGS2C_MISCSIGNDAYUPDATE nContinuousNewSign=3", () => Me.m_nContinuousNewSign == 4);
        Assert.Equal("Btn_Green", Find<UISprite>("Item_Sign3/btn_Get/Background").spriteName);
        Assert.Equal("1", Label(Win + "CheckBox/btn_Sign/LabelRewardNum"));
        Do("click Item_Sign3/btn_Get");
        // A count of 2 waits for the second sign-in packet of the test, the one from Item_Sign3.
        WaitSent<MSGC2S_MISC_SIGNDAYREWARD>(2);
    }

    [Fact]
    public void CodesAreSentAndACodeErrorShowsItsTip()
    {
        // The flag is set before Btn_Reward opens the window, and the code exchange is then
        // reached through btn_CDK.
        UnitySingleton<GameApp>.Instance.Gameconfigure.gameShowInfo.KEYOff = true;
        Do("click Btn_Reward", "click btn_CDK", "type CDK/Input ABC123", "click btn_Exchange");
        // The card string is sent with a trailing null character, while the gift bag's key below
        // is sent without one.
        Assert.Equal("ABC123\0", WaitSent<MSGC2S_CHECKCARD>().szCard);

        // UIGiftBag is opened directly through UIManager, by calling its own Show.
        UnitySingleton<UIManager>.Instance.GetWindow<UIGiftBag>().Show();
        Do("type UIGiftBag/Input_Key XYZ", "click UIGiftBag/btn_Get");
        Assert.Equal("XYZ", WaitSent<MSGC2S_CDKEYACHIEVEMENT>().szCDKey);

        // The error ID picks the tip text that UITopTip shows.
        Server("MSGS2C_ACHIEVEMENT_CDKEY nErrorID=160145", () => Shown("UITopTip"));
        Assert.Equal("This gift code is not valid.", Label("UITopTip/Label_Tip"));
    }

    [Fact]
    public void ReachNoticesQueueAndShowOneAfterAnother()
    {
        Server("MSGS2C_ACHIEVEMENT_REACH nType=1 nStringID=180141", () => Shown("UIManager/UIReach"));
        // The second notice arrives while the first is on screen. It waits in the queue, so the
        // labels still describe the first notice.
        Do("server MSGS2C_ACHIEVEMENT_REACH nType=2 nStringID=170001", "wait 0.5");
        Assert.Equal("Achievement reached", Label("UIReach/Label"));
        Assert.Equal("【Reach level 30】", Label("UIReach/Label_"));
        // Type 1 notices use Icon_0138 with the heading Achievement reached, and type 2 notices
        // use Icon_0137 with Wealth reached.
        Assert.Equal("Icon_0138", Find<UISprite>("UIReach/Icon").spriteName);
        Assert.Equal(Vector3.one, GameObject.Find("UIManager/UIReach").transform.localScale);

        // the first fades after its time, then the next shows
        Do("wait 5");
        // After 5 seconds the first notice is still up, and the switch to the next one comes
        // within the following 2 seconds.
        Assert.Equal("【Reach level 30】", Label("UIReach/Label_"));
        Assert.True(WaitFor(() => Label("UIReach/Label_") == "【Gold】", 2f));
        Assert.Equal("Wealth reached", Label("UIReach/Label"));
        Assert.Equal("Icon_0137", Find<UISprite>("UIReach/Icon").spriteName);

        // a tap takes it away at once and shows the one after it
        Do("server MSGS2C_ACHIEVEMENT_REACH nType=1 nStringID=180142");
        Var("reach_sent", 1);
        Do("wait 0.5", "click UIManager/UIReach");
        // The click dismisses the current notice at once, and the queued level-40 notice replaces
        // it.
        Assert.Equal("【Reach level 40】", Label("UIReach/Label_"));
        // With the queue empty, the window hides by itself within 8 seconds.
        Assert.True(WaitFor(() => !Shown("UIManager/UIReach"), 8f));
    }
}
