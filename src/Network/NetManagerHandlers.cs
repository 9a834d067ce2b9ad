/*
 * Each handler reads cmd.body twice with protobuf-net, first as its family's header class to get
 * msgtype, then as the concrete class its case picks. The result lands in shared singleton state
 * (QuestManager, DataManager, PlayerManager) or goes straight to a UIManager window. Lists such as
 * teamMember, friendList and emailList are edited in place, so every later reader sees the change.
 * FindWindow results are null-checked, and many handlers also require showWindow so a hidden
 * window is skipped. GetWindow results are used without a check where the message must drive that
 * window.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// NetManager's family handlers that NetManager.OnLogicToClient and OnMsgTeam call. Each reads its
/// family header for msgtype, then the full message, and hands it to the manager state or window
/// that uses it; a family or msgtype nothing in the game uses is logged as OnLogicToClient's
/// default case does.
/// </summary>
public partial class NetManager
{
    /// <summary>
    /// Used where a whole family is dispatched but never read, so only Param is known and logged.
    /// </summary>
    private void LogMsg(CmdInfo cmd)
    {
        Helper.Log.Invoke("未处理消息, msg.Param:" + cmd.Param);
    }

    /// <summary>
    /// Used by the handlers' default cases once the header has been read, so the log names both the
    /// family Param and the unhandled msgtype.
    /// </summary>
    private void LogMsg(CmdInfo cmd, byte msgtype)
    {
        Helper.Log.Invoke("未处理消息, msg.Param:" + cmd.Param + " msgtype:" + msgtype);
    }

    #region 无人使用的消息
    /// <summary>
    /// Each of these families is only logged; its body is never deserialized.
    /// </summary>
    private void OnItemDrop(CmdInfo cmd) { LogMsg(cmd); }
    private void OnUpgrade(CmdInfo cmd) { LogMsg(cmd); }
    private void OnPAData(CmdInfo cmd) { LogMsg(cmd); }
    private void OnMakeEquip(CmdInfo cmd) { LogMsg(cmd); }
    private void OnDuplicateRewardsMsg(CmdInfo cmd) { LogMsg(cmd); }
    private void OnRefine(CmdInfo cmd) { LogMsg(cmd); }
    private void OnDragonMsg(CmdInfo cmd) { LogMsg(cmd); }
    private void OnSocial(CmdInfo cmd) { LogMsg(cmd); }
    private void OnCheckInfo(CmdInfo cmd) { LogMsg(cmd); }
    private void OnExpress(CmdInfo cmd) { LogMsg(cmd); }
    private void OnView(CmdInfo cmd) { LogMsg(cmd); }
    private void OnTeamRoom(CmdInfo cmd) { LogMsg(cmd); }
    #endregion

    private void OnMsgBase(CmdInfo cmd)
    {
        MSGS2C_BASE msg = MySerializer.Deserialize<MSGS2C_BASE>(cmd.body);
        switch (msg.msgtype)
        {
            // OnBlackScreen and OnPlayAEffect take the raw cmd and do their own deserializing.
            case (byte)BaseMsg.MSGS2C_WINDOWSEFFECT:
                OnBlackScreen(cmd);
                break;
            case (byte)BaseMsg.MSGS2C_PLAYAEFFECT:
                OnPlayAEffect(cmd);
                break;
            case (byte)BaseMsg.MSGS2C_PROGRESSBAR:
                {
                    MSGS2C_PROGRESSBAR p = MySerializer.Deserialize<MSGS2C_PROGRESSBAR>(cmd.body);
                    // nTime is divided by 1000f before ShowProgressBar gets it: 2500 becomes 2.5f.
                    UnitySingleton<UIManager>.Instance.ShowProgressBar(p.nTime / 1000f, p.nStrID, p.nTimes, p.bShowArms);
                }
                break;
            default:
                LogMsg(cmd, msg.msgtype);
                break;
        }
    }

    private void OnSkillUseMSG(CmdInfo cmd)
    {
        MSGS2C_SKILL msg = MySerializer.Deserialize<MSGS2C_SKILL>(cmd.body);
        switch (msg.msgtype)
        {
            case (byte)SkillMsg.MSGS2C_SKILL_LEARN:
                // Only learning is handled; the learned skill id goes straight to the UI, and
                // nothing about the skill is stored here.
                UnitySingleton<UIManager>.Instance.ShowLearnSkill(MySerializer.Deserialize<MSGS2C_SKILL_LEARN>(cmd.body).nSkillID);
                break;
            default:
                LogMsg(cmd, msg.msgtype);
                break;
        }
    }

    #region 任务
    private void OnQuest(CmdInfo cmd)
    {
        MSGS2C_QUEST msg = MySerializer.Deserialize<MSGS2C_QUEST>(cmd.body);
        QuestManager quests = UnitySingleton<QuestManager>.Instance;
        switch (msg.msgtype)
        {
            case (byte)QuestMsg.MSGS2C_QUEST_ADD:
                {
                    MSGS2C_QUEST_ADD p = MySerializer.Deserialize<MSGS2C_QUEST_ADD>(cmd.body);
                    // When AcceptQuest returns null the handler returns at once, skipping both the
                    // can-get refresh and the tracker.
                    Quest quest = quests.AcceptQuest(p.nQuestID, p.nGroupID);
                    if (quest == null)
                        return;
                    // The list of quests that can be taken is rebuilt after every add and every
                    // delete.
                    quests.GetCanGetList();
                    // GetQuestTrack is called twice; a hidden or absent tracker yields null and is
                    // left alone.
                    if (GetQuestTrack() != null)
                        GetQuestTrack().addTrack(quest, true);
                }
                break;
            case (byte)QuestMsg.MSGS2C_QUEST_DEL:
                {
                    MSGS2C_QUEST_DEL p = MySerializer.Deserialize<MSGS2C_QUEST_DEL>(cmd.body);
                    // Unlike the add case, no result is checked. The can-get list and the tracker
                    // are updated whatever DeleteQuest did with the id pair and bFinish.
                    quests.DeleteQuest(p.nQuestID, p.nGroupID, p.bFinish);
                    quests.GetCanGetList();
                    if (GetQuestTrack() != null)
                        GetQuestTrack().delTrack(p.nQuestID, p.nGroupID);
                }
                break;
            case (byte)QuestMsg.MSGS2C_QUEST_UPDATE:
                OnQuestUpdate(cmd);
                break;
            default:
                LogMsg(cmd, msg.msgtype);
                break;
        }
    }

    private void OnQuestUpdate(CmdInfo cmd)
    {
        MSGS2C_QUEST_UPDATE p = MySerializer.Deserialize<MSGS2C_QUEST_UPDATE>(cmd.body);
        Quest quest = UnitySingleton<QuestManager>.Instance.GetQuestByID(p.nQuestID, p.nGroupID);
        // An update for a quest the QuestManager does not hold is dropped entirely, tracker
        // included.
        if (quest == null)
            return;
        // The state is set before the variable and both come before UpdateTrack, so the tracker
        // redraws with both values.
        quest.mQuestState = (EQuestState)p.byState;
        // Only a variable the quest already declares is updated; an unknown szVarName is ignored,
        // not added.
        if (quest.m_mQuestVariable.ContainsKey(p.szVarName))
            quest.m_mQuestVariable[p.szVarName].m_nCurrentValue = p.nValue;
        if (GetQuestTrack() != null)
            GetQuestTrack().UpdateTrack(p.nQuestID, p.nGroupID);
    }

    /// <summary>
    /// The tracker while it is shown; a hidden one rebuilds from QuestManager when it shows.
    /// </summary>
    private UIQuestTrack GetQuestTrack()
    {
        UIQuestTrack track = UnitySingleton<UIManager>.Instance.FindWindow<UIQuestTrack>();
        return (track != null && track.showWindow) ? track : null;
    }
    #endregion

    private void OnPackeg(CmdInfo cmd)
    {
        MSGS2C_BACKPACK msg = MySerializer.Deserialize<MSGS2C_BACKPACK>(cmd.body);
        // storage is looked up once before the switch and may be null; only the remove and sort
        // cases read it.
        UITempleStorage storage = UnitySingleton<UIManager>.Instance.FindWindow<UITempleStorage>();
        switch (msg.msgtype)
        {
            case (byte)PackageMsg.MSGS2C_ADDGOOD:
                AddGoods(MySerializer.Deserialize<MSGS2C_ADDGOOD>(cmd.body));
                break;
            case (byte)PackageMsg.MSGS2C_TEMPLESTORAGE_OPEN:
                // The open answer goes through GetWindow, and the window's OnMsg reads the raw cmd
                // itself.
                UnitySingleton<UIManager>.Instance.GetWindow<UITempleStorage>().OnMsg(cmd);
                break;
            case (byte)PackageMsg.MSGS2C_REMOVEGOOD:
                {
                    MSGS2C_REMOVEGOOD p = MySerializer.Deserialize<MSGS2C_REMOVEGOOD>(cmd.body);
                    // Only removals from the temple-fair container are handled. An existing
                    // storage window applies the removal through OnMsg; with no window,
                    // DataManager's copy loses the goods by nID directly.
                    if (p.nContainerType != (uint)EClientContainer.TEMPLEFAIR_CONTAINER)
                        LogMsg(cmd, msg.msgtype);
                    else if (storage != null)
                        storage.OnMsg(cmd);
                    else
                        UnitySingleton<DataManager>.Instance.DeleteTempleGoods(p.nID);
                }
                break;
            case (byte)PackageMsg.MSGS2C_CLEARUPPACKET:
                // The answer to the storage's own sort button.
                if (storage != null)
                    storage.OnMsg(cmd);
                break;
            default:
                LogMsg(cmd, msg.msgtype);
                break;
        }
    }

    /// <summary>
    /// The goods join their container, replacing goods of the same id (worn goods by slot).
    /// </summary>
    private void AddGoods(MSGS2C_ADDGOOD p)
    {
        Goods goods = new Goods();
        // GoodsUpdate reads p.data field by field through BinarySerializer. Data shorter than what
        // it reads throws from Take, and the goods are not added.
        goods.GoodsUpdate(new BinarySerializer(p.data), (int)p.nContainerType);
        Player main = UnitySingleton<PlayerManager>.Instance.GetMainPlayer();
        List<Goods> list = null;
        switch ((EClientContainer)p.nContainerType)
        {
            case EClientContainer.EQUIPMENT_CONTAINER:
                // Worn goods go into Equipments at goods.Pos and return early, so the id-based
                // replace below never applies to them.
                main.Equipments[goods.Pos] = goods;
                return;
            case EClientContainer.PACKAGE_CONTAINER:
                list = main.PackageGoods;
                break;
            case EClientContainer.STORE_CONTAINER:
                list = UnitySingleton<DataManager>.Instance.storeGoods;
                break;
            case EClientContainer.TEMPLEFAIR_CONTAINER:
                list = UnitySingleton<DataManager>.Instance.templeStorageGoods;
                break;
            default:
                // An unknown container is logged and the goods, already parsed, are dropped.
                Helper.Log.Invoke("未处理容器: " + p.nContainerType);
                return;
        }
        // RemoveAll then Add keeps at most one entry per ID and moves an updated entry to the end:
        // ids [3,7,9] with a new 7 become [3,9,7].
        list.RemoveAll(g => g.ID == goods.ID);
        list.Add(goods);
    }

    #region 脚本
    private void OnMsgScript(CmdInfo cmd)
    {
        MSGS2C_SCRIPT msg = MySerializer.Deserialize<MSGS2C_SCRIPT>(cmd.body);
        switch (msg.msgtype)
        {
            case (byte)ScriptMsg.MSGS2C_SHOWREGIONRECOUNTDIALOG:
                {
                    MSGS2C_SHOWREGIONRECOUNTDIALOG p = MySerializer.Deserialize<MSGS2C_SHOWREGIONRECOUNTDIALOG>(cmd.body);
                    UIGodsCemteryMessage win = UnitySingleton<UIManager>.Instance.GetWindow<UIGodsCemteryMessage>();
                    // The dialog is shown first and then filled from p by UpdateData.
                    win.Show();
                    win.UpdateData(p);
                }
                break;
            case (byte)ScriptMsg.MSGS2C_SCRIPT_MSGBOX:
                OnScriptMsgBox(cmd);
                break;
            case (byte)ScriptMsg.MSGS2C_SCRIPT_SETVAR:
                {
                    MSGS2C_SCRIPT_SETVAR p = MySerializer.Deserialize<MSGS2C_SCRIPT_SETVAR>(cmd.body);
                    Player main = UnitySingleton<PlayerManager>.Instance.GetMainPlayer();
                    // The value is stored twice on the main player, as an int and as its decimal
                    // string: 42 stores 42 and "42".
                    main.SetIntData(p.szVarName, p.nValue);
                    main.SetScriptDataValue(p.szVarName, p.nValue.ToString());
                    // The top-right HUD refreshes after every variable set, whatever the
                    // variable's name.
                    UnitySingleton<UIManager>.Instance.UpdateTopRight();
                }
                break;
            default:
                LogMsg(cmd, msg.msgtype);
                break;
        }
    }

    /// <summary>
    /// Each window keeps the script id and answers it with MSGC2S_SCRIPT_MSGBOX.
    /// </summary>
    private void OnScriptMsgBox(CmdInfo cmd)
    {
        MSGS2C_SCRIPT_MSGBOX p = MySerializer.Deserialize<MSGS2C_SCRIPT_MSGBOX>(cmd.body);
        UIManager ui = UnitySingleton<UIManager>.Instance;
        switch ((ScriptBoxType)p.nBoxType)
        {
            case ScriptBoxType.GodsCemtery:
                ui.GetWindow<UIGodsCemtery>()._Show(p.nScriptID);
                break;
            case ScriptBoxType.GodsReward:
                // Only the reward box also receives nTime; the other two get the script id alone.
                ui.GetWindow<UIGodsReward>().SetInfo(p.nScriptID, p.nTime);
                break;
            case ScriptBoxType.GodsEnd:
                ui.GetWindow<UIGodsEnd>().SetInfo(p.nScriptID);
                break;
            default:
                LogMsg(cmd, p.msgtype);
                break;
        }
    }
    #endregion

    /// <summary>
    /// The player list fills the opponents while the arena is open; otherwise it is the ranking
    /// asked for with RelationUserListCmd{nType=10}.
    /// </summary>
    private void OnLevelAeena(CmdInfo cmd)
    {
        MSGS2C_LEVELARENA msg = MySerializer.Deserialize<MSGS2C_LEVELARENA>(cmd.body);
        UIManager ui = UnitySingleton<UIManager>.Instance;
        UICenter center = ui.FindWindow<UICenter>();
        // bOpen is computed once before the switch. The reward, buy-count and clear-time answers
        // are dropped while UICenter is absent or hidden.
        bool bOpen = center != null && center.showWindow;
        switch (msg.msgtype)
        {
            case (byte)LevelArenaMsg.MSGS2C_RETURNLARENALIST:
                // The list answer opens UICenter through GetWindow and hands it the UIArean window
                // too.
                ui.GetWindow<UICenter>().Open(MySerializer.Deserialize<MSGS2C_RETURNLARENALIST>(cmd.body), ui.GetWindow<UIArean>());
                break;
            case (byte)LevelArenaMsg.MSGS2C_LEVELARENA_PLAYER_LIST:
                {
                    MSGS2C_LEVELARENA_PLAYER_LIST p = MySerializer.Deserialize<MSGS2C_LEVELARENA_PLAYER_LIST>(cmd.body);
                    // The same player-list message feeds two windows, chosen by whether UICenter
                    // is showing.
                    if (bOpen)
                        center.InitRight(p);
                    else
                        ui.GetWindow<UISkyRank>().InitSkyRank(p);
                }
                break;
            case (byte)LevelArenaMsg.MSGS2C_LEVELARENA_GET_REWARD:
                if (bOpen)
                    center.GetReward(MySerializer.Deserialize<MSGS2C_LEVELARENA_GET_REWARD>(cmd.body));
                break;
            case (byte)LevelArenaMsg.MSGS2C_LEVELARENA_BUYCOUNT:
                if (bOpen)
                    center.ChangeCount(MySerializer.Deserialize<MSGS2C_LEVELARENA_BUYCOUNT>(cmd.body).nBuyCount);
                break;
            case (byte)LevelArenaMsg.MSGS2C_LEVELARENA_CLEARTIME:
                if (bOpen)
                    center.ClearNextTime();
                break;
            default:
                LogMsg(cmd, msg.msgtype);
                break;
        }
    }

    #region 社交
    /// <summary>
    /// Only the friends list (nType 1) is kept; DataManager.GetFriend reads it.
    /// </summary>
    private void OnRelationMsg(CmdInfo cmd)
    {
        MSGS2C_RELATION msg = MySerializer.Deserialize<MSGS2C_RELATION>(cmd.body);
        List<FriendInfo> friends = UnitySingleton<DataManager>.Instance.friendList;
        switch (msg.msgtype)
        {
            case (byte)RelationMsg.MSGS2C_RELATION_LIST:
                {
                    MSGS2C_RELATION_LIST p = MySerializer.Deserialize<MSGS2C_RELATION_LIST>(cmd.body);
                    // The list replaces friendList in place with the first p.num entries of
                    // p.data: num 2 with five entries sent adds two.
                    friends.Clear();
                    for (int i = 0; i < p.num; i++)
                        friends.Add(p.data[i]);
                }
                break;
            case (byte)RelationMsg.MSGS2C_NRELATION_ADD:
                {
                    MSGS2C_NRELATION_ADD p = MySerializer.Deserialize<MSGS2C_NRELATION_ADD>(cmd.body);
                    // An add for a dwUserID already listed is ignored, so repeated adds never
                    // duplicate a friend; adds with another nType are ignored too.
                    if (p.nType == 1 && !friends.Exists(f => f.dwUserID == p.data.dwUserID))
                        friends.Add(p.data);
                }
                break;
            case (byte)RelationMsg.MSGS2C_NRELATION_DEL:
                {
                    MSGS2C_NRELATION_DEL p = MySerializer.Deserialize<MSGS2C_NRELATION_DEL>(cmd.body);
                    if (p.nType == 1)
                        friends.RemoveAll(f => f.dwUserID == p.dwUserID);
                }
                break;
            default:
                LogMsg(cmd, msg.msgtype);
                break;
        }
    }

    /// <summary>
    /// The mail list behind the HUD's mail count.
    /// </summary>
    private void OnEmail(CmdInfo cmd)
    {
        MSGS2C_EMAIL msg = MySerializer.Deserialize<MSGS2C_EMAIL>(cmd.body);
        Dictionary<uint, bool> mails = UnitySingleton<DataManager>.Instance.emailList;
        switch (msg.msgtype)
        {
            case (byte)EmailMsg.MSGS2C_EMAIL_NEW:
                // New mail is stored as false, overwriting any entry already under that id.
                mails[MySerializer.Deserialize<MSGS2C_EMAIL_NEW>(cmd.body).id] = false;
                break;
            case (byte)EmailMsg.MSGS2C_EMAIL_READ:
                // Marking read sets true and adds the id if no new-mail message was seen for it.
                mails[MySerializer.Deserialize<MSGS2C_EMAIL_READ>(cmd.body).id] = true;
                break;
            case (byte)EmailMsg.MSGS2C_EMAIL_DEL:
                // Removing an id that is not present does nothing.
                mails.Remove(MySerializer.Deserialize<MSGS2C_EMAIL_DEL>(cmd.body).id);
                break;
            default:
                LogMsg(cmd, msg.msgtype);
                // Returning instead of breaking skips the HUD refresh for unhandled msgtypes.
                return;
        }
        // The mail count redraws only when UITopRight exists and is showing.
        UITopRight top = UnitySingleton<UIManager>.Instance.FindWindow<UITopRight>();
        if (top != null && top.showWindow)
            top.ShowEmailNum();
    }

    /// <summary>
    /// The main player's family (帮会): its id and the player's job in it.
    /// </summary>
    private void OnTradeMsg(CmdInfo cmd)
    {
        MSGS2C_FAMILY msg = MySerializer.Deserialize<MSGS2C_FAMILY>(cmd.body);
        switch (msg.msgtype)
        {
            case (byte)TradeMsg.MSGS2C_FAMILY_INFO:
                {
                    MSGS2C_FAMILY_INFO p = MySerializer.Deserialize<MSGS2C_FAMILY_INFO>(cmd.body);
                    Player main = UnitySingleton<PlayerManager>.Instance.GetMainPlayer();
                    // The family id is kept in two places, DataManager.MyTradeInfo and the main
                    // player's myTrade, and both are set here together.
                    UnitySingleton<DataManager>.Instance.MyTradeInfo.unFamilyID = p.unFamilyID;
                    main.myTrade.tradeID = p.unFamilyID;
                    main.myTrade.szFamilyJob = p.szFamilyJob;
                }
                break;
            default:
                LogMsg(cmd, msg.msgtype);
                break;
        }
    }

    private void OnMsgNewMove(CmdInfo cmd)
    {
        MSGS2C_MOVE msg = MySerializer.Deserialize<MSGS2C_MOVE>(cmd.body);
        switch (msg.msgtype)
        {
            case (byte)MoveMsg.MSGS2C_CHANGEMAP:
                // A map change goes straight to SceneManager.EnterMap with the new map id.
                UnitySingleton<SceneManager>.Instance.EnterMap(MySerializer.Deserialize<MSGS2C_CHANGEMAP>(cmd.body).mapid);
                break;
            default:
                LogMsg(cmd, msg.msgtype);
                break;
        }
    }

    private void OnTitle(CmdInfo cmd)
    {
        MSGS2C_TITLE msg = MySerializer.Deserialize<MSGS2C_TITLE>(cmd.body);
        switch (msg.msgtype)
        {
            case (byte)TitleMsg.MSGS2C_TITLE_USE:
                {
                    MSGS2C_TITLE_USE p = MySerializer.Deserialize<MSGS2C_TITLE_USE>(cmd.body);
                    // A title can belong to any player; one not currently loaded is skipped and
                    // its title is not kept.
                    Player player = UnitySingleton<PlayerManager>.Instance.GetPlayer(p.nPlayerID);
                    if (player != null)
                        player.TitleID = p.nTitleID;
                }
                break;
            default:
                LogMsg(cmd, msg.msgtype);
                break;
        }
    }

    private void SocialInfoChange(CmdInfo cmd)
    {
        MSGS2C_SOCIALINFO msg = MySerializer.Deserialize<MSGS2C_SOCIALINFO>(cmd.body);
        switch (msg.msgtype)
        {
            case (byte)SocialInfoMsg.MSGS2C_SOCIAL_MOD:
                {
                    UISocialInfo win = UnitySingleton<UIManager>.Instance.FindWindow<UISocialInfo>();
                    // Applied whenever UISocialInfo exists; showWindow is not checked here.
                    if (win != null)
                        win.UpdateSocialInfo(MySerializer.Deserialize<MSGS2C_SOCIAL_MOD>(cmd.body));
                }
                break;
            default:
                LogMsg(cmd, msg.msgtype);
                break;
        }
    }
    #endregion

    #region 设置与成就
    private void OnSetting(CmdInfo cmd)
    {
        MSGS2C_SETTING msg = MySerializer.Deserialize<MSGS2C_SETTING>(cmd.body);
        switch (msg.msgtype)
        {
            case (byte)SettingMsg.MSGS2C_ESCAPESYSSETTING:
                {
                    // The cooldown is stored in LocalSetting before the window redraws from it.
                    LocalSetting.SetSettingCD(MySerializer.Deserialize<MSGS2C_ESCAPESYSSETTING>(cmd.body).data);
                    // An open window shows the new cooldown on its save button.
                    UISystemSetting win = UnitySingleton<UIManager>.Instance.FindWindow<UISystemSetting>();
                    if (win != null && win.showWindow)
                        win.Show();
                }
                break;
            case (byte)SettingMsg.MSGS2C_SETHOTKEY:
                {
                    MSGS2C_SETHOTKEY p = MySerializer.Deserialize<MSGS2C_SETHOTKEY>(cmd.body);
                    // ucIndex indexes HotKey directly and overwrites that slot with the key value.
                    UnitySingleton<PlayerManager>.Instance.GetMainPlayer().HotKey[p.ucIndex] = p.unKeyVal;
                }
                break;
            case (byte)SettingMsg.MSGS2C_SUGGESTRESULT:
                {
                    UISystemSetting win = UnitySingleton<UIManager>.Instance.FindWindow<UISystemSetting>();
                    // The suggestion result reaches an existing UISystemSetting, hidden or not;
                    // without one it is dropped.
                    if (win != null)
                        win.SendResult(MySerializer.Deserialize<EventLogSuggestResult>(cmd.body));
                }
                break;
            default:
                LogMsg(cmd, msg.msgtype);
                break;
        }
    }

    /// <summary>
    /// A gift code's answer: UIExercise shows its text, UIGiftBag keeps it. Achievements and
    /// vitality goals: DataManager / the main player keep them, UIExercise and the HUD redraw.
    /// </summary>
    private void OnAchievement(CmdInfo cmd)
    {
        MSGS2C_ACHIEVEMENT msg = MySerializer.Deserialize<MSGS2C_ACHIEVEMENT>(cmd.body);
        UIManager ui = UnitySingleton<UIManager>.Instance;
        // exercise may be null. The CD-key case uses GetWindow instead, so that answer always
        // reaches UIExercise.
        UIExercise exercise = ui.FindWindow<UIExercise>();
        switch (msg.msgtype)
        {
            case (byte)AchievementMsg.MSGS2C_ACHIEVEMENT_CDKEY:
                {
                    MSGS2C_ACHIEVEMENT_CDKEY p = MySerializer.Deserialize<MSGS2C_ACHIEVEMENT_CDKEY>(cmd.body);
                    ui.GetWindow<UIExercise>().UpdateAchievementCDkey(p);
                    UIGiftBag bag = ui.FindWindow<UIGiftBag>();
                    if (bag != null)
                        bag.UpdateCDkey(p.nErrorID);
                }
                break;
            case (byte)AchievementMsg.MSGS2C_ACHIEVEMENT_UPDATE:
                OnAchievementUpdate(MySerializer.Deserialize<MSGS2C_ACHIEVEMENT_UPDATE>(cmd.body), exercise);
                break;
            case (byte)AchievementMsg.MSGS2C_ACHIEVEMENT_REWARDNUM:
                {
                    MSGS2C_ACHIEVEMENT_REWARDNUM p = MySerializer.Deserialize<MSGS2C_ACHIEVEMENT_REWARDNUM>(cmd.body);
                    // An unknown type is logged inside SetRewardNum and skips both redraws.
                    if (!SetRewardNum(p.nType, p.nNum))
                        break;
                    if (exercise != null)
                        exercise.UpdateRewardNum(p.nType);
                    ui.ShowRewardNum();
                }
                break;
            case (byte)AchievementMsg.MSGS2C_ACHIEVEMENT_VITALITY:
                {
                    MSGS2C_ACHIEVEMENT_VITALITY p = MySerializer.Deserialize<MSGS2C_ACHIEVEMENT_VITALITY>(cmd.body);
                    // playerActives is indexed by nScriptIdx and overwritten with the new state.
                    UnitySingleton<PlayerManager>.Instance.GetMainPlayer().playerActives[p.nScriptIdx] = p.nState;
                    if (exercise != null)
                        exercise.UpdateActive(p.nScriptIdx, p.nState);
                    // ShowRewardNum runs whether or not UIExercise was found.
                    ui.ShowRewardNum();
                }
                break;
            case (byte)AchievementMsg.MSGS2C_ACHIEVEMENT_REACH:
                {
                    MSGS2C_ACHIEVEMENT_REACH p = MySerializer.Deserialize<MSGS2C_ACHIEVEMENT_REACH>(cmd.body);
                    // The reach text is resolved from nStringID through DataManager.GetString
                    // before UIReach opens.
                    ui.GetWindow<UIReach>().InitData(p.nType, UnitySingleton<DataManager>.Instance.GetString(p.nStringID), true, false);
                }
                break;
            default:
                LogMsg(cmd, msg.msgtype);
                break;
        }
    }

    /// <summary>
    /// Type 1 goals are redrawn by their claim button, chains by their step (the table's type).
    /// </summary>
    private void OnAchievementUpdate(MSGS2C_ACHIEVEMENT_UPDATE p, UIExercise exercise)
    {
        DataManager data = UnitySingleton<DataManager>.Instance;
        Achieves ach = new Achieves();
        // Type 1 stays category 1 without a table lookup. Any other nType takes its category from
        // the step's table entry.
        ach.type = 1;
        if (p.nType != 1)
        {
            Achieves step = data.GetAchieves(p.nScriptIdx, p.nIdx);
            if (step == null)
            {
                Helper.LogError("no achievement " + p.nScriptIdx + " step " + p.nIdx);
                // A step missing from the table is logged and nothing is stored.
                return;
            }
            ach.type = step.type;
        }
        ach.scriptIdx = p.nScriptIdx;
        ach.idx = p.nIdx;
        ach.nReward = p.nReward;
        // myAchievement maps category, then script index, to the latest state, so a later step
        // replaces an earlier one. For example, nType 2, script 5, step 3 whose table type is 3
        // lands at myAchievement[3][5].
        if (!data.myAchievement.ContainsKey(ach.type))
            data.myAchievement[ach.type] = new Dictionary<int, Achieves>();
        data.myAchievement[ach.type][p.nScriptIdx] = ach;
        if (exercise == null)
            return;
        if (ach.type == 1)
            exercise.BtnShow(p.nScriptIdx, p.nReward == 0);
        else
            exercise.UpdateAchievement(p.nScriptIdx, p.nIdx);
    }

    /// <summary>
    /// The done and unclaimed achievements of category type (1-4); false for another type.
    /// </summary>
    private bool SetRewardNum(int type, int num)
    {
        DataManager data = UnitySingleton<DataManager>.Instance;
        switch (type)
        {
            // Each type sets its own DataManager counter: 1 dayNum, 2 growUpNum, 3 roomNum, 4
            // relaxationNum.
            case 1:
                data.dayNum = num;
                return true;
            case 2:
                data.growUpNum = num;
                return true;
            case 3:
                data.roomNum = num;
                return true;
            case 4:
                data.relaxationNum = num;
                return true;
        }
        Helper.LogError("no achievement type " + type);
        return false;
    }
    #endregion

    /// <summary>
    /// City war: the query answer opens UITradeWar; the war's own numbers go to the side panel.
    /// </summary>
    private void OnTradeWar(CmdInfo cmd)
    {
        MSGS2C_FVF msg = MySerializer.Deserialize<MSGS2C_FVF>(cmd.body);
        UIManager ui = UnitySingleton<UIManager>.Instance;
        // war may be null. Worship, member-list and appoint updates need it; the query and
        // side-panel cases use GetWindow instead.
        UITradeWar war = ui.FindWindow<UITradeWar>();
        switch (msg.msgtype)
        {
            case (byte)TradeWarMsg.MSGS2C_FVF_QUERYINFO:
                ui.GetWindow<UITradeWar>().OpenTradeWarMsg(MySerializer.Deserialize<MSGS2C_FVF_QUERYINFO>(cmd.body));
                break;
            case (byte)TradeWarMsg.MSGS2C_FVF_WORSHIP:
                if (war != null)
                    war.UpdateWorsh(MySerializer.Deserialize<MSGS2C_FVF_WORSHIP>(cmd.body).worshipNum);
                break;
            case (byte)TradeWarMsg.MSGS2C_FVF_QUERYMEMBERLIST:
                {
                    MSGS2C_FVF_QUERYMEMBERLIST p = MySerializer.Deserialize<MSGS2C_FVF_QUERYMEMBERLIST>(cmd.body);
                    List<MemberListInfo> members = UnitySingleton<DataManager>.Instance.tradeMemberList;
                    // tradeMemberList is refilled in place from the first p.num entries even when
                    // no window is open.
                    members.Clear();
                    for (int i = 0; i < p.num; i++)
                        members.Add(p.data[i]);
                    if (war != null)
                    {
                        // With a window, the member panel is shown before its rows are redrawn
                        // from the refilled list.
                        war.ShowCityMemberUI(true);
                        war.UpdateTradeMember();
                    }
                }
                break;
            case (byte)TradeWarMsg.MSGS2C_FVF_APPOINT:
                if (war != null)
                    war.AppointSuccess(MySerializer.Deserialize<MSGS2C_FVF_APPOINT>(cmd.body).info);
                break;
            case (byte)TradeWarMsg.MSGS2C_FVF_LEFTTIME:
                ui.GetWindow<UITradeWarInfo>().TradeWarLifeTime(MySerializer.Deserialize<MSGS2C_FVF_LEFTTIME>(cmd.body).lefttime);
                break;
            case (byte)TradeWarMsg.MSGS2C_FVF_MONSTERNUM:
                ui.GetWindow<UITradeWarInfo>().GetMonsterNum(MySerializer.Deserialize<MSGS2C_FVF_MONSTERNUM>(cmd.body).count);
                break;
            case (byte)TradeWarMsg.MSGS2C_FVF_OCCUPY:
                ui.GetWindow<UITradeWarInfo>().GetNewTradeOccupy(MySerializer.Deserialize<MSGS2C_FVF_OCCUPY>(cmd.body).name);
                break;
            default:
                LogMsg(cmd, msg.msgtype);
                break;
        }
    }

    /// <summary>
    /// 充值锁定: the server keeps the payment lock; the client only tells the player.
    /// </summary>
    private void OnPayLock(CmdInfo cmd)
    {
        MSGS2C_MISC_LOCKED p = MySerializer.Deserialize<MSGS2C_MISC_LOCKED>(cmd.body);
        // Nothing is stored; the tip's text comes from nTipID.
        UnitySingleton<UIManager>.Instance.CreateTip(true, p.nTipID);
    }

    #region 队伍
    private void OnTeamInvit(CmdInfo cmd)
    {
        MSGS2C_INVITJOINTEAM p = MySerializer.Deserialize<MSGS2C_INVITJOINTEAM>(cmd.body);
        // The invited member is added or replaced through JoinTeam, the same path a full list
        // uses.
        JoinTeam(p.data);
        UnitySingleton<UIManager>.Instance.UpdateUITeam();
    }

    /// <summary>
    /// The whole team replaces the list; members missing from it leave the tracker first.
    /// </summary>
    private void OnTeamMember(CmdInfo cmd)
    {
        MSGS2C_TEAMLIST p = MySerializer.Deserialize<MSGS2C_TEAMLIST>(cmd.body);
        List<TeamMemberInfo> team = UnitySingleton<DataManager>.Instance.teamMember;
        // Members missing from the first p.num entries of the new list get LeaveTeam before the
        // clear, which resets their name color and tracker entry. Members still present skip it,
        // since JoinTeam recolors them. For example, old [A,B] and new [B,C] leave A, then join B
        // and C.
        for (int i = 0; i < team.Count; i++)
        {
            if (Array.FindIndex(p.data, 0, p.num, m => m.dwUserID == team[i].dwUserID) < 0)
                LeaveTeam(team[i]);
        }
        team.Clear();
        // The leader is set before the joins, and UpdateUITeam runs once after the whole list is
        // in.
        UnitySingleton<DataManager>.Instance.teamLeaderID = p.dwLeaderID;
        for (int i = 0; i < p.num; i++)
        {
            JoinTeam(p.data[i]);
        }
        UnitySingleton<UIManager>.Instance.UpdateUITeam();
    }

    private void UpdateTeamMember(CmdInfo cmd)
    {
        MSGS2C_UPDATEMEMBERINFO p = MySerializer.Deserialize<MSGS2C_UPDATEMEMBERINFO>(cmd.body);
        List<TeamMemberInfo> team = UnitySingleton<DataManager>.Instance.teamMember;
        int index = team.FindIndex(m => m.dwUserID == p.data.dwUserID);
        // An update for someone not on the team is ignored and does not add them.
        if (index < 0)
            return;
        team[index] = p.data;
        UnitySingleton<UIManager>.Instance.UpdateUITeam();
    }

    private void ChangeTeamLeader(CmdInfo cmd)
    {
        MSGS2C_NEWTEAMLEADER p = MySerializer.Deserialize<MSGS2C_NEWTEAMLEADER>(cmd.body);
        // Only the leader id changes; the member list is left as it is.
        UnitySingleton<DataManager>.Instance.teamLeaderID = p.id;
        UnitySingleton<UIManager>.Instance.UpdateUITeam();
    }

    /// <summary>
    /// Every member leaves the tracker and gets the plain player name color back.
    /// </summary>
    private void teamDestroy()
    {
        List<TeamMemberInfo> team = UnitySingleton<DataManager>.Instance.teamMember;
        // LeaveTeam runs for each member before Clear, since it needs each member's id and name.
        for (int i = 0; i < team.Count; i++)
        {
            LeaveTeam(team[i]);
        }
        team.Clear();
        // 0 is the leader id the team holds once destroyed.
        UnitySingleton<DataManager>.Instance.teamLeaderID = 0;
    }

    /// <summary>
    /// Adds the member, or replaces the entry with its id, and shows a loaded player's name in the
    /// team color.
    /// </summary>
    private void JoinTeam(TeamMemberInfo mem)
    {
        List<TeamMemberInfo> team = UnitySingleton<DataManager>.Instance.teamMember;
        int index = team.FindIndex(m => m.dwUserID == mem.dwUserID);
        if (index < 0)
            team.Add(mem);
        else
            team[index] = mem;
        // Only a loaded player is recolored; an unloaded member is kept in the list only.
        Player player = UnitySingleton<PlayerManager>.Instance.GetPlayer(mem.dwUserID);
        if (player != null)
            player.UpdateNameColor(mem.szName, (int)EntityType.EntityType_Team);
    }

    private void LeaveTeam(TeamMemberInfo mem)
    {
        Player player = UnitySingleton<PlayerManager>.Instance.GetPlayer(mem.dwUserID);
        if (player != null)
            player.UpdateNameColor(mem.szName, (int)EntityType.EntityType_Player);
        // OutTeam runs for every leaving member, whether or not the player is loaded.
        UnitySingleton<UIManager>.Instance.OutTeam(mem.dwUserID);
    }
    #endregion
}
