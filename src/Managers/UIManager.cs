using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the windows. Each window is made from its view (Resources/&lt;Name&gt;.prefab, Name = its class
/// name) on first use, named after it and kept under this manager's own object, which is kept
/// across scene loads. The login scene's UI is the scene's own and is reached through
/// UILoginController.
/// </summary>
public class UIManager : UnitySingleton<UIManager>, IManager
{
    /// <summary>当前选中的对象(可为空)</summary>
    public BaseObject SelectObject;
    /// <summary>登录界面是否打开 (UILogin / UILoginController keep it)</summary>
    public bool IsLoginUI = false;
    /// <summary>新手引导是否在显示</summary>
    public bool IsShowGuide = false;
    /// <summary>Drugs of the package, filled by UIPackage.FindDrug for UIDrugList.</summary>
    public List<Goods> ShowDrugGoods = new List<Goods>();
    /// <summary>Country values of the activities, keyed by activity ID.</summary>
    public Dictionary<int, int> CountryStateValue = new Dictionary<int, int>();
    /// <summary>Seconds left in the current copy room.</summary>
    public long LifeTime { get; set; }
    public bool CanTouch = true;
    public bool AutoFightState = false;

    /// <summary>The country variable telling the camp's state (the extra vault reward of the camp war).</summary>
    const string CampStateVar = "CampState";
    const float ActiveCheckTime = 60f;
    Dictionary<string, int> countryVar = new Dictionary<string, int>();
    bool bOpenUI = false;
    GameObject publicCheck;
    MSGS2C_RESULTCAMPBATTLE campResult;
    MSGS2C_PERSONALREWARDCAMPBATTLE campReward;

    #region 窗口
    /// <summary>
    /// The window of class T, made from its view on first use (hidden until its own entry point shows it).
    /// </summary>
    public T GetWindow<T>() where T : Component
    {
        GameObject obj = GetWindow(typeof(T).Name);
        return obj == null ? null : obj.GetComponent<T>();
    }

    public GameObject GetWindow(string name)
    {
        Transform t = transform.Find(name);
        if (t != null) return t.gameObject;
        Object view = Resources.Load(name);
        if (view == null)
        {
            Helper.LogError("UIManager: no view " + name);
            return null;
        }
        GameObject obj = (GameObject)Instantiate(view);
        obj.name = name;
        obj.transform.parent = transform;
        obj.SetActive(false);
        return obj;
    }

    /// <summary>The window of class T if it was made already, else null.</summary>
    public T FindWindow<T>() where T : Component
    {
        Transform t = transform.Find(typeof(T).Name);
        return t == null ? null : t.GetComponent<T>();
    }

    UIWindow ShowWindow(string name)
    {
        GameObject obj = GetWindow(name);
        if (obj == null) return null;
        UIWindow win = obj.GetComponent<UIWindow>();
        win.Show();
        return win;
    }

    void HideWindow(string name)
    {
        Transform t = transform.Find(name);
        if (t != null && t.gameObject.activeSelf) t.GetComponent<UIWindow>().Hide();
    }

    void ShowWindow(string name, bool bShow)
    {
        if (bShow) ShowWindow(name);
        else HideWindow(name);
    }

    IEnumerator HideLater(string name, float time)
    {
        yield return new WaitForSeconds(time);
        HideWindow(name);
    }

    /// <summary>Messages and updates meant for a window the game does not have yet.</summary>
    void LogMsg(CmdInfo cmd)
    {
        Helper.Log.Invoke("未处理消息, msg.Param:" + cmd.Param);
    }

    void Unhandled(string what)
    {
        Helper.Log.Invoke("未处理界面: " + what);
    }

    public void HideAll()
    {
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf) continue;
            UIWindow win = t.GetComponent<UIWindow>();
            if (win != null) win.Hide();
            t.gameObject.SetActive(false);
        }
    }
    #endregion

    #region 提示
    public void ShowTip(TipFrameTpye type, string str)
    {
        GetWindow<UITopTip>().ShowTip(str);
    }

    /// <summary>
    /// bOnlyOK: a notice with only OK; else a question with OK and Cancel. The text is string id.
    /// </summary>
    public void CreateTip(bool bOnlyOK, int id, UIWindow window = null)
    {
        CreateTip(bOnlyOK, id, UnitySingleton<DataManager>.Instance.GetString(id), window);
    }

    public void CreateTip(bool bOnlyOK, int id, string text, UIWindow window)
    {
        GetWindow<UIMessageBox>().ShowTip(bOnlyOK, id, text, window);
    }

    /// <summary>
    /// The waiting overlay; time > 0 closes it by itself after that many seconds.
    /// </summary>
    public void ShowServerWait(bool bShow = true, int time = 0)
    {
        CancelInvoke("HideServerWait");
        ShowWindow("UIServerWait", bShow);
        if (bShow && time > 0) Invoke("HideServerWait", time);
    }

    void HideServerWait()
    {
        HideWindow("UIServerWait");
    }

    /// <summary>
    /// The progress bar runs times passes of time seconds, then closes.
    /// </summary>
    public void ShowProgressBar(float time, int strid, int times, bool bshowarms)
    {
        GetWindow<UIProgressBar>().Show(time, strid, times, bshowarms);
        CancelInvoke("HideProgressBar");
        Invoke("HideProgressBar", time * Mathf.Max(1, times));
    }

    void HideProgressBar()
    {
        HideWindow("UIProgressBar");
    }

    /// <summary>
    /// A learned skill: its notice queues on UILearnSkill and its icon flies (pool "FlySkill",
    /// made on the first flight) to where the notice stops.
    /// </summary>
    public void ShowLearnSkill(int skillID)
    {
        UILearnSkill learn = GetWindow<UILearnSkill>();
        learn.ShowSkill(skillID);
        if (transform.Find("FlySkill") == null)
        {
            UnitySingleton<PoolManager>.Instance.CreatePool("FlySkill", GetWindow("FlySkill"), 1);
        }
        GameObject fly = UnitySingleton<PoolManager>.Instance.GetPool("FlySkill").GetObject();
        fly.GetComponent<FlySkill>().Showskill(UnitySingleton<DataManager>.Instance.GetSkillByID(skillID).IconName, learn.GetComponent<TweenPosition>().to);
    }

    public void ShowMapTip(string str)
    {
        ShowWindow("UIMapTip");
    }

    public void ShowGoodsTips(GoodsData goods, ShowType type)
    {
        ShowWindow("UIGoodsTips");
    }

    /// <summary>Puts the one selection frame on the clicked slot.</summary>
    public void SetPublicCheck(Transform parent)
    {
        if (publicCheck == null) publicCheck = (GameObject)Instantiate(Resources.Load("PublicCheck"));
        publicCheck.transform.parent = parent;
        publicCheck.transform.localPosition = Vector3.zero;
        publicCheck.transform.localScale = Vector3.one;
        publicCheck.SetActive(true);
    }

    public void GemNotEnough()
    {
        ShowChargeUI();
    }

    public void ShowEffect(int time, int type)
    {
        ShowWindow("UIBlackScreen");
        StartCoroutine(HideLater("UIBlackScreen", time));
    }

    public void TouchLimit(bool bCanTouch)
    {
        CanTouch = bCanTouch;
    }
    #endregion

    #region 登录
    /// <summary>In the login scene, whose root holds UILoginController.</summary>
    public bool IsLoginScene
    {
        get { return FindObjectOfType<UILoginController>() != null; }
    }

    public void ShowLogin()
    {
        ShowLoginUIByType(0);
    }

    /// <summary>A login scene loaded this frame has not started yet: its Start shows the login window.</summary>
    public void ShowLoginUIByType(int type)
    {
        UILoginController login = FindObjectOfType<UILoginController>();
        if (login != null && login.uiLogin != null) login.ShowByType(type);
    }

    public void SetLoginIDByRegister()
    {
        UILoginController login = FindObjectOfType<UILoginController>();
        if (login != null) login.uiLogin.SetLoginOnRegister();
    }
    #endregion

    #region 主界面
    /// <summary>
    /// The game scene's HUD (UITopRight, UITopInfo, UIQuestTrack), laid out for the scene type.
    /// </summary>
    public void ShowMainUI()
    {
        UITopRight top = GetWindow<UITopRight>();
        UITopInfo info = GetWindow<UITopInfo>();
        // Init looks up the children that Show's badges fill.
        top.Init();
        top.Show();
        info.Show();
        SetSelectObject(null);
        switch (UnitySingleton<SceneManager>.Instance.CurSceneType)
        {
            case SCENETYPE.ROOM_USAGE_LEVELARENA:
                top.ShowColosseum();
                info.ShowColosseum();
                break;
            case SCENETYPE.ROOM_USAGE_ARENAPUBLIC:
                top.ShowDuel();
                info.ShowDuel();
                break;
            case SCENETYPE.ROOM_USAGE_LEADERWAR:
                top.ShowWorldBoss();
                info.ShowNormal();
                break;
            case SCENETYPE.ROOM_USAGE_ONEPLAYE:
                top.ShowOwnArea();
                top.SetLevelRoomFigerShow();
                info.ShowNormal();
                break;
            case SCENETYPE.ROOM_USAGE_CAMPBATTLE:
                // Init already laid the camp war out (its timer instead of the activity list).
                info.ShowNormal();
                break;
            default:
                top.ShowNormal();
                info.ShowNormal();
                break;
        }
        UIQuestTrack track = GetWindow<UIQuestTrack>();
        track.Show();
        // The demon fight map swaps the quest tab for the demon tab.
        if (track.showWindow) track.ShowDemon(UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_DOTA);
        ShowScenePanels(UnitySingleton<SceneManager>.Instance.CurSceneType);
        ShowWindow("UIMorale", UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_CAMPBATTLE);
        UpdateActives();
        CancelInvoke("UpdateActives");
        InvokeRepeating("UpdateActives", ActiveCheckTime, ActiveCheckTime);
    }

    /// <summary>
    /// The HUD's activity buttons: every activity of the table, running or not at the server's
    /// time (checked again every ActiveCheckTime seconds).
    /// </summary>
    void UpdateActives()
    {
        UITopRight top = FindWindow<UITopRight>();
        if (top == null || !top.showWindow) return;
        foreach (ActiveInfo act in UnitySingleton<DataManager>.Instance.ActivitiesInfo.activeiList)
        {
            top.ShowActiveByState(act, MySingleton<Helper>.Instance.BInTime(act, 1));
        }
    }

    /// <summary>
    /// The player's script variables changed: the HUD parts that follow them (boss reward, first
    /// charge, online reward, the reward count, the vault button) are shown again.
    /// </summary>
    public void UpdateTopRight()
    {
        UITopRight top = FindWindow<UITopRight>();
        if (top == null || !top.showWindow) return;
        top.InitComponent();
        top.ShowRewardNum();
        UpdateActives();
    }

    /// <summary>The target the player chose (null: none) shows on UITopInfo.</summary>
    public void SetSelectObject(BaseObject obj)
    {
        SelectObject = obj;
        UITopInfo info = FindWindow<UITopInfo>();
        if (info == null || !info.showWindow) return;
        if (obj == null) info.HideHeadInfo();
        else info.ShowSelectHeadInfo();
    }

    /// <summary>
    /// The side panels of the war maps: the city war's (which asks the server for the time left)
    /// and the gods cemetery's; other maps hide them.
    /// </summary>
    void ShowScenePanels(SCENETYPE type)
    {
        ShowWindow("UITradeWarInfo", type == SCENETYPE.ROOM_USAGE_TRADEWAR);
        if (type == SCENETYPE.ROOM_USAGE_TRADEWAR) GetWindow<UITradeWarInfo>().SendMsg(true);
        ShowWindow("UIGodsCemteryMessage", type == SCENETYPE.ROOM_USAGE_GODCEMETERY);
        ShowWindow("UIGodsInfo", type == SCENETYPE.ROOM_USAGE_GODCEMETERY);
    }

    public void CloseUIMain()
    {
        if (FindWindow<UITopRight>() != null) FindWindow<UITopRight>().Hide();
        if (FindWindow<UITopInfo>() != null) FindWindow<UITopInfo>().Hide();
        if (FindWindow<UIQuestTrack>() != null) FindWindow<UIQuestTrack>().Hide();
    }

    public void closeroomlevelfinger()
    {
        if (FindWindow<UITopRight>() != null) FindWindow<UITopRight>().closeLevelFinger();
    }

    public void RoomLifeTime()
    {
        if (FindWindow<UITopRight>() != null) FindWindow<UITopRight>().RoomLifeTime();
    }

    public void ShowGrandInfo(bool bShow)
    {
        if (FindWindow<UITopRight>() != null) FindWindow<UITopRight>().ShowGrandInfo(bShow);
    }

    public void ShowRewardNum()
    {
        if (FindWindow<UITopRight>() != null) FindWindow<UITopRight>().ShowRewardNum();
    }

    public void ReachEffectFly()
    {
        if (FindWindow<UITopRight>() != null) FindWindow<UITopRight>().ReachEffectFly();
    }

    public void ShowCloseBossResult()
    {
        if (FindWindow<UITopRight>() != null) FindWindow<UITopRight>().CloseBossReward();
    }

    public void SetAutoFightState(bool bState)
    {
        AutoFightState = bState;
    }

    public void SetBtnAutoFightLabel()
    {
        Unhandled("SetBtnAutoFightLabel " + AutoFightState);
    }

    public void CheckShieldState()
    {
        Unhandled("CheckShieldState " + LocalSetting.SysSetting.bSheildSomething());
    }
    #endregion

    #region 国家
    /// <summary>
    /// Keeps a country variable; one named by an activity ID is that activity's country value.
    /// </summary>
    public void CountryActiveValue(string name, int value)
    {
        countryVar[name] = value;
        int id;
        if (int.TryParse(name, out id)) CountryStateValue[id] = value;
        UpdateActives();
    }

    public int CameState()
    {
        int value;
        return countryVar.TryGetValue(CampStateVar, out value) ? value : 0;
    }

    public bool ShowCampBoss()
    {
        return CameState() != 0;
    }
    #endregion

    #region 打开界面
    public void ShowReward()
    {
        GetWindow<UIExercise>().Show4();
    }

    public void _ShowReward()
    {
        GetWindow<UIExercise>().Show1();
    }

    public void HideUIExercise()
    {
        if (FindWindow<UIExercise>() != null && FindWindow<UIExercise>().showWindow) FindWindow<UIExercise>().Hide();
    }

    public void UpdateSign(int day)
    {
        if (FindWindow<UIExercise>() != null) FindWindow<UIExercise>().UpdateSign(day);
    }

    public void ShowSysSetting()
    {
        GetWindow<UISystemSetting>().Show();
    }

    public void ShowUINotice()
    {
        GetWindow<UINotice>().Show();
    }

    public UIPackage GetUIPapkage()
    {
        return GetWindow<UIPackage>();
    }

    public void ShowArean(bool bShow)
    {
        if (bShow)
        {
            GetWindow<UICenter>().Show();
            return;
        }
        if (FindWindow<UICenter>() != null) FindWindow<UICenter>().Hide();
        if (FindWindow<UIArean>() != null && FindWindow<UIArean>().showWindow) FindWindow<UIArean>().Hide();
    }

    /// <summary>
    /// Opens the screen an activity or quest links to; GetOpenUI tells whether one opened. The
    /// trade war screen opens on the server's answer, as the HUD's button does it.
    /// </summary>
    public void OpenUI(INTERFACE_TYPE type)
    {
        bOpenUI = true;
        switch (type)
        {
            case INTERFACE_TYPE.UIROOM:
                ShowUIRoom(1);
                break;
            case INTERFACE_TYPE.UIARENA:
                GetWindow<UISkyInfo>().Show();
                break;
            case INTERFACE_TYPE.UIGODSCEMTERY:
                GetWindow<UIGodsCemtery>().Show();
                break;
            case INTERFACE_TYPE.UIDUEL:
                GetWindow<UIDuelTemple>().Show();
                break;
            case INTERFACE_TYPE.UITRADEWAR:
                MSGC2S_FVF_QUERYINFO req = new MSGC2S_FVF_QUERYINFO();
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
                break;
            default:
                bOpenUI = false;
                break;
        }
    }

    public bool GetOpenUI()
    {
        return bOpenUI;
    }

    /// <summary>Finding an NPC works in the open world only, as the HUD's special-scene check.</summary>
    public bool IsTimeFindNPC(string npc)
    {
        SCENETYPE type = UnitySingleton<SceneManager>.Instance.CurSceneType;
        if (type == SCENETYPE.ROOM_USAGE_NORMAL || type == SCENETYPE.ROOM_USAGE_WORLDTREE) return true;
        ShowTip(0, UnitySingleton<DataManager>.Instance.GetString(100268));
        return false;
    }

    public UIWindow GetEmailUI()
    {
        return GetWindow("UIEmail").GetComponent<UIWindow>();
    }

    public UIWindow GetDailyTasksUI()
    {
        return GetWindow("UIDailyTasks").GetComponent<UIWindow>();
    }

    public UIDaimon GetUIDaimon()
    {
        return FindWindow<UIDaimon>();
    }

    public void ShowVipUI()
    {
        ShowWindow("UIVip");
    }

    public void ShowChargeUI()
    {
        ShowWindow("UICharge");
    }

    public void ShowOnlineRewardUI()
    {
        ShowWindow("UIOnlineReward");
    }

    public void ShowTempleTreasury()
    {
        ShowWindow("UITempleTreasury");
    }

    public void ShowUINewActive()
    {
        ShowWindow("UINewActive");
    }

    public void ShowUIGetMoney()
    {
        ShowWindow("UIGetMoney");
    }

    public void ShowAutoFight()
    {
        ShowWindow("UIAutoFight");
    }

    public void ShowUIRoom(int type)
    {
        ShowWindow("UIRoom");
    }

    public void ShowSignInAndLog()
    {
        ShowWindow("UISignInAndLog");
    }

    public void ShowPrivateChat(string name)
    {
        ShowWindow("UIChat");
    }

    public void ShowSkillInType(int type)
    {
        ShowWindow("UISkill");
    }

    public void ShowDemonFightInfo(bool bShow)
    {
        ShowWindow("UIDemonFightInfo", bShow);
    }

    public void ShowTeamQuest()
    {
        ShowWindow("UITeamQuest");
    }

    public void ShowWing()
    {
        ShowWindow("UIWing");
    }

    public void ShowWorldWarReport(int camp1HpFactor, int camp2HpFactor)
    {
        ShowWindow("UIWorldWarReport");
    }

    public void ShowBossResult(MSGS2C_RANKLEADERWARREGION msg)
    {
        ShowWindow("UIBossResult");
    }

    public void showContinueDuplicate(bool bShow)
    {
        ShowWindow("UIContinueDuplicate", bShow);
    }

    public void closeCutdonwTip()
    {
        HideWindow("UICutdonwTip");
    }

    public void OpenSeaSky(int exp, int lifeexp)
    {
        GetWindow<UISeaSkyGrandBanquet>().ShowThis(exp, lifeexp);
    }
    #endregion

    #region 消息
    /// <summary>
    /// The camp battle result and the player's own result come as two messages, in any order;
    /// the result window opens when both are here.
    /// </summary>
    public void CampWarMsg(CmdInfo cmd)
    {
        MSGS2C_CAMPBATTLE msg = MySerializer.Deserialize<MSGS2C_CAMPBATTLE>(cmd.body);
        switch (msg.msgtype)
        {
            case (byte)CampFightMsg.MSGS2C_RESULTCAMPBATTLE:
                campResult = MySerializer.Deserialize<MSGS2C_RESULTCAMPBATTLE>(cmd.body);
                break;
            case (byte)CampFightMsg.MSGS2C_PERSONALREWARDCAMPBATTLE:
                campReward = MySerializer.Deserialize<MSGS2C_PERSONALREWARDCAMPBATTLE>(cmd.body);
                break;
            case (byte)CampFightMsg.MSGS2C_CAMPBATTLE_LEFTTIME:
                if (FindWindow<UITopRight>() != null) FindWindow<UITopRight>().SetCampWarTime(MySerializer.Deserialize<MSGS2C_CAMPBATTLE_LEFTTIME>(cmd.body).nLeftTime);
                return;
            case (byte)CampFightMsg.MSGS2C_CAMPBATTLE_MORALE:
                UnitySingleton<PlayerManager>.Instance.GetMainPlayer().pMorale = MySerializer.Deserialize<MSGS2C_CAMPBATTLE_MORALE>(cmd.body).nMorale;
                if (FindWindow<UIMorale>() != null) FindWindow<UIMorale>().ShowData();
                return;
            default:
                LogMsg(cmd);
                return;
        }
        if (campResult == null || campReward == null) return;
        // camp2 is ChangAn (the left column), camp1 DunHuang, as UICampWar lays them out.
        int camp1kill = 0;
        int camp2kill = 0;
        for (int i = 0; i < campResult.num; i++)
        {
            if (campResult.playerlist[i].camp == (int)ECampWarTeam.ChangAn) camp2kill += campResult.playerlist[i].kills;
            if (campResult.playerlist[i].camp == (int)ECampWarTeam.DunHuang) camp1kill += campResult.playerlist[i].kills;
        }
        GetWindow<UICampWar>().Open(campResult, camp1kill, camp2kill, campReward);
        campResult = null;
        campReward = null;
    }

    public void UpdateGodsCemtery()
    {
        if (FindWindow<UIGodsCemtery>() != null) FindWindow<UIGodsCemtery>().UpdateData();
    }

    public void UpdateBuff()
    {
        if (FindWindow<UIGodsCemteryMessage>() != null) FindWindow<UIGodsCemteryMessage>().UpdateBuff();
    }

    public void ShowDuelTime()
    {
        GetWindow<UIDuelTimeShow>().EndWait();
    }

    public void ShowDuelResult(MSGS2C_PUBLICWAR_RESULT msg)
    {
        GetWindow<UIDuelResult>().ShowResult(msg);
    }

    public void EndDuelMate()
    {
        if (FindWindow<UIDuelTemple>() != null) FindWindow<UIDuelTemple>().EndMate();
    }

    public void DuelMateSucess(MSGS2C_PUBLICWAR_SUCCES msg)
    {
        if (FindWindow<UIDuelTemple>() != null) FindWindow<UIDuelTemple>().MateSucess(msg);
    }

    public void OutTeam(uint id)
    {
        if (FindWindow<UIQuestTrack>() != null) FindWindow<UIQuestTrack>().DelTeamMember(id);
    }

    public void UpdateUITeam()
    {
        if (FindWindow<UIQuestTrack>() != null) FindWindow<UIQuestTrack>().updateTeamInfo();
    }

    public void UIMagicCubeMsg(CmdInfo cmd)
    {
        LogMsg(cmd);
    }

    public void ActivitesUIMsg(CmdInfo cmd)
    {
        LogMsg(cmd);
    }

    public void UIBuriedMsg(CmdInfo cmd)
    {
        LogMsg(cmd);
    }

    public void MeditationMsg(CmdInfo cmd)
    {
        LogMsg(cmd);
    }

    public void UpdatePracticeData(MSGS2C_SITDOWN_VALUE msg, CmdInfo cmd)
    {
        LogMsg(cmd);
    }

    public void UpdatePracticeTime(MSGS2C_SITDOWN_TOTAL_TIME msg, CmdInfo cmd)
    {
        LogMsg(cmd);
    }

    public void TreasureInfo(MSGS2C_TREASURE_CALLMONSTERNOTIFY msg)
    {
        Unhandled("TreasureInfo");
    }

    public void UpdateBossShow(MSGS2C_UPDATELEADERWARREGION msg)
    {
        Unhandled("UpdateBossShow");
    }

    public void UpdateShowVIPUI()
    {
        Unhandled("UpdateShowVIPUI");
    }

    public void UpdataVipIcon()
    {
        Unhandled("UpdataVipIcon");
    }

    public void ShowTemDrawResult(int id)
    {
        Unhandled("ShowTemDrawResult " + id);
    }

    public void EquipEquipment(int pos)
    {
        Unhandled("EquipEquipment " + pos);
    }

    public void ReFreshProtectGood(int id)
    {
        Unhandled("ReFreshProtectGood " + id);
    }

    public void DemonUpdateBuff()
    {
        Unhandled("DemonUpdateBuff");
    }

    public void UpdataIllusion()
    {
        Unhandled("UpdataIllusion");
    }

    public void IllusionUnlock(uint id)
    {
        Unhandled("IllusionUnlock " + id);
    }

    public void WingChangeExp()
    {
        Unhandled("WingChangeExp");
    }
    #endregion
}
