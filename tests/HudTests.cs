using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 8: the in-game HUD (UITopRight, UITopInfo, UIQuestTrack) and the small windows beside it,
/// fed by the pushed quest, team, copy room, camp battle, skill and base messages.
/// </summary>
public class HudTests
{
    static T Get<T>() where T : UnitySingleton<T>
    {
        return UnitySingleton<T>.Instance;
    }

    /// <summary>In the game with the HUD, once the game server can push to it.</summary>
    static void InGame()
    {
        TestGame.EnterGame();
        Assert.True(TestGame.WaitFor(() => PlayerMain.server.Push(new MSGS2C_TEAM()), 2f), "no game connection");
    }

    /// <summary>Sends a `server` line and runs frames until its effect shows.</summary>
    static void Server(string line, Func<bool> shown)
    {
        TestGame.Do("server " + line);
        Assert.True(TestGame.WaitFor(shown, 2f), line);
    }

    /// <summary>The last message of type T the game server received, or null.</summary>
    static T Received<T>() where T : class, new()
    {
        CmdInfo kind = MySerializer.Parse(MySerializer.Serialize(new T()));
        CmdInfo last = PlayerMain.server.GameReceived().LastOrDefault(
            c => c.Param == kind.Param && c.body.Take(2).SequenceEqual(kind.body.Take(2)));
        return last == null ? null : MySerializer.Deserialize<T>(last.body);
    }

    static T WaitReceived<T>() where T : class, new()
    {
        Assert.True(TestGame.WaitFor(() => Received<T>() != null, 2f), typeof(T).Name + " was not sent");
        return Received<T>();
    }

    static string Label(string path)
    {
        return TestGame.Find<UILabel>(path).text;
    }

    static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    /// <summary>A team led by the main player, with the other member ids given.</summary>
    static string MyTeam(string others)
    {
        uint me = Get<PlayerManager>().GetMainUserID();
        string[] ids = (me + " " + others).Split(' ');
        string line = "MSGS2C_TEAMLIST dwLeaderID=" + me + " num=" + ids.Length;
        for (int i = 0; i < ids.Length; i++)
        {
            line += " data[" + i + "].dwUserID=" + ids[i] + " data[" + i + "].szName=M" + ids[i] + " data[" + i + "].byOnline=1";
        }
        return line;
    }

    [Fact]
    public void ButtonListFoldsAndUnfoldsAndMailIsCounted()
    {
        InGame();
        Transform shop = GameObject.Find("ActiveList/BtnList/Btn_Shop").transform;
        Vector3 open = shop.localPosition;

        TestGame.Do("click Btn_Postion", "click Btn_Postion", "wait 0.6");
        // The second click came during the move and was ignored.
        Assert.False(Get<UIManager>().FindWindow<UITopRight>().GetShowBtnlist());
        Assert.Equal(Vector3.zero, shop.localScale);
        Assert.Equal(GameObject.Find("Btn_Postion").transform.localPosition, shop.localPosition);
        Assert.False(shop.GetComponent<BoxCollider>().enabled);

        TestGame.Do("click Btn_Postion", "wait 0.6");
        Assert.Equal(open, shop.localPosition);
        Assert.Equal(Vector3.one, shop.localScale);
        Assert.True(shop.GetComponent<BoxCollider>().enabled);

        TestGame.Do("server MSGS2C_EMAIL_NEW id=7");
        Server("MSGS2C_EMAIL_NEW id=8", () => Label("Btn_Function/NumLable") == "2");
        Server("MSGS2C_EMAIL_READ id=7", () => Label("Btn_Function/NumLable") == "1");
        Assert.True(Shown("Btn_Function/bg1"));
    }

    [Fact]
    public void ShopAndTradeWarButtonsAskTheServer()
    {
        InGame();
        TestGame.Do("click Btn_Shop", "click Btn_TradeWar");
        WaitReceived<MSGC2S_INCREMENTSHOPOPEN>();
        WaitReceived<MSGC2S_FVF_QUERYINFO>();
        // A script variable brings the boss reward button, which claims the reward.
        Server("MSGS2C_SCRIPT_SETVAR szVarName=leaderwar_reward nValue=1", () => Shown("Btn_GetBossReward"));
        TestGame.Do("click Btn_GetBossReward");
        WaitReceived<MSGC2S_MISC_LEADERWARREGIONRANK>();
        // The mail button is in the function panel, which Btn_Function opens and the mail closes.
        TestGame.Do("click Btn_Function", "click Btn_Email");
        Assert.True(Get<UIManager>().GetEmailUI().showWindow);
        Assert.False(Shown("Function/BtnList"));
    }

    [Fact]
    public void TappedMonsterAndPlayerShowTheirHeadAndThePlayerMenuActs()
    {
        InGame();
        Monster bandit = new GameObject("Bandit_1").AddComponent<Monster>();
        bandit.ID = 3001;
        bandit.OrgName = "山贼";
        bandit.DisName = "Bandit";
        bandit.byLevel = 12;
        bandit.MaxHP = 100;
        bandit.CurHP = 40;
        bandit.BuffList.Add(new Buff { Icon = "Buff_Slow", LastTime = 10, RemainderTime = 10 });
        TestGame.Do("click Bandit_1");
        Assert.Equal("Icon_0052", TestGame.Find<UISprite>("NpcHeadUI/Head").spriteName);
        Assert.Equal(0.4f, TestGame.Find<UISlider>("NpcHeadUI/Hp").sliderValue, 3);
        Assert.Equal("12", Label("NpcHeadUI/Lv"));
        Assert.Equal("Bandit", Label("NpcHeadUI/Name"));
        Assert.Equal("Buff_Slow", TestGame.Find<UISprite>("BuffList/Buff0/Icon").spriteName);
        Assert.False(Shown("BuffList/Buff1"));
        TestGame.Do("click Head");
        Assert.False(Shown("Player_ChoiseMenu"));

        Player ann = Get<PlayerManager>().AddPlayer(2002);
        ann.OrgName = ann.DisName = "Ann";
        ann.byHead = 3;
        ann.byLevel = 20;
        TestGame.Do("click Player_2002", "click Head");
        Assert.Equal("Head_003", TestGame.Find<UISprite>("NpcHeadUI/Head").spriteName);
        Assert.Equal("20", Label("NpcHeadUI/Lv"));
        Assert.True(Shown("Player_ChoiseMenu"));
        TestGame.Do("click Btn_Group");
        Assert.Equal("Ann", WaitReceived<MSGC2S_INVITE2TEAM>().szName);
        Assert.False(Shown("Player_ChoiseMenu"));
    }

    [Fact]
    public void FunctionNpcShowsNoLevel()
    {
        InGame();
        Monster npc = new GameObject("Smith").AddComponent<Monster>();
        npc.m_MonsterType = (byte)Monster.ENMONSTERTYPE.EEMTYPE_FUNCTION;
        npc.byLevel = 30;
        TestGame.Do("click Smith");
        Assert.Equal("N", Label("NpcHeadUI/Lv"));
        Assert.Equal("Icon_0025", TestGame.Find<UISprite>("NpcHeadUI/Head").spriteName);
    }

    [Fact]
    public void JoinRequestInATeamShowsTheTopTipInstead()
    {
        InGame();
        Player ann = Get<PlayerManager>().AddPlayer(2002);
        Server(MyTeam("3003"), () => Get<DataManager>().teamLeaderID != 0);
        TestGame.Do("click Player_2002", "click Head", "click Btn_RequestInTeam");
        UILabel tip = TestGame.Find<UILabel>("UITopTip/Label_Tip");
        Assert.Equal(Get<DataManager>().GetString(130305), tip.text);
        Assert.Equal(Color.red, tip.color);
        Assert.True(Shown("UITopTip/sprBg"));
        TestGame.Do("wait 3.1");
        Assert.False(Shown("UITopTip"));
        Assert.Null(Received<MSGC2S_REQUESTJOINTEAM>());
    }

    [Fact]
    public void QuestMessagesAddUpdateAndRemoveTrackRows()
    {
        InGame();
        const string row = "QuestTrackItem_00_1_1_1";
        Assert.EndsWith(Get<DataManager>().GetString(110284), Label(row + "/Label"));

        Server("MSGS2C_QUEST_ADD nQuestID=1 nGroupID=1", () => Label(row + "/Label").Contains("(0/5)"));
        Assert.True(Shown(row + "/Frame_Check"));
        Server("MSGS2C_QUEST_UPDATE nQuestID=1 nGroupID=1 szVarName=kill nValue=2", () => Label(row + "/Label").Contains("(2/5)"));

        TestGame.Do("click " + row);
        Player main = Get<PlayerManager>().GetMainPlayer();
        Assert.Equal("灰狼", main.findRoleName);
        Assert.Equal(3, main.findNum);

        Server("MSGS2C_QUEST_DEL nQuestID=1 nGroupID=1 bFinish=true", () => !Shown(row));
        TestGame.Do("click Btn_Team", "click Btn_Task");
        // The next main quest of the group can be taken now.
        Assert.True(Shown("QuestTrackItem_00_1_2_1"));
        Assert.False(Shown(row));
    }

    [Fact]
    public void TeamTabFollowsTheTeamMessages()
    {
        InGame();
        uint me = Get<PlayerManager>().GetMainUserID();
        Server(MyTeam("2002"), () => Get<DataManager>().teamMember.Count == 2);
        TestGame.Do("click Btn_Team");
        Assert.Equal("M2002", Label("TeamM_2002/NameLabel"));
        Assert.True(Shown("TeamM_" + me + "/Leader"));
        Assert.False(Shown("TeamM_2002/Leader"));
        Assert.True(Shown("Btm_OutTeam"));

        Server("MSGS2C_USEROFFLINE id=2002", () => TestGame.Find<UILabel>("TeamM_2002/NameLabel").color == Color.gray);
        Server("MSGS2C_USERONLINE id=2002", () => TestGame.Find<UILabel>("TeamM_2002/NameLabel").color == Color.white);
        Server("MSGS2C_DELETETEAMMEMBER id=2002", () => !Shown("TeamM_2002"));
        Assert.True(Shown("TeamM_" + me));

        TestGame.Do("click Btm_OutTeam");
        WaitReceived<MSGC2S_LEAVETEAM>();
    }

    [Fact]
    public void LeaderHandsOverAndKicksWithTheRightMessages()
    {
        InGame();
        Server(MyTeam("2002 3003"), () => Get<DataManager>().teamMember.Count == 3);
        TestGame.Do("click Btn_Team", "click TeamM_2002", "click \"Btn_  ChangeLeader\"");
        Assert.Equal(2002u, WaitReceived<MSGC2S_CHANGELEADER>().dwUserID);
        Assert.Null(Received<MSGC2S_KICKFROMTEAM>());
        TestGame.Do("click TeamM_3003", "click \"Btn_  DeleteMenber\"");
        Assert.Equal(3003u, WaitReceived<MSGC2S_KICKFROMTEAM>().dwUserID);

        // Once another member leads, the member menu has no leader buttons.
        Server("MSGS2C_NEWTEAMLEADER id=2002", () => Get<DataManager>().teamLeaderID == 2002);
        TestGame.Do("click TeamM_3003");
        Assert.True(Shown("CheckObj"));
        Assert.False(Shown("CheckObj/TeamLeaderBtn"));
    }

    [Fact]
    public void ProgressBarRunsItsPassesThenCloses()
    {
        InGame();
        Server("MSGS2C_PROGRESSBAR nTime=1000 nStrID=180201 nTimes=2", () => Shown("UIProgressBar"));
        Assert.Equal("Gathering", Label("UIProgressBar/Name_Label"));
        UISlider bar = TestGame.Find<UISlider>("UIProgressBar/Progress Bar");
        TestGame.Do("wait 0.5");
        Assert.InRange(bar.sliderValue, 0.3f, 0.8f);
        Assert.True(TestGame.WaitFor(() => !Shown("UIProgressBar"), 2.5f));
    }

    [Fact]
    public void CampBattleShowsMoraleAndTheWarTimer()
    {
        InGame();
        Get<SceneManager>().EnterMap(501);
        Assert.True(Shown("UICampWarInfo"));
        Assert.False(Shown("ActiveList"));
        Server("MSGS2C_CAMPBATTLE_LEFTTIME nLeftTime=125", () => Label("UICampWarInfo/Label") != string.Empty);
        Assert.Equal(Get<DataManager>().GetString(100455).Replace("{0}", "2").Replace("{1}", "4"), Label("UICampWarInfo/Label"));

        Server("MSGS2C_CAMPBATTLE_MORALE nMorale=70", () => TestGame.Find<UISlider>("UIMorale/Slider").sliderValue > 0);
        Assert.Equal(0.7f, TestGame.Find<UISlider>("UIMorale/Slider").sliderValue, 3);
        Assert.Equal(Helper.SetColor("70/100", "0070dd"), Label("labMorale"));
        Server("MSGS2C_CAMPBATTLE_MORALE nMorale=130", () => Label("labMorale").Contains("130"));
        Assert.Equal(1f, TestGame.Find<UISlider>("UIMorale/Slider").sliderValue);
        Assert.Equal(Helper.SetColor("130/100", "a335ee"), Label("labMorale"));

        Get<SceneManager>().EnterMap(101);
        Assert.False(Shown("UIMorale"));
        Assert.False(Shown("UICampWarInfo"));
    }

    [Fact]
    public void DuplicateShowsItsLifeTimeAndTheLeaveFingerUntilReEntry()
    {
        InGame();
        long now = (long)Get<GameApp>().ServerTime / 1000;
        Server("MSGS2C_COPYROOM_INFO endtime=" + (now + 90), () => Get<UIManager>().LifeTime > 0);
        Assert.InRange(Get<UIManager>().LifeTime, 89, 90);
        Get<SceneManager>().EnterMap(601);
        Assert.Matches("^01:(30|29)$", Label("UIRoomInfo/RoomTimeLable"));
        Assert.True(Shown("Btn_Leaveroom/finger"));
        Assert.False(Shown("Btn_ReturnCity"));

        Server("MSGS2C_COPYROOM msgtype=1", () => !Shown("Btn_Leaveroom/finger"));
        Assert.Equal(1, Get<DataManager>().GoDuplicateTime);
        Assert.True(Shown("Btn_Leaveroom"));
    }

    [Fact]
    public void LearnedSkillsQueueAndTheirIconsFly()
    {
        InGame();
        TestGame.Do("server MSGS2C_SKILL_LEARN nSkillID=10001");
        Server("MSGS2C_SKILL_LEARN nSkillID=20002", () => Get<UIManager>().GetComponentsInChildren<FlySkill>(true)
            .Any(f => f.transform.Find("sprIcon").GetComponent<UISlicedSprite>().spriteName == "Skill_20002"));
        string learned = Get<DataManager>().GetString(110280);
        Assert.Equal(learned + Get<DataManager>().GetString(180031), Label("UILearnSkill/Label_Name"));
        Assert.Equal("Skill_10001", TestGame.Find<UISlicedSprite>("UILearnSkill/SprIcon").spriteName);
        // Each flight ends back in the pool.
        Assert.True(TestGame.WaitFor(() => !Shown("FlySkill(Clone)"), 1f));

        TestGame.Do("click UILearnSkill");
        Assert.True(Shown("UISkill"));
        Assert.Equal(learned + Get<DataManager>().GetString(180034), Label("UILearnSkill/Label_Name"));
        TestGame.Do("click UILearnSkill");
        Assert.False(Shown("UILearnSkill"));
    }

    [Fact]
    public void TrackerSlidesOutAndBackAndTheDemonMapShowsItsTab()
    {
        InGame();
        Transform panel = GameObject.Find("UIQuestTrack/UIS").transform;
        TestGame.Do("click Btn_Scale", "wait 0.3");
        Assert.Equal(new Vector3(-320, 0, 0), panel.localPosition);
        TestGame.Do("click Btn_Scale", "wait 0.3");
        Assert.Equal(new Vector3(12, 0, 0), panel.localPosition);

        Get<SceneManager>().EnterMap(801);
        Assert.False(Shown("btn_Check/Btn_Task"));
        Assert.True(TestGame.Find<UICheckbox>("btn_Check/BtnDemon").isChecked);
        TestGame.Do("click Btn_Team", "click BtnDemon");
        Assert.True(Shown("UIDemonFightInfo"));
        Assert.False(Shown("UIS/Panel/Grid_Team"));
        Assert.False(Shown("UIS/Panel/Grid"));
    }
}
