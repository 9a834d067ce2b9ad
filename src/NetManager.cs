/*
 * Routes command messages handed to the client by their Param category and turns each one into
 * state changes and UI refreshes. OnLogicToClient picks a category handler, and most handlers read
 * the same cmd.body twice: first as a small header type to get its msgtype, then as the concrete
 * message type for that sub-case. The handlers write results into the DataManager and
 * PlayerManager singletons and then call UIManager methods so the matching panels redraw. Some
 * categories skip local parsing entirely and pass the raw cmd straight to UIManager. Unknown
 * Params are logged, while unknown sub-types inside a category are dropped without a log.
 */
using UnityEngine;
using System;
public partial class NetManager : UnitySingleton<NetManager>, IManager
{
    /// <summary>
    /// Entry point for every local client command. It compares cmd.Param against
    /// CMDLocalClientParam values cast to int, so each category needs its own case here before its
    /// handler is ever reached.
    /// </summary>
    public void OnLogicToClient(CmdInfo cmd)
    {
        switch (cmd.Param)
        {
            case (int)CMDLocalClientParam.no:
                OnMsgBase(cmd);
                break;
            case (int)CMDLocalClientParam.ns_move_new:
                OnMsgNewMove(cmd);
                break;
            case (int)CMDLocalClientParam.ns_skill_used:
                OnSkillUseMSG(cmd);
                break;
            case (int)CMDLocalClientParam.ns_quest:
                OnQuest(cmd);
                break;
            case (int)CMDLocalClientParam.ns_package:
                OnPackeg(cmd);
                break;
            case (int)CMDLocalClientParam.ns_usescript:
                OnMsgScript(cmd);
                break;
            case (int)CMDLocalClientParam.ns_aeenalevel:
                OnLevelAeena(cmd);
                break;
            case (int)CMDLocalClientParam.ns_dropitem:
                OnItemDrop(cmd);
                break;
            case (int)CMDLocalClientParam.ns_upgrade:
                OnUpgrade(cmd);
                break;
            case (int)CMDLocalClientParam.ns_pressure:
                OnPAData(cmd);
                break;
            case (int)CMDLocalClientParam.ns_exchange:
                OnMakeEquip(cmd);
                break;
            case (int)CMDLocalClientParam.nsdupli:
                OnDuplicateRewardsMsg(cmd);
                break;
            case (int)CMDLocalClientParam.ns_enforce:
                OnRefine(cmd);
                break;
            case (int)CMDLocalClientParam.ns_dragon:
                OnDragonMsg(cmd);
                break;
            case (int)CMDLocalClientParam.ns_trade:
                OnTradeMsg(cmd);
                break;
            case (int)CMDLocalClientParam.nsrelation:
                OnRelationMsg(cmd);
                break;
            case (int)CMDLocalClientParam.ns_email:
                OnEmail(cmd);
                break;
            case (int)CMDLocalClientParam.ns_social:
                OnSocial(cmd);
                break;
            case (int)CMDLocalClientParam.ns_checkinfo:
                OnCheckInfo(cmd);
                break;
            case (int)CMDLocalClientParam.ns_courier:
                OnExpress(cmd);
                break;
            case (int)CMDLocalClientParam.ns_title:
                OnTitle(cmd);
                break;
            case (int)CMDLocalClientParam.ns_view:
                OnView(cmd);
                break;
            case (int)CMDLocalClientParam.nsteam:
                OnMsgTeam(cmd);
                break;
            case (int)CMDLocalClientParam.ns_magiccube:
                // Magic cube messages are not parsed here; the raw cmd goes to UIManager, which
                // reads the body itself.
                UnitySingleton<UIManager>.Instance.UIMagicCubeMsg(cmd);    
                break;
            case (int)CMDLocalClientParam.ns_wings:
                OnMsgWing(cmd);
                break;
            case (int)CMDLocalClientParam.ns_sound:
                OnSetting(cmd);
                break;
            case (int)CMDLocalClientParam.ns_sysbox:
				OnTreasureMsg(cmd);
				break;
			case (int)CMDLocalClientParam.UIActivites:
				// Activity messages are forwarded raw to UIManager in the same way, with no local
				// state change.
				UnitySingleton<UIManager>.Instance.ActivitesUIMsg(cmd);
				break;
			case (int)CMDLocalClientParam.nssitdown:
				SitDownMsg(cmd);
				break;
			case (int)CMDLocalClientParam.nspublicwar:
				DuelMsg(cmd);
				break;
			case (int)CMDLocalClientParam.nscampbattle:
				FightInfoMsg(cmd);
				break;
			case (int)CMDLocalClientParam.nsleaderwarregion:
				WorldBossMsg(cmd);
				break;
			case (int)CMDLocalClientParam.nsmisc:
				OnMiSCMsg(cmd);
				break;
			case (int)CMDLocalClientParam.nsachievement:
				OnAchievement(cmd);
				break;
			case (int)CMDLocalClientParam.nssocialinfo:
				SocialInfoChange(cmd);
				break;
			case (int)CMDLocalClientParam.nscopyroom:
				OnTeamRoom(cmd);
				break;
			case (int)CMDLocalClientParam.nsvipmatch:
				OnVIPMessage(cmd);
				break;
            case (int)CMDLocalClientParam.nsdaimon:
                OnDaiMon(cmd);
                break;
            case (int)CMDLocalClientParam.nseventlog:
                OnEventLog(cmd);
                break;
			case (int)CMDLocalClientParam.nsrecopyroom:
				OnReCopyRoomMsg(cmd);
				break;
			case (int)CMDLocalClientParam.ns_country:
				OnActiveCountry(cmd);
				break;
			case (int)CMDLocalClientParam.ns_country111:
				OnTradeWar(cmd);
				break;
			default:
				// Any Param without a case lands here and is only logged with its numeric value,
				// so the message is otherwise dropped.
				Helper.Log.Invoke("未处理消息, msg.Param:" + cmd.Param);
				break;
		}
    }

	/// <summary>
	/// The body is read once as MSGS2C_CAMPBATTLE only to get msgtype. The enter case then reads
	/// the same bytes again as MSGS2C_ENTERCAMPBATTLE.
	/// </summary>
	private void FightInfoMsg(CmdInfo cmd)
	{
		MSGS2C_CAMPBATTLE campmsg = MySerializer.Deserialize<MSGS2C_CAMPBATTLE> (cmd.body);
		switch (campmsg.msgtype) {
		case (byte)CampFightMsg.Campenter:
			{
				MSGS2C_ENTERCAMPBATTLE p = MySerializer.Deserialize<MSGS2C_ENTERCAMPBATTLE> (cmd.body);
				// The loop runs to p.num, not pInfo's length, so num must not be larger than pInfo
				// or the index throws. Each uid is assigned its name through the indexer, so a uid
				// that arrives again has its name replaced.
				for(int i=0;i<p.num;i++)
				{
					UnitySingleton<DataManager>.Instance.campFightJoinPlayer[p.pInfo[i].uid] = p.pInfo[i].szName;
				}
			}
			break;
		default:
			// Every other camp battle sub-type goes to the camp war UI as the raw cmd, so that UI
			// does its own parsing.
			UnitySingleton<UIManager>.Instance.CampWarMsg(cmd);
			break;
		}
	}

	/// <summary>
	/// Only the two listed sub-types do anything. Any other msgtype is ignored.
	/// </summary>
	private void OnReCopyRoomMsg(CmdInfo cmd)
	{
		MSGS2C_COPYROOM p = MySerializer.Deserialize<MSGS2C_COPYROOM> (cmd.body);
		switch (p.msgtype) {
		case (byte)ReCopyRoomMsg.inDuplicate:
			OnRoomReEnter();
			break;
		case (byte)ReCopyRoomMsg.inLifeTime:
			OnRoomLifeTime(cmd);
			break;
		}
	}

	/// <summary>
	/// Handles re-entering a dungeon room without reading the body. It counts one more entry in
	/// GoDuplicateTime, closes the countdown tip, the continue prompt and the level finger, and
	/// then restarts the room life time display.
	/// </summary>
	private void OnRoomReEnter()
	{
		UnitySingleton<DataManager>.Instance.GoDuplicateTime += 1;
		UnitySingleton<UIManager>.Instance.closeCutdonwTip ();
		UnitySingleton<UIManager>.Instance.showContinueDuplicate (false);
		UnitySingleton<UIManager>.Instance.closeroomlevelfinger ();
		UnitySingleton<UIManager>.Instance.RoomLifeTime ();
	}

	private void OnRoomLifeTime(CmdInfo cmd)
	{
		MSGS2C_COPYROOM_INFO p = MySerializer.Deserialize<MSGS2C_COPYROOM_INFO> (cmd.body);
		// endtime is in seconds and ServerTime is divided by 1000 to bring it to the same unit.
		// The cast to long is applied before the division. For example, endtime 1000600 with
		// ServerTime 1000000000 gives 1000600 - 1000000 = 600 seconds left.
		UnitySingleton<UIManager>.Instance.LifeTime = p.endtime - (long)UnitySingleton<GameApp>.Instance.ServerTime/1000;
	}

	/// <summary>
	/// Only the getvar sub-type is acted on. Other country messages fall through silently.
	/// </summary>
	private void OnActiveCountry(CmdInfo cmd)
	{
		MSGS2C_COUNTRY p = MySerializer.Deserialize<MSGS2C_COUNTRY> (cmd.body);
		switch (p.msgtype) {
		case (byte)CountryVarMsg.msg_getvar:
			CountryInfo(cmd);
			break;
		}
	}

	/// <summary>
	/// The variable name and value are stored through CountryActiveValue first. ShowCampBoss is
	/// only evaluated after that, and its result is passed to ShowGrandInfo.
	/// </summary>
	private void CountryInfo(CmdInfo cmd)
	{
		MSGS2C_COUNTRY_GETVAR p = MySerializer.Deserialize<MSGS2C_COUNTRY_GETVAR> (cmd.body);
		UnitySingleton<UIManager>.Instance.CountryActiveValue (p.szVarName, p.nValue);
		UnitySingleton<UIManager>.Instance.ShowGrandInfo (UnitySingleton<UIManager>.Instance.ShowCampBoss ());
	}

	private void OnEventLog(CmdInfo cmd)
	{
		MSGS2C_EVENTLOG p = MySerializer.Deserialize<MSGS2C_EVENTLOG> (cmd.body);
		switch (p.msgtype) {
		case (byte)EventLogMsg.list:
			OnEventLogList(cmd);
			break;

		case (byte)EventLogMsg.add:
			OnAddEventLog(cmd);
			break;
		}
	}

	/// <summary>
	/// Rebuilds the whole event log from the server list. Clear comes first, so entries from
	/// earlier lists do not remain, and an empty data array leaves the log empty. The list is then
	/// sorted newest first.
	/// </summary>
	private void OnEventLogList(CmdInfo cmd)
	{
		MSGS2C_EVENTLOG_LIST p = MySerializer.Deserialize<MSGS2C_EVENTLOG_LIST> (cmd.body);
		UnitySingleton<DataManager>.Instance.EventLogList.Clear ();
		for (int i = 0; i < p.data.Length; i++) {
			UnitySingleton<DataManager>.Instance.EventLogList.Add (p.data[i]);
		}
		UnitySingleton<DataManager>.Instance.EventLogList.Sort(ComperEventTime);
	}

	/// <summary>
	/// Comparator for a descending sort by nEventTime. With a=200 and b=100 it returns -1, so a is
	/// placed before b. Equal times return 0, and List.Sort does not keep their original order.
	/// </summary>
	private int ComperEventTime(stEventLog a, stEventLog b)
	{
		if (a.nEventTime == b.nEventTime)
			return 0;
		return a.nEventTime > b.nEventTime ? -1 :1;
	}

	private void OnAddEventLog(CmdInfo cmd)
	{
		MSGS2C_EVENTLOG_ADD p = MySerializer.Deserialize<MSGS2C_EVENTLOG_ADD> (cmd.body);
		// A single new event is put at index 0 to keep the newest-first order without sorting
		// again. It is not checked against entries already in the list.
		UnitySingleton<DataManager>.Instance.EventLogList.Insert (0, p.data);
	}

	private void OnBlackScreen(CmdInfo cmd)
	{
		MSGS2C_WINDOWSEFFECT p = MySerializer.Deserialize<MSGS2C_WINDOWSEFFECT> (cmd.body);
		// nTime is divided by 1000 before it is handed to ShowEffect, so a value of 3000 is passed
		// as 3.
		UnitySingleton<UIManager>.Instance.ShowEffect (p.nTime / 1000, p.nType);
	}

	/// <summary>
	/// Only the dSCQF effect id has a branch. Any other nAEid does nothing.
	/// </summary>
	private void OnPlayAEffect(CmdInfo cmd)
	{
		MSGS2C_PLAYAEFFECT p = MySerializer.Deserialize<MSGS2C_PLAYAEFFECT> (cmd.body);
		switch (p.nAEid) {
		case (int)AEffect.dSCQF:
			{
				Player main = UnitySingleton<PlayerManager>.Instance.GetMainPlayer();
				// If the main player's wings are in the WingsSecond state, an empty
				// MSGC2S_CHANGEWINGSTATE request is sent to the game server before the effect
				// starts.
				if( main.m_nWingsState == (byte)WingsAttribute.WingsSecond)
				{
					MSGC2S_CHANGEWINGSTATE msg = new MSGC2S_CHANGEWINGSTATE();
					UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
				}
				// The effect runs as a coroutine started on this NetManager, so it is tied to this
				// object's lifetime and not to the player's.
				StartCoroutine(UnitySingleton<PlayerManager>.Instance.GetMainPlayer().PlayAEffect());
			}
			break;
		}
	}

    /// <summary>
    /// Applies companion changes to the main player. After the switch, it always passes the raw cmd
    /// to the companion panel if that panel exists. This includes LIST, UPDATEBATTLEDAIMON and
    /// unmatched sub-types, which change nothing here.
    /// </summary>
    private void OnDaiMon(CmdInfo cmd)
    {
        MSGS2C_DAIMON msg = MySerializer.Deserialize<MSGS2C_DAIMON>(cmd.body);
        switch (msg.msgtype)
        {
            case (byte)DaimonMsg.MSGS2C_DAIMON_ADD:
                OnAddDaimon(cmd);
                break;
            case (byte)DaimonMsg.MSGS2C_DAIMON_MOD:
                {
                    MSGS2C_DAIMON_MOD p = MySerializer.Deserialize<MSGS2C_DAIMON_MOD>(cmd.body);
                    UnitySingleton<PlayerManager>.Instance.GetMainPlayer().ChangeDaimonProp(p);
                }
                break;
            case (byte)DaimonMsg.MSGS2C_DAIMON_DEL:
                {
                    MSGS2C_DAIMON_DEL p = MySerializer.Deserialize<MSGS2C_DAIMON_DEL>(cmd.body);
                    UnitySingleton<PlayerManager>.Instance.GetMainPlayer().DeleteDaimon(p.id);
                }
                break;
            case (byte)DaimonMsg.MSGS2C_DAIMON_LIST:
                break;
            case (byte)DaimonMsg.MSGS2C_DAIMON_UPDATEUNLOCKNUM:
                {
                    MSGS2C_DAIMON_UPDATEUNLOCKNUM p = MySerializer.Deserialize<MSGS2C_DAIMON_UPDATEUNLOCKNUM>(cmd.body);
                    // nUnlockNum is narrowed to byte, so a value above 255 wraps, for example 256
                    // becomes 0. The next unlock level is stored beside it.
                    UnitySingleton<PlayerManager>.Instance.GetMainPlayer().UnlockDaimonNum = (byte)p.nUnlockNum;
                    UnitySingleton<PlayerManager>.Instance.GetMainPlayer().NextNeedLevel = p.nNextUnLockLevel;

                }
                break;
            case (byte)DaimonMsg.MSGS2C_DAIMON_UPDATESPACENUM:
                {
                    MSGS2C_DAIMON_UPDATESPACENUM p = MySerializer.Deserialize<MSGS2C_DAIMON_UPDATESPACENUM>(cmd.body);
                    // nSpaceNum is narrowed to byte in the same way before it becomes the
                    // companion cell count.
                    UnitySingleton<PlayerManager>.Instance.GetMainPlayer().CurDaimonCellNum = (byte)p.nSpaceNum;
                }
                break;
            case (byte)DaimonMsg.MSGS2C_DAIMON_UPDATEBATTLEDAIMON:
                break;
            case (byte)DaimonMsg.MSGS2C_DAIMON_EQUIPUPDATELIST:
                {
                    MSGS2C_DAIMON_EQUIPUPDATELIST p = MySerializer.Deserialize<MSGS2C_DAIMON_EQUIPUPDATELIST>(cmd.body);
                    UnitySingleton<PlayerManager>.Instance.GetMainPlayer().UpDaimonPos(p);
                }
                break;
                
        }

        // The panel is looked up after the player data has changed, so its EventMsg sees the
        // updated values.
        if (UnitySingleton<UIManager>.Instance.GetUIDaimon() != null)
        {
            UnitySingleton<UIManager>.Instance.GetUIDaimon().EventMsg(cmd);
        }
    }

    /// <summary>
    /// Builds a client Daimon from the message fields and fills its static data by looking up
    /// baseIndex through GetDaimonInfoByIndex. It then hands the object to the main player.
    /// </summary>
    private void OnAddDaimon(CmdInfo cmd)
    {
        MSGS2C_DAIMON_ADD p = MySerializer.Deserialize<MSGS2C_DAIMON_ADD>(cmd.body);

        Daimon daimon = new Daimon();
        daimon.baseIndex = p.baseIndex;
        daimon.id = p.id;
        daimon.curexp = p.curexp;
        daimon.daimoninfo = UnitySingleton<DataManager>.Instance.GetDaimonInfoByIndex(p.baseIndex);
        daimon.level = p.level;
        daimon.pos = p.pos;
        daimon.procState = p.procState;


        UnitySingleton<PlayerManager>.Instance.GetMainPlayer().AddDaimon(daimon);


    }

	/// <summary>
	/// msgtype is compared with CopyRoomMsg.MSG_COPYROOM_ENTER. That value is the only one that
	/// leads to the VIP value update, and all others are ignored.
	/// </summary>
	private void OnVIPMessage(CmdInfo cmd)
	{
		MSGS2C_VIPMATCH vipmsg = MySerializer.Deserialize<MSGS2C_VIPMATCH> (cmd.body);

		switch (vipmsg.msgtype) {
		case (byte)CopyRoomMsg.MSG_COPYROOM_ENTER:
			OnVipExpUpdate(cmd);
			break;
		}
	}

	/// <summary>
	/// The VIP value on the main player is set first. The VIP window and the VIP icon are then
	/// refreshed so they read the new value.
	/// </summary>
	private void OnVipExpUpdate(CmdInfo cmd)
	{
		MSGS2C_UPDATEVIPVALUE updateMsg = MySerializer.Deserialize<MSGS2C_UPDATEVIPVALUE> (cmd.body);   
		UnitySingleton<PlayerManager>.Instance.GetMainPlayer().m_Vip = updateMsg.value;
		UnitySingleton<UIManager>.Instance.UpdateShowVIPUI();
		UnitySingleton<UIManager>.Instance.UpdataVipIcon();
	}

	/// <summary>
	/// Dispatches the misc message family on msgtype compared as int. Unmatched sub-types are
	/// dropped.
	/// </summary>
	private void OnMiSCMsg(CmdInfo cmd)
	{        
		MSGS2C_MISC miscmsg = MySerializer.Deserialize<MSGS2C_MISC> (cmd.body);
		
		switch (miscmsg.msgtype) 
		{
		case (int)MiscMsg.MISC_NO:
			MISCNOWAR(cmd);
			break;	
		case (int)MiscMsg.MSGS2C_MISCGODCENETERYREWARD:
			GodsCemteryReward(cmd);
			break;
		case  (int)MiscMsg.MSGS2C_MISCGODCENETERYBUFFBUY:
			GodsCemteryBuff(cmd);
			break;
		case (int)MiscMsg.MSGS2C_MISC_DOTABUFFBUY:
			OnDemonBuyBuff(cmd);
			break;
		case (int)MiscMsg.MSGS2C_MISCLEADERWARREGIONREWARD:
			OnGetBossRewardResult(cmd);
			break;
		case (int)MiscMsg.MSGS2C_MISC_LIMIT_CANCEL:
			
			CancelFunctionLimit();
			break;
		case (int)MiscMsg.MSGS2C_MISC_SIGNDAYREWARD:
			OnGetSinginReward(cmd);
			break;
		case  (int)MiscMsg.MSGS2C_MISC_LEVELCHANGE:
			OnGetBossKill(cmd);
			break;
		case (int)MiscMsg.MSGS2C_MISC_REFRESHCONVOY:
			OnRefreshProtectGood(cmd);
			break;
		case (int)MiscMsg.MSGS2C_MISC_WORLDTREEWARRESULT:
			OnWorldWarReport(cmd);
			break;
		case (int)MiscMsg.MSGS2C_MISC_YUNBIAOID:
			OnProtectStateChange(cmd);
			break;
		case (int)MiscMsg.MSGS2C_MISC_FASHION:
			OnFashionChange(cmd);
			break;
		case (int)MiscMsg.MSGS2C_MISC_LOCKED:
			OnPayLock(cmd);
			break;
		case (int)MiscMsg.MSGS2C_MISC_SIGNDAYUPDATE:
			OnGetSinginDay(cmd);
			break;
		case (int)MiscMsg.MSGS2C_MISC_ADDLOTTERYLOG:
			OnTempleRecord(cmd);
			break;
		case (int)MiscMsg.MSGS2C_MISC_LOTTERY:
			OnTempleDraw(cmd);
			break;
		}
	}

	private void OnTempleRecord(CmdInfo cmd)
	{
		MSGS2C_MISC_ADDLOTTERYLOG nMsg = MySerializer.Deserialize<MSGS2C_MISC_ADDLOTTERYLOG> (cmd.body);
		UnitySingleton<PlayerManager>.Instance.GetMainPlayer().AddTempleRecord(nMsg.index, nMsg.count);
	}

	private void OnTempleDraw(CmdInfo cmd)
	{
		MSGS2C_MISC_LOTTERY nMsg = MySerializer.Deserialize<MSGS2C_MISC_LOTTERY> (cmd.body);
		// A successful draw means type equip with result 0, and it shows the drawn id. Result 1
		// shows -1. Any other pair of type and result shows nothing.
		if ((int)TempleDrawTpye.equip == nMsg.type && 0 == nMsg.result) {
			// 成功
			UnitySingleton<UIManager>.Instance.ShowTemDrawResult((int)nMsg.id);
		} 
		if (1 == nMsg.result) {
			UnitySingleton<UIManager>.Instance.ShowTemDrawResult(-1);
		}
	}

	/// <summary>
	/// Applies a fashion item update at one of three places. The place is Equipment (the worn
	/// fashion slot), Package (found by id) or Store (found through DataManager). Each place parses
	/// fashionMsg.data with a new BinarySerializer. If the item is not found, the message has no
	/// effect.
	/// </summary>
	private void OnFashionChange(CmdInfo cmd)
	{
		MSGS2C_MISC_FASHION fashionMsg = MySerializer.Deserialize<MSGS2C_MISC_FASHION> (cmd.body);
		if ((int)ItemMoveType.Equipment == fashionMsg.nPlace) {
			// 获取玩家的信息
			Goods goods = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetEquipment((int)EquipmentBodyType.EquipmentFashion);
			if (goods != null) {
				// The worn fashion item is updated only when its ID, cast to long, equals nGoodID.
				// Otherwise the message is ignored.
				if ((long)goods.ID == fashionMsg.nGoodID) {
					BinarySerializer ser = new BinarySerializer(fashionMsg.data);
					// When GoodsUpdate returns false, the item's GoodIndex is looked up by OrgName
					// and the equipment display is changed to it. The fashion slot UI is refreshed
					// whichever way GoodsUpdate returned.
					if (!goods.GoodsUpdate(ser,fashionMsg.nPlace))
					{
						int index = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName).GoodIndex;
						UnitySingleton<PlayerManager>.Instance.GetMainPlayer().ChangeEquipmentShow(index, true);
					}
					UnitySingleton<UIManager>.Instance.EquipEquipment((int)EquipmentBodyType.EquipmentFashion);
				}
			}
		} else if ((int)ItemMoveType.Package == fashionMsg.nPlace) {
			// 获取玩家的信息
			Goods goods = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetGoods((uint)(fashionMsg.nGoodID));
			if (goods != null) {
				BinarySerializer ser = new BinarySerializer(fashionMsg.data);
				goods.GoodsUpdate(ser,fashionMsg.nPlace);
			}
		} else if ((int)ItemMoveType.Store == fashionMsg.nPlace) {
			Goods goods = UnitySingleton<DataManager>.Instance.GetSGoods((uint)(fashionMsg.nGoodID));
			if (goods != null) {
				BinarySerializer ser = new BinarySerializer(fashionMsg.data);
				goods.GoodsUpdate(ser,fashionMsg.nPlace);
			}
		}
	}

	/// <summary>
	/// The player is looked up by nTargetID, which may be any player and not only the main one.
	/// Players that are not loaded are skipped. The escort id is stored first, and then
	/// SetProtectCarState is called with no arguments.
	/// </summary>
	private void OnProtectStateChange(CmdInfo cmd)
	{
		MSGS2C_MISC_YUNBIAOID protectMsg = MySerializer.Deserialize<MSGS2C_MISC_YUNBIAOID> (cmd.body);

		Player player = UnitySingleton<PlayerManager>.Instance.GetPlayer(protectMsg.nTargetID);
		if(player != null)
		{
			player.m_BiaoCheID = protectMsg.nBiaocheID;
			player.SetProtectCarState();
		}
		
	}

	private void OnWorldWarReport(CmdInfo cmd)
	{
		MSGS2C_MISC_WORLDTREEWARRESULT wortldMsg = MySerializer.Deserialize<MSGS2C_MISC_WORLDTREEWARRESULT> (cmd.body);
		UnitySingleton<UIManager>.Instance.ShowWorldWarReport(wortldMsg.nCamp1HpFactor, wortldMsg.nCamp2HpFactor);
	}

	private void OnRefreshProtectGood(CmdInfo cmd)
	{
		MSGS2C_MISC_REFRESHCONVOY refreshMsg = MySerializer.Deserialize<MSGS2C_MISC_REFRESHCONVOY> (cmd.body);
		UnitySingleton<UIManager>.Instance.ReFreshProtectGood(refreshMsg.nConvoyID);
	}

	void CancelFunctionLimit()
	{
		// This flips bLimitFunction rather than setting it to a fixed value. Each cancel message
		// inverts the current flag, so two messages in a row bring it back to where it was.
		UnitySingleton<DataManager>.Instance.bLimitFunction = !UnitySingleton<DataManager>.Instance.bLimitFunction;
	}

	void MISCNOWAR(CmdInfo cmd)
	{ 
		// Shows a fixed tip id with false as the first argument. The message body is not read.
		UnitySingleton<UIManager>.Instance.CreateTip (false, 90369);
	}
	
	void GodsCemteryReward(CmdInfo cmd)
	{ 
		MSGS2C_MISCGODCENETERYREWARD  m = MySerializer.Deserialize<MSGS2C_MISCGODCENETERYREWARD> (cmd.body);		
		// Only nRet equal to 1 refreshes the panel. Any other result leaves the UI unchanged, and
		// the same gate is used by the buff and boss reward handlers below.
		if (m.nRet == 1) {
			UnitySingleton<UIManager>.Instance.UpdateGodsCemtery();
		}
	}
	
	void GodsCemteryBuff(CmdInfo cmd)
	{
		MSGS2C_MISCGODCENETERYBUFFBUY  m = MySerializer.Deserialize<MSGS2C_MISCGODCENETERYBUFFBUY> (cmd.body);		
		if (m.nRet ==1) {
			UnitySingleton<UIManager>.Instance.UpdateBuff();
		}
	}

	void OnDemonBuyBuff(CmdInfo cmd)
	{
		MSGS2C_MISC_DOTABUFFBUY m = MySerializer.Deserialize<MSGS2C_MISC_DOTABUFFBUY> (cmd.body);		
		if (m.nRet ==1) {
			UnitySingleton<UIManager>.Instance.DemonUpdateBuff();
		}
	}

	public void OnGetBossRewardResult(CmdInfo cmd)
	{
		MSGS2C_MISCLEADERWARREGIONREWARD  m = MySerializer.Deserialize<MSGS2C_MISCLEADERWARREGIONREWARD> (cmd.body);		
		if (m.nRet == 1) {
			UnitySingleton<UIManager>.Instance.ShowCloseBossResult ();
		}
	}

	public void OnGetSinginReward(CmdInfo cmd)
	{
		MSGS2C_MISCSIGNDAYREWARD m = MySerializer.Deserialize<MSGS2C_MISCSIGNDAYREWARD> (cmd.body);
		// The sign-in reward count is passed to the UI as it arrives, without changing the player.
		UnitySingleton<UIManager>.Instance.UpdateSign (m.nContinuousNewSign);
	}

	public void OnGetSinginDay(CmdInfo cmd)
	{
		MSGS2C_MISCSIGNDAYUPDATE m = MySerializer.Deserialize<MSGS2C_MISCSIGNDAYUPDATE> (cmd.body);
		// The player stores the received count plus one, but the UI gets the unadjusted value. For
		// example, 3 from the server sets m_nContinuousNewSign to 4 and calls UpdateSign(3).
		UnitySingleton<PlayerManager>.Instance.GetMainPlayer ().m_nContinuousNewSign = m.nContinuousNewSign + 1;
		UnitySingleton<UIManager>.Instance.UpdateSign (m.nContinuousNewSign);
	}

	public void OnGetBossKill(CmdInfo cmd)
	{
		MSGS2C_MISCLEADERWARREGIONSTATUS m = MySerializer.Deserialize<MSGS2C_MISCLEADERWARREGIONSTATUS> (cmd.body);
	}
	
	/// <summary>
	/// msgtype is cast to LeaderRegionMsg for the switch. Values with no case are ignored.
	/// </summary>
	void WorldBossMsg(CmdInfo cmd)
	{
		MSGS2C_LEADERWARREGION leadermsg = MySerializer.Deserialize<MSGS2C_LEADERWARREGION>(cmd.body);
		switch ((LeaderRegionMsg)leadermsg.msgtype)
		{
		case LeaderRegionMsg.msg_end:
			OnWorldBossEnd(cmd);
			break;
		case LeaderRegionMsg.msg_update:
			OnWorldBossHurtUpdate(cmd);
			break;
		case LeaderRegionMsg.enterinfo:
			bossenterplayer(cmd);
			break;
		}
	}

	/// <summary>
	/// Records uid to name pairs for world boss participants in leaderwarjoinplayers, using the
	/// same num-bounded loop and indexer overwrite as the camp battle join list.
	/// </summary>
	void bossenterplayer(CmdInfo cmd)
	{
		MSGS2C_ENTERLEADERWARREGION Playerinfo = MySerializer.Deserialize<MSGS2C_ENTERLEADERWARREGION> (cmd.body);
		for (int i=0; i<Playerinfo.num; i++) {
			UnitySingleton<DataManager>.Instance.leaderwarjoinplayers [Playerinfo.data [i].uid] = Playerinfo.data [i].szName;
		}
	}

	void OnWorldBossEnd(CmdInfo cmd)
	{
		MSGS2C_RANKLEADERWARREGION sendMsg = MySerializer.Deserialize<MSGS2C_RANKLEADERWARREGION>(cmd.body);
		UnitySingleton<UIManager>.Instance.ShowBossResult(sendMsg);
	}
	void OnWorldBossHurtUpdate(CmdInfo cmd)
	{
		MSGS2C_UPDATELEADERWARREGION updateMsg = MySerializer.Deserialize<MSGS2C_UPDATELEADERWARREGION> (cmd.body);
		UnitySingleton<UIManager>.Instance.UpdateBossShow (updateMsg);
	}

	/// <summary>
	/// Routes duel messages by msgtype. Only the time-over, match info, result and limit-cancel
	/// sub-types are handled.
	/// </summary>
	private void DuelMsg(CmdInfo cmd)
	{
		MSGS2C_PUBLICWAR campmsg = MySerializer.Deserialize<MSGS2C_PUBLICWAR> (cmd.body);
		switch (campmsg.msgtype) 
		{
		case (byte)DuelMatchMsg.pubwartimeover:
			DuelMateEnd(cmd);
			break;
		case (byte)DuelMatchMsg.pubwarinfo:
			DuelMateSuccess(cmd);
			break;		
		case (byte)DuelMatchMsg.pubwarresult:
			DuelResult(cmd);
			break;
		case (byte)DuelMatchMsg.Msg_LimitCancel:
			CancelDuelLimit();
			break;
		}
	}

	/// <summary>
	/// On a limit-cancel message, the duel time display is shown again. Nothing is read from the
	/// body.
	/// </summary>
	void CancelDuelLimit()
	{
		UnitySingleton<UIManager>.Instance.ShowDuelTime ();
	}

	private void DuelResult(CmdInfo cmd)
	{
		MSGS2C_PUBLICWAR_RESULT sendMsg = MySerializer.Deserialize<MSGS2C_PUBLICWAR_RESULT>(cmd.body);
		UnitySingleton<UIManager>.Instance.ShowDuelResult(sendMsg);
	}
	
	private void DuelMateEnd(CmdInfo cmd)
	{
		UnitySingleton<UIManager>.Instance.EndDuelMate ();
	}

	private void DuelMateSuccess(CmdInfo cmd)
	{
		MSGS2C_PUBLICWAR_SUCCES plist = MySerializer.Deserialize<MSGS2C_PUBLICWAR_SUCCES> (cmd.body);
		UnitySingleton<UIManager>.Instance.DuelMateSucess (plist);
	}

	/// <summary>
	/// Routes meditation messages on msgtype compared as int. Unmatched sub-types are dropped.
	/// </summary>
	void SitDownMsg(CmdInfo cmd)
	{
		MSGS2C_SITDOWN sitDownData = MySerializer.Deserialize<MSGS2C_SITDOWN>(cmd.body);
		switch (sitDownData.msgtype)
		{
		case (int)SitMsg.sit_info:
			SitExpUpdate(cmd);
			break;
		case (int)SitMsg.sit_time:
			sitTimeUpdate(cmd);
			break;
		case (int)SitMsg.sit_switchzone:
			SitDownToDoubleArea(cmd);
			break;
		case (int)SitMsg.sit_end:
			OpenSeaSkyGrandBanquet(cmd);
			break;
		}
	}

	void OpenSeaSkyGrandBanquet(CmdInfo cmd)
	{
		MSGS2C_SITDOWN_ACTIVITYEND sitDownData = MySerializer.Deserialize<MSGS2C_SITDOWN_ACTIVITYEND>(cmd.body);
		// Activity experience and the second reward value are both narrowed to int before they are
		// shown.
		UnitySingleton<UIManager>.Instance.OpenSeaSky ((int)sitDownData.nActivityExp, (int)sitDownData.nActivityLilian);
	}
	/// <summary>
	/// 接受打坐者经验悟道消息，（客户端接受）
	/// </summary>
	void SitExpUpdate(CmdInfo cmd)
	{
		MSGS2C_SITDOWN_VALUE sitDownData = MySerializer.Deserialize<MSGS2C_SITDOWN_VALUE>(cmd.body);
		// Both the parsed struct and the raw cmd are passed, so UpdatePracticeData can read more
		// from the body if it needs to.
		UnitySingleton<UIManager>.Instance.UpdatePracticeData (sitDownData,cmd);
	}

	/// <summary>
	/// 接受时间变化消息
	/// </summary>
	void sitTimeUpdate(CmdInfo cmd)
	{
		MSGS2C_SITDOWN_TOTAL_TIME sitDownData = MySerializer.Deserialize<MSGS2C_SITDOWN_TOTAL_TIME>(cmd.body);
		UnitySingleton<UIManager>.Instance.UpdatePracticeTime (sitDownData,cmd);
	}

	/// <summary>
	/// 接受地图切换通知，进入双倍区域或普通区域，
	/// </summary>
	void SitDownToDoubleArea(CmdInfo cmd)
	{
		// The zone switch message is not parsed here. The raw cmd goes to the meditation UI.
		UnitySingleton<UIManager>.Instance.MeditationMsg(cmd);
	}

    #region UIMsgHandle
	private void OnTreasureMsg(CmdInfo cmd)
	{
		// Every treasure message first goes raw to UIBuriedMsg. Only the call-monster notify type
		// is then read a second time as the concrete struct and passed to TreasureInfo as well.
		UnitySingleton<UIManager>.Instance.UIBuriedMsg (cmd);
		MSGS2C_TREASURE msg = MySerializer.Deserialize<MSGS2C_TREASURE> (cmd.body);
		if (msg.msgtype == (byte)Config.TreasureMsgType.res_CallMonsterNotify) {
			MSGS2C_TREASURE_CALLMONSTERNOTIFY item = MySerializer.Deserialize<MSGS2C_TREASURE_CALLMONSTERNOTIFY> (cmd.body);
			UnitySingleton<UIManager>.Instance.TreasureInfo(item);
		}
	}

	public void OnMsgWing(CmdInfo cmd)
	{
		MSGS2C_WINGS wingsMsg = MySerializer.Deserialize<MSGS2C_WINGS> (cmd.body);
		// msgtype is cast to WingsMsg for the switch. Values with no case are ignored.
		switch ((WingsMsg)wingsMsg.msgtype) {
		case WingsMsg.WingsExpUp:
			OnWingExpUp(cmd);
			break;
		case WingsMsg.WingsStep:
			OnWingStarUp(cmd);
			break;
		case WingsMsg.WingsStateChange:
			OnWingStateChange(cmd);
			break;
		case WingsMsg.WingIllsuionReBuy:
			OnWingReUpdate(cmd);
			break;
		case WingsMsg.msg_changeillusion:
			OnWingIllusionChange(cmd);
			break;
		case WingsMsg.WingIllusionUnlock:
			OnIllusionUnLock(cmd);
			break;
		}
	}
	private void OnWingReUpdate(CmdInfo cmd)
	{
		MSGS2C_WINGS_ILLUSION_REBUY newMsg = MySerializer.Deserialize<MSGS2C_WINGS_ILLUSION_REBUY> (cmd.body);
		// Renewing an illusion reads the existing mainIllusionIndex entry for nIllusionID and
		// changes only its id and remaining seconds, so renewID and other fields are kept. The
		// entry is then written back under the same key before the UI refresh.
		RideIllusionInfo item = UnitySingleton<DataManager>.Instance.mainIllusionIndex[newMsg.nIllusionID];
		item.illusionID = newMsg.nIllusionID;
		item.LastSecond = newMsg.nSecond;
		UnitySingleton<DataManager>.Instance.mainIllusionIndex[item.illusionID] = item;
		UnitySingleton<UIManager>.Instance.UpdataIllusion();
	}
	public void OnIllusionUnLock(CmdInfo cmd)
	{
		MSGS2C_WINGS_ILLUSION_UNLOCK newMsg = MySerializer.Deserialize<MSGS2C_WINGS_ILLUSION_UNLOCK> (cmd.body);
		// Unlocking builds a new entry from the id, seconds and link id, and stores it under its
		// id, replacing any entry already there. The unlock UI is then told which id was unlocked.
		RideIllusionInfo item = new RideIllusionInfo();
		item.illusionID = newMsg.nIllusionID;
		item.LastSecond = newMsg.nSecond;
		item.renewID = newMsg.nLinkID;
		UnitySingleton<DataManager>.Instance.mainIllusionIndex[item.illusionID] = item;
		UnitySingleton<UIManager>.Instance.IllusionUnlock(newMsg.nIllusionID);
	}

	private void OnWingIllusionChange(CmdInfo cmd)
	{
		MSGS2C_WINGS_ILLUSION m = MySerializer.Deserialize<MSGS2C_WINGS_ILLUSION> (cmd.body);
		// Any loaded player gets the new illusion applied. The illusion panel is refreshed only
		// when that player is the main user.
		if (UnitySingleton<PlayerManager>.Instance.GetPlayer(m.nPlayerID) != null)		
		{
		    UnitySingleton<PlayerManager>.Instance.GetPlayer(m.nPlayerID).SetWingIllusion((int)m.nIllusionID);
			if (UnitySingleton<PlayerManager>.Instance.GetMainUserID() == m.nPlayerID)
			{
				UnitySingleton<UIManager>.Instance.UpdataIllusion ();
			}
		}
	}

	private void OnWingExpUp(CmdInfo cmd)
	{
		MSGS2C_WINGS_UPGRADE m = MySerializer.Deserialize<MSGS2C_WINGS_UPGRADE> (cmd.body);
		UnitySingleton<PlayerManager>.Instance.GetMainPlayer().m_nWingsExp = m.nWingsExp;
		UnitySingleton<UIManager>.Instance.WingChangeExp();
	}

	private void OnWingStarUp(CmdInfo cmd)
	{
		MSGS2C_WINGS_UPGRADE_STAR newMsg = MySerializer.Deserialize<MSGS2C_WINGS_UPGRADE_STAR> (cmd.body);

		
		// Upgrades for players who are not loaded are dropped early. The wing level is changed for
		// any loaded player, and the wing panel is shown only for the main user.
		if (UnitySingleton<PlayerManager>.Instance.GetPlayer(newMsg.nPlayerID) == null)
			return;
		
		UnitySingleton<PlayerManager>.Instance.GetPlayer(newMsg.nPlayerID).ChangeWingLv(newMsg.nWings);
		if (newMsg.nPlayerID == UnitySingleton<PlayerManager>.Instance.GetMainUserID())
		{
			UnitySingleton<UIManager>.Instance.ShowWing();
		}
	}
	
	private void OnWingStateChange(CmdInfo cmd)
	{
		MSGS2C_WINGS_CHANGE_STATE newMsg = MySerializer.Deserialize<MSGS2C_WINGS_CHANGE_STATE> (cmd.body);
		// The wing state is applied to any loaded player, and no UI refresh follows.
		if (UnitySingleton<PlayerManager>.Instance.GetPlayer(newMsg.nPlayerID) != null)
			UnitySingleton<PlayerManager>.Instance.GetPlayer(newMsg.nPlayerID).ChangeWingState(newMsg.nWingsState);
	}

	private void OnMsgTeam(CmdInfo cmd)
	{
		MSGS2C_TEAM team = MySerializer.Deserialize<MSGS2C_TEAM>(cmd.body);
		
		// Team messages are routed by byType instead of msgtype. The value is cast to TeamMsg, and
		// unmatched values are ignored.
		switch ((TeamMsg)team.byType) 
		{
		case TeamMsg.msg_eInvitJoinTeam:
			OnTeamInvit(cmd);
			break;
		case TeamMsg.msg_sTeamList:
			OnTeamMember(cmd);
			break;
		case TeamMsg.msg_sUpdateMemberInfo:
			UpdateTeamMember(cmd);
			break;
		case TeamMsg.msg_sReOnline:
			TeamMemberUpLine(cmd);
			break;
		case TeamMsg.msg_sOffline:
			TeamMemberOffLine(cmd);
			break;
		case TeamMsg.msg_sNewTeamLeader:
			ChangeTeamLeader(cmd);
			break;
		case TeamMsg.msg_sdeletemember:
			TeamMemberOut(cmd);
			break;
		case TeamMsg.msg_steamdestory:
			teamDestroy();
			break;
		case TeamMsg.msg_QIYL:
			QuestTem(cmd);
			break;
		}
		
	}

	private void QuestTem(CmdInfo cmd)
	{
		MSGS2C_QUESTIFAGREED2LETMEIN item = MySerializer.Deserialize<MSGS2C_QUESTIFAGREED2LETMEIN> (cmd.body);
		// Each join request is appended to teamquest without a duplicate check, and then the
		// request UI is shown.
		UnitySingleton<DataManager>.Instance.teamquest.Add (item);
		UnitySingleton<UIManager>.Instance.ShowTeamQuest ();
	}
	
	private void TeamMemberOut(CmdInfo cmd)
	{
		MSGS2C_DELETETEAMMEMBER plist = MySerializer.Deserialize<MSGS2C_DELETETEAMMEMBER> (cmd.body);	
		// Before anything is removed, every current member who is loaded in the scene has their
		// name color reset to the player entity color.
		for (int j=0; j<UnitySingleton<DataManager>.Instance.teamMember.Count; j++) {
			if(UnitySingleton<PlayerManager>.Instance.GetPlayer(UnitySingleton<DataManager>.Instance.teamMember[j].dwUserID) != null)
			{
				UnitySingleton<PlayerManager>.Instance.GetPlayer(UnitySingleton<DataManager>.Instance.teamMember[j].dwUserID).UpdateNameColor(UnitySingleton<DataManager>.Instance.teamMember[j].szName,(int)EntityType.EntityType_Player); 
			}
		}
		// If the removed id is the main user, the whole team is torn down through teamDestroy.
		// Otherwise only the matching entry is removed, after its name color is reset, and the UI
		// is told which id left.
		if (plist.id == UnitySingleton<PlayerManager>.Instance.GetMainUserID ()) {
			teamDestroy();
		} else {
			for (int i=0; i<UnitySingleton<DataManager>.Instance.teamMember.Count; i++) {
				if (UnitySingleton<DataManager>.Instance.teamMember[i].dwUserID == plist.id) {
					if(UnitySingleton<PlayerManager>.Instance.GetPlayer(UnitySingleton<DataManager>.Instance.teamMember[i].dwUserID) != null)
					{
						UnitySingleton<PlayerManager>.Instance.GetPlayer(UnitySingleton<DataManager>.Instance.teamMember[i].dwUserID).UpdateNameColor(UnitySingleton<DataManager>.Instance.teamMember[i].szName,(int)EntityType.EntityType_Player);  
					}
					UnitySingleton<DataManager>.Instance.teamMember.RemoveAt(i);                
					UnitySingleton<UIManager>.Instance.OutTeam(plist.id);    
				}
			}
		}

	}
	
	private void TeamMemberUpLine(CmdInfo cmd)
	{
		MSGS2C_USERONLINE plist = MySerializer.Deserialize<MSGS2C_USERONLINE> (cmd.body);	
		// Every entry with a matching id is marked online. The team UI is refreshed even if no
		// entry matched.
		for (int i=0; i<UnitySingleton<DataManager>.Instance.teamMember.Count; i++) {
			if (UnitySingleton<DataManager>.Instance.teamMember [i].dwUserID == plist.id) {
				UnitySingleton<DataManager>.Instance.teamMember[i].byOnline = 1;
			}			
		}
		UnitySingleton<UIManager>.Instance.UpdateUITeam ();
	}
	
	private void TeamMemberOffLine(CmdInfo cmd)
	{
		MSGS2C_USEROFFLINE plist = MySerializer.Deserialize<MSGS2C_USEROFFLINE> (cmd.body);
		// Every entry with a matching id is marked offline. The team UI is refreshed whether or
		// not anything changed.
		for (int i=0; i<UnitySingleton<DataManager>.Instance.teamMember.Count; i++) {
			if (UnitySingleton<DataManager>.Instance.teamMember [i].dwUserID == plist.id) {
				UnitySingleton<DataManager>.Instance.teamMember[i].byOnline = 0;
			}			
		}
		UnitySingleton<UIManager>.Instance.UpdateUITeam ();
	}
    #endregion
}
