/*
 * Drives the running game through TestGame's command strings (clicks, waits and server pushes) and
 * then reads back the labels, sprites, colliders and visibility of named HUD objects. Each Server
 * call pairs a pushed message with a condition on the resulting state that the test waits for
 * before asserting. Get<T> reaches the game's singletons, and MyTeam builds a team-list push that
 * names the main player as leader. xUnit builds a new instance for each fact, so the constructor
 * enters a fresh game before every test.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// Issue 8: the in-game HUD (UITopRight, UITopInfo, UIQuestTrack) and the small windows beside it,
/// fed by the pushed quest, team, copy room, camp battle, skill and base messages.
/// </summary>
public class HudTests
{
    /// <summary>
    /// Runs once per fact, so no state from an earlier test's team, mail or map carries over.
    /// </summary>
    public HudTests()
    {
        EnterGame();
    }

    /// <summary>
    /// Shorthand for the singleton instance; the constraint limits T to types built on
    /// UnitySingleton.
    /// </summary>
    static T Get<T>() where T : UnitySingleton<T>
    {
        return UnitySingleton<T>.Instance;
    }

    /// <summary>A team led by the main player, with the other member ids given.</summary>
    static string MyTeam(string others)
    {
        uint me = Get<PlayerManager>().GetMainUserID();
        // The main player's id goes first, so "2002 3003" yields three ids with the leader at
        // data[0] and num=3; others must be non-empty, since an empty string would split into an
        // extra empty id.
        string[] ids = (me + " " + others).Split(' ');
        string line = "MSGS2C_TEAMLIST dwLeaderID=" + me + " num=" + ids.Length;
        for (int i = 0; i < ids.Length; i++)
        {
            // Each member is named "M" plus its id and marked online, which is why later asserts
            // expect labels such as "M2002".
            line += " data[" + i + "].dwUserID=" + ids[i] + " data[" + i + "].szName=M" + ids[i] + " data[" + i + "].byOnline=1";
        }
        return line;
    }

    [Fact]
    public void ButtonListFoldsAndUnfoldsMailIsCountedAndButtonsAct()
    {
        Transform shop = GameObject.Find("ActiveList/BtnList/Btn_Shop").transform;
        // Records the unfolded position so the test can compare against it once the list opens
        // again.
        Vector3 open = shop.localPosition;

        // The wait gives the fold time to finish before its end state is checked.
        Do("click Btn_Postion", "click Btn_Postion", "wait 0.6");
        // The second click came during the move and was ignored.
        Assert.False(Get<UIManager>().FindWindow<UITopRight>().GetShowBtnlist());
        // When folded, each button shrinks to zero scale, sits on the toggle button and loses its
        // collider, so it cannot be clicked.
        Assert.Equal(Vector3.zero, shop.localScale);
        Assert.Equal(GameObject.Find("Btn_Postion").transform.localPosition, shop.localPosition);
        Assert.False(shop.GetComponent<BoxCollider>().enabled);

        Do("click Btn_Postion", "wait 0.6");
        Assert.Equal(open, shop.localPosition);
        Assert.Equal(Vector3.one, shop.localScale);
        Assert.True(shop.GetComponent<BoxCollider>().enabled);

        // Sent without waiting; the next Server call waits for the count to reach 2, which covers
        // both new mails.
        Do("server MSGS2C_EMAIL_NEW id=7");
        Server("MSGS2C_EMAIL_NEW id=8", () => Label("Btn_Function/NumLable") == "2");
        // Reading mail 7 drops the unread count from 2 to 1, and the badge stays visible while the
        // count is above zero.
        Server("MSGS2C_EMAIL_READ id=7", () => Label("Btn_Function/NumLable") == "1");
        Assert.True(Shown("Btn_Function/bg1"));

        Do("click Btn_Shop");
        // Waits until the client has sent the shop-open request.
        WaitSent<MSGC2S_INCREMENTSHOPOPEN>();
        // The mail button is in the function panel, which Btn_Function opens and the mail closes.
        Do("click Btn_Function", "click Btn_Email");
        Assert.True(Get<UIManager>().GetEmailUI().showWindow);
        Assert.False(Shown("Function/BtnList"));
    }

    [Fact]
    public void FunctionLimitHidesRoomAndActivityButtonsUntilTheServerCancelsIt()
    {
        Assert.False(Shown("Btn_Room") || Shown("Btn_Active1"));
        // The MISC push with the limit-cancel msgtype clears bLimitFunction; the test waits on
        // that flag and not on the buttons.
        Server("MSGS2C_MISC msgtype=" + (int)MiscMsg.MSGS2C_MISC_LIMIT_CANCEL, () => !Get<DataManager>().bLimitFunction);
        // The buttons are only checked after a map has been entered again.
        Get<SceneManager>().EnterMap(101);
        Assert.True(Shown("Btn_Room") && Shown("Btn_Active1"));
    }

    [Fact]
    public void TappedMonsterAndPlayerShowTheirHeadAndThePlayerMenuActs()
    {
        Monster bandit = new GameObject("Bandit_1").AddComponent<Monster>();
        bandit.ID = 3001;
        bandit.OrgName = "山贼";
        bandit.DisName = "Bandit";
        bandit.byLevel = 12;
        bandit.MaxHP = 100;
        // 40 of 100 HP gives the 0.4 slider value asserted below.
        bandit.CurHP = 40;
        // With a single buff, Buff0 shows its icon and Buff1 stays hidden.
        bandit.BuffList.Add(new Buff { Icon = "Buff_Slow", LastTime = 10, RemainderTime = 10 });
        Do("click Bandit_1");
        Assert.Equal("Icon_0052", Find<UISprite>("NpcHeadUI/Head").spriteName);
        Assert.Equal(0.4f, Find<UISlider>("NpcHeadUI/Hp").sliderValue, 3);
        Assert.Equal("12", Label("NpcHeadUI/Lv"));
        Assert.Equal("Bandit", Label("NpcHeadUI/Name"));
        Assert.Equal("Buff_Slow", Find<UISprite>("BuffList/Buff0/Icon").spriteName);
        Assert.False(Shown("BuffList/Buff1"));
        // Tapping the head of a monster opens no player menu.
        Do("click Head");
        Assert.False(Shown("Player_ChoiseMenu"));

        Player ann = Get<PlayerManager>().AddPlayer(2002);
        ann.OrgName = ann.DisName = "Ann";
        // byHead 3 becomes the sprite name "Head_003".
        ann.byHead = 3;
        ann.byLevel = 20;
        Do("click Player_2002", "click Head");
        Assert.Equal("Head_003", Find<UISprite>("NpcHeadUI/Head").spriteName);
        Assert.Equal("20", Label("NpcHeadUI/Lv"));
        Assert.True(Shown("Player_ChoiseMenu"));
        // Btn_Group sends a team invite carrying the player's name and then closes the menu.
        Do("click Btn_Group");
        Assert.Equal("Ann", WaitSent<MSGC2S_INVITE2TEAM>().szName);
        Assert.False(Shown("Player_ChoiseMenu"));

        // A function NPC shows no level.
        Monster npc = new GameObject("Smith").AddComponent<Monster>();
        // Although a level is set, a function NPC shows "N" in the level label and its own head
        // icon.
        npc.m_MonsterType = (byte)Monster.ENMONSTERTYPE.EEMTYPE_FUNCTION;
        npc.byLevel = 30;
        Do("click Smith");
        Assert.Equal("N", Label("NpcHeadUI/Lv"));
        Assert.Equal("Icon_0025", Find<UISprite>("NpcHeadUI/Head").spriteName);
    }

    [Fact]
    public void JoinRequestInATeamShowsTheTopTipInstead()
    {
        Get<PlayerManager>().AddPlayer(2002);
        // A nonzero teamLeaderID shows that the team push has been handled.
        Server(MyTeam("3003"), () => Get<DataManager>().teamLeaderID != 0);
        // Because the main player is already in a team, the join request turns into a tip and no
        // message is sent.
        Do("click Player_2002", "click Head", "click Btn_RequestInTeam");
        UILabel tip = Find<UILabel>("UITopTip/Label_Tip");
        Assert.Equal(Str(130305), tip.text);
        Assert.Equal(Color.red, tip.color);
        Assert.True(Shown("UITopTip/sprBg"));
        // After 3.1 s the tip has hidden itself, and no REQUESTJOINTEAM was sent at any point.
        Do("wait 3.1");
        Assert.False(Shown("UITopTip"));
        Assert.Empty(Sent<MSGC2S_REQUESTJOINTEAM>());
    }

    [Fact]
    public void QuestMessagesAddUpdateAndRemoveTrackRows()
    {
        // The row's object name identifies the quest track entry; the same group's next quest
        // appears under the name ending in 2_1.
        const string row = "QuestTrackItem_00_1_1_1";
        // Before the quest is added, the row only carries the text of string 110284.
        Assert.EndsWith(Str(110284), Label(row + "/Label"));

        Server("MSGS2C_QUEST_ADD nQuestID=1 nGroupID=1", () => Label(row + "/Label").Contains("(0/5)"));
        Assert.True(Shown(row + "/Frame_Check"));
        // A kill update with value 2 changes the count from (0/5) to (2/5).
        Server("MSGS2C_QUEST_UPDATE nQuestID=1 nGroupID=1 szVarName=kill nValue=2", () => Label(row + "/Label").Contains("(2/5)"));

        Do("click " + row);
        Player main = Get<PlayerManager>().GetMainPlayer();
        Assert.Equal("灰狼", main.findRoleName);
        // Clicking the row sets the main player's search target; findNum is 3, the 5 required
        // minus the 2 already killed.
        Assert.Equal(3, main.findNum);

        Server("MSGS2C_QUEST_DEL nQuestID=1 nGroupID=1 bFinish=true", () => !Shown(row));
        // Switching to the team tab and back to the task tab rebuilds the quest list.
        Do("click Btn_Team", "click Btn_Task");
        // The next main quest of the group can be taken now; its goal names the goods by their text.
        Assert.True(Shown("QuestTrackItem_00_1_2_1"));
        Assert.False(Shown(row));
        Server("MSGS2C_QUEST_ADD nQuestID=2 nGroupID=1", () => Label("QuestTrackItem_00_1_2_1/Label").Contains("(0/3)"));
        Assert.Contains("Collect Small Healing Pill", Label("QuestTrackItem_00_1_2_1/Label"));
    }

    [Fact]
    public void TeamTabFollowsTheTeamMessages()
    {
        uint me = Get<PlayerManager>().GetMainUserID();
        // The team push has been handled once both members are in teamMember.
        Server(MyTeam("2002"), () => Get<DataManager>().teamMember.Count == 2);
        Do("click Btn_Team");
        Assert.Equal("M2002", Label("TeamM_2002/NameLabel"));
        // Only the leader's row shows the Leader mark.
        Assert.True(Shown("TeamM_" + me + "/Leader"));
        Assert.False(Shown("TeamM_2002/Leader"));
        Assert.True(Shown("Btm_OutTeam"));

        // Going offline greys the member's name, and coming back online turns it white again.
        Server("MSGS2C_USEROFFLINE id=2002", () => Find<UILabel>("TeamM_2002/NameLabel").color == Color.gray);
        Server("MSGS2C_USERONLINE id=2002", () => Find<UILabel>("TeamM_2002/NameLabel").color == Color.white);
        // A deleted member loses their row, while the main player's row stays.
        Server("MSGS2C_DELETETEAMMEMBER id=2002", () => !Shown("TeamM_2002"));
        Assert.True(Shown("TeamM_" + me));

        Do("click Btm_OutTeam");
        WaitSent<MSGC2S_LEAVETEAM>();
    }

    [Fact]
    public void LeaderHandsOverAndKicksWithTheRightMessages()
    {
        Server(MyTeam("2002 3003"), () => Get<DataManager>().teamMember.Count == 3);
        // The button names contain spaces, so they are quoted to stay a single argument.
        Do("click Btn_Team", "click TeamM_2002", "click \"Btn_  ChangeLeader\"");
        Assert.Equal(2002u, WaitSent<MSGC2S_CHANGELEADER>().dwUserID);
        // Handing over leadership sends only CHANGELEADER and no kick.
        Assert.Empty(Sent<MSGC2S_KICKFROMTEAM>());
        Do("click TeamM_3003", "click \"Btn_  DeleteMenber\"");
        Assert.Equal(3003u, WaitSent<MSGC2S_KICKFROMTEAM>().dwUserID);

        // Once another member leads, the member menu has no leader buttons.
        Server("MSGS2C_NEWTEAMLEADER id=2002", () => Get<DataManager>().teamLeaderID == 2002);
        Do("click TeamM_3003");
        // The member menu still opens, but without its leader buttons.
        Assert.True(Shown("CheckObj"));
        Assert.False(Shown("CheckObj/TeamLeaderBtn"));
    }

    [Fact]
    public void ProgressBarRunsItsPassesThenCloses()
    {
        // The push asks for two passes of a timed bar labelled with string 180201.
        Server("MSGS2C_PROGRESSBAR nTime=1000 nStrID=180201 nTimes=2", () => Shown("UIProgressBar"));
        Assert.Equal("Gathering", Label("UIProgressBar/Name_Label"));
        UISlider bar = Find<UISlider>("UIProgressBar/Progress Bar");
        Do("wait 0.5");
        // Halfway through the first pass the slider lies near one half; the wide bounds leave room
        // for frame timing.
        Assert.InRange(bar.sliderValue, 0.3f, 0.8f);
        // Both passes have to finish and the bar close within 2.5 s.
        Assert.True(WaitFor(() => !Shown("UIProgressBar"), 2.5f));
    }

    [Fact]
    public void CampBattleShowsMoraleAndTheWarTimer()
    {
        // Map 501 brings up the camp war info and hides the activity list.
        Get<SceneManager>().EnterMap(501);
        Assert.True(Shown("UICampWarInfo"));
        Assert.False(Shown("ActiveList"));
        // Waits until the timer label has been filled from the left time.
        Server("MSGS2C_CAMPBATTLE_LEFTTIME nLeftTime=125", () => Label("UICampWarInfo/Label") != string.Empty);
        Assert.Equal(Str(100455, "2", "4"), Label("UICampWarInfo/Label"));

        Server("MSGS2C_CAMPBATTLE_MORALE nMorale=70", () => Find<UISlider>("UIMorale/Slider").sliderValue > 0);
        // Morale 70 fills the slider to 0.7 and is shown as "70/100" in colour 0070dd.
        Assert.Equal(0.7f, Find<UISlider>("UIMorale/Slider").sliderValue, 3);
        Assert.Equal(Helper.SetColor("70/100", "0070dd"), Label("labMorale"));
        Server("MSGS2C_CAMPBATTLE_MORALE nMorale=130", () => Label("labMorale").Contains("130"));
        // Morale 130 caps the slider at 1, while the label still shows "130/100", now in colour
        // a335ee.
        Assert.Equal(1f, Find<UISlider>("UIMorale/Slider").sliderValue);
        Assert.Equal(Helper.SetColor("130/100", "a335ee"), Label("labMorale"));

        // Moving to a normal map hides both the morale and the war info panels.
        Get<SceneManager>().EnterMap(101);
        Assert.False(Shown("UIMorale"));
        Assert.False(Shown("UICampWarInfo"));
    }

    [Fact]
    public void DuplicateShowsItsLifeTimeAndTheLeaveFingerUntilReEntry()
    {
        // ServerTime is divided by 1000 to give whole seconds, the unit of endtime.
        long now = (long)Get<GameApp>().ServerTime / 1000;
        Server("MSGS2C_COPYROOM_INFO endtime=" + (now + 90), () => Get<UIManager>().LifeTime > 0);
        // An end 90 s ahead gives a LifeTime of 89 or 90, allowing for a second ticking by.
        Assert.InRange(Get<UIManager>().LifeTime, 89, 90);
        Get<SceneManager>().EnterMap(601);
        // 90 s left shows as 01:30, or 01:29 if a tick has passed.
        Assert.Matches("^01:(30|29)$", Label("UIRoomInfo/RoomTimeLable"));
        Assert.True(Shown("Btn_Leaveroom/finger"));
        Assert.False(Shown("Btn_ReturnCity"));

        // COPYROOM with msgtype 1 hides the finger and sets GoDuplicateTime to 1, while the leave
        // button stays.
        Server("MSGS2C_COPYROOM msgtype=1", () => !Shown("Btn_Leaveroom/finger"));
        Assert.Equal(1, Get<DataManager>().GoDuplicateTime);
        Assert.True(Shown("Btn_Leaveroom"));
    }

    [Fact]
    public void LearnedSkillsQueueAndTheirIconsFly()
    {
        // Two learns are queued; the wait ends once a flying icon for the second skill exists.
        Do("server MSGS2C_SKILL_LEARN nSkillID=10001");
        Server("MSGS2C_SKILL_LEARN nSkillID=20002", () => Get<UIManager>().GetComponentsInChildren<FlySkill>(true)
            .Any(f => f.transform.Find("sprIcon").GetComponent<UISlicedSprite>().spriteName == "Skill_20002"));
        string learned = Str(110280);
        // The window first shows skill 10001, whose name is string 180031 after the learned
        // prefix.
        Assert.Equal(learned + Str(180031), Label("UILearnSkill/Label_Name"));
        Assert.Equal("Skill_10001", Find<UISlicedSprite>("UILearnSkill/SprIcon").spriteName);
        // Each flight ends back in the pool.
        Assert.True(WaitFor(() => !Shown("FlySkill(Clone)"), 1f));

        // The first click opens the skill window and moves on to the next queued skill; the second
        // closes the window once the queue is empty.
        Do("click UILearnSkill");
        Assert.True(Shown("UISkill"));
        Assert.Equal(learned + Str(180034), Label("UILearnSkill/Label_Name"));
        Do("click UILearnSkill");
        Assert.False(Shown("UILearnSkill"));
    }

    [Fact]
    public void TrackerSlidesOutAndBackAndTheDemonMapShowsItsTab()
    {
        Transform panel = GameObject.Find("UIQuestTrack/UIS").transform;
        // Btn_Scale slides the panel out to x = -320, and a second click brings it back to x = 12.
        Do("click Btn_Scale", "wait 0.3");
        Assert.Equal(new Vector3(-320, 0, 0), panel.localPosition);
        Do("click Btn_Scale", "wait 0.3");
        Assert.Equal(new Vector3(12, 0, 0), panel.localPosition);

        // Map 801 hides the task tab and starts with the demon tab checked.
        Get<SceneManager>().EnterMap(801);
        Assert.False(Shown("btn_Check/Btn_Task"));
        Assert.True(Find<UICheckbox>("btn_Check/BtnDemon").isChecked);
        Do("click Btn_Team", "click BtnDemon");
        // The demon tab shows its fight info and hides both the team grid and the quest grid.
        Assert.True(Shown("UIDemonFightInfo"));
        Assert.False(Shown("UIS/Panel/Grid_Team"));
        Assert.False(Shown("UIS/Panel/Grid"));
    }
}
