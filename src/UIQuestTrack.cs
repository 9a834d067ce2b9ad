/*
 * A Unity side-panel window with three modes, chosen by showType: a quest tracking list, a team
 * member list, and a demon-fight view that is switched on through UIManager. Quest rows are pooled
 * Item_QuestTrack objects, indexed in trackIndex by group ID and then quest ID. Each row's
 * GameObject name encodes a sort key, group, quest and type, and OnUIEvent splits that name back
 * apart when the row is clicked. Show calls InitCompnent, which finds children and creates the
 * pools the first time and clears both indexes on every call, and then rebuilds the quest list.
 * Team rows are pooled ItemLeftTeam objects keyed by user ID, and the public team methods return
 * early while showType is 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIQuestTrack : UIWindow
{
	/// <summary>
	/// Position tweens for the sliding panel ("UIS") and its toggle button ("Btn_Scale"); moveGoIn
	/// and moveGoOut retarget both together.
	/// </summary>
	TweenPosition tweenUIPos;
	TweenPosition tweenBtnPos;
	/// <summary>
	/// Arrow sprite on the toggle button; it is turned 180 degrees while the panel is slid away and
	/// back to identity when it returns.
	/// </summary>
	UISlicedSprite sprPos;
		
	/// <summary>
	/// bInLeft is true once the panel has finished sliding away; moveUI checks bInLeftMove and
	/// ignores clicks while it is true.
	/// </summary>
	bool bInLeft = false;
	bool bInLeftMove = false;
	
	/// <summary>
	/// Popup shown when a team row is clicked; CloseSelect hides it and forgets the selected
	/// member.
	/// </summary>
	GameObject objSelect;
	
	UICheckbox checkQuest;
	UIGrid tabTrack;
	UIDragControl dragC;
	
	/// <summary>
	/// Scroll tips, shown in quest mode and hidden in team and demon modes.
	/// </summary>
	GameObject objTipUp;
	GameObject objTipDown;

	UIGrid gridTeam;
	
	//panel move
	private Vector3 frompos = new Vector3(-500f, -10f, 0);
	/// <summary>
	/// Local x of -500 and 16 give PanelMove's slide-in start and end points.
	/// </summary>
	private Vector3 topos = new Vector3(16f, -10f, 0);

	
	/// <summary>
	/// 0 任务追踪
	/// 1 组队
	/// 2 惩魔
	/// </summary>
	int showType = 0;
	
	/// <summary>
	/// The new row is pre-selected only for a main-line quest, and only when no row is selected
	/// yet. After adding it, the can-get rows are topped up and the grid is laid out again.
	/// </summary>
	public void addTrack(Quest quest,bool IsRun)
	{
		if(quest.m_nQuestType == EQuestType.QUESTTYPE_NEW_COMMON &&
			CurSelectQuestID == 0 && curSelectQuestGroup == 0)
		{
			AddTrackItem(quest, true,IsRun);
		}
		else
		{
			AddTrackItem(quest, false,IsRun);
		}
		_showNoAcceptQuest();
		tabTrack.Reposition();
	}
	

	public void showQuest()
	{
		_showQuest();
	}
	
	/// <summary>
	/// Reads text from GetOrgString and keeps everything from the first '#'. It strips every '#'
	/// and parses what is left as a goods ID. Example: "...#1234#" becomes "#1234#", then "1234",
	/// then the goods with ID 1234. If the remainder holds other characters (e.g. "#12# x" becomes
	/// "12 x") the parse fails. A missing '#' or an unknown ID also returns null.
	/// </summary>
	private GoodsData GetQuestGoods(int tragetstrid)
	{
		string tragetstr = UnitySingleton<DataManager>.Instance.GetOrgString(tragetstrid);

		int startindex = tragetstr.IndexOf("#");
		
		if( startindex != -1)
		{
			//#ID#
			tragetstr = tragetstr.Substring(startindex);
			tragetstr = tragetstr.Replace("#", string.Empty);//去掉#

			int goodsID = 0;
			
			if(int.TryParse(tragetstr, out goodsID))
			{
				GoodsData tragetGoods = UnitySingleton<GoodsManager>.Instance.GetGoods(goodsID);
				
				if(tragetGoods != null)
				{
					return tragetGoods;
				}
			}
		}

		return null;
	}
	
	
	private void ClearQusetTrack()
	{
		// Runs before the index is cleared, because unchecking the old selection needs trackIndex
		// to find its row.
		CancelSelect();
		
		trackIndex.Clear();

		// Resetting the counter lets _showNoAcceptQuest add can-get rows again after the rebuild.
		curNotGetCount = 0;
		
		// The count is captured first and child 0 is always taken, so this loop works only if each
		// DestroyMe takes that child out of the grid.
		int c = tabTrack.transform.childCount;
		for(int i = 0; i < c; i++)
		{
			tabTrack.transform.GetChild(0).GetComponent<Item_QuestTrack>().DestroyMe();
		}
	}
	
	/// <summary>
	/// Rebuilds the whole quest list from QuestManager.NowQuestList, then appends can-get rows and
	/// resets the drag control to the new row count.
	/// </summary>
	void _showQuest()
	{	
		ClearQusetTrack();

		for(int i = 0; i < UnitySingleton<QuestManager>.Instance.NowQuestList.Count; i++)
		{
			// A quest is re-checked if its group or its ID matches the stored selection.
			// AddTrackItem with bCheck true cancels the earlier pick, so the last match in list
			// order ends up selected.
			if(curSelectQuestGroup == UnitySingleton<QuestManager>.Instance.NowQuestList[i].GroupID
				|| CurSelectQuestID == UnitySingleton<QuestManager>.Instance.NowQuestList[i].m_nQuestID)
			{
				AddTrackItem(UnitySingleton<QuestManager>.Instance.NowQuestList[i], true, true);
			}
			else
			{
				AddTrackItem(UnitySingleton<QuestManager>.Instance.NowQuestList[i], false, true);
			}
		}

		_showNoAcceptQuest();
		dragC.Init(tabTrack.transform.childCount, 3, 0);
		objTipDown.SetActive(true);
		objTipUp.SetActive(true);
		
		tabTrack.Reposition();
	}
	
	/// <summary>
	/// Only acts when the row is indexed and non-null. Removing the selected row also clears the
	/// stored selection. The inner group dictionary stays in place even when it becomes empty.
	/// </summary>
	public void delTrack(int qID, int gID)
	{
		if(trackIndex.ContainsKey(gID) && trackIndex[gID].ContainsKey(qID))
		{
			if(null == trackIndex[gID][qID])
			{
				return;
			}

			if(qID == CurSelectQuestID && gID == curSelectQuestGroup)
			{
				CurSelectQuestID = 0;
				curSelectQuestGroup = 0;
			}
			
			trackIndex[gID][qID].DestroyMe();

			trackIndex[gID].Remove(qID);
		
			// A freed slot may let another can-get quest appear.
			_showNoAcceptQuest();
			
			tabTrack.Reposition();
		}
	}
	
	/// <summary>
	/// Unchecks the selected row and zeroes both IDs. If the row is no longer indexed, or is null,
	/// the IDs are left as they are.
	/// </summary>
	private void CancelSelect()
	{
		if(curSelectQuestGroup == 0 && CurSelectQuestID == 0)
			return;

		if(trackIndex.ContainsKey(curSelectQuestGroup)
			&& trackIndex[curSelectQuestGroup].ContainsKey(CurSelectQuestID))
		{
			if(null == trackIndex[curSelectQuestGroup][CurSelectQuestID])
			{
				return;
			}

			trackIndex[curSelectQuestGroup][CurSelectQuestID].SetCheck(false);
			CurSelectQuestID = 0;
			curSelectQuestGroup = 0;
		}
	}
	
	/// <summary>
	/// Creates the group's inner dictionary on first use. A second row with the same group and
	/// quest IDs is not indexed; the first one is kept.
	/// </summary>
	private void AddIndex(int qID,int gID, Item_QuestTrack obj)
	{
		if(trackIndex.ContainsKey(gID))
		{
			if(!trackIndex[gID].ContainsKey(qID))
			{
				trackIndex[gID].Add(qID, obj);
			}
		}
		else
		{
			Dictionary<int, Item_QuestTrack> headdic = new Dictionary<int, Item_QuestTrack>();
			headdic.Add(qID, obj);
			trackIndex.Add(gID, headdic);
		}
	}
	
	/// <summary>
	/// Returns null when either the group or the quest is missing from the index.
	/// </summary>
	private Item_QuestTrack GetTrack(int qID,int gID)
	{
		if(trackIndex.ContainsKey(gID))
		{
			if(trackIndex[gID].ContainsKey(qID))
			{
				return trackIndex[gID][qID].GetComponent<Item_QuestTrack>();
			}
			return null;
		}
		else
		{
			return null;
		}
	}
	
	/// <summary>
	/// Rewrites the text and goods of an existing row from the current quest state. It logs and
	/// returns when the quest has no row. The text uses the same layout as AddTrackItem, but the
	/// name and description IDs go through int.Parse here.
	/// </summary>
	public void UpdateTrack(int qID,int gId)
	{
		Quest quest = UnitySingleton<QuestManager>.Instance.GetQuestByID(qID, gId);
		
		if(quest != null)
		{
			Item_QuestTrack sign = GetTrack(qID, gId);
			
			if(null == sign)
			{
				Helper.LogError("no track in g:" + gId + " q:" + qID);
				return;
			}
			
			string questInfo = string.Empty;
			switch( quest.m_nQuestType)
			{
			case EQuestType.QUESTTYPE_NEW_COMMON:
				questInfo += UnitySingleton<DataManager>.Instance.GetString(110006);//"主线任务 ";
				break;
			case EQuestType.QUESTTYPE_COMMON:
				questInfo += UnitySingleton<DataManager>.Instance.GetString(110007);//"支线任务 ";
				break;
			case EQuestType.QUESTTYPE_NEW_LOOP2:
				questInfo += UnitySingleton<DataManager>.Instance.GetString(110273);//"恶魔任务 ";
				break;
			case EQuestType.QUESTTYPE_NEW_LOOP:
				questInfo += UnitySingleton<DataManager>.Instance.GetString(110295);//"日常任务 ";
				break;
			case EQuestType.QUESTTYPE_CAMP:
			case EQuestType.QUESTTYPE_CAMP_NOLOOP:
				questInfo += UnitySingleton<DataManager>.Instance.GetString(110305);//"阵营任务 ";
				break;
			case EQuestType.QUESTTYPE_TRADE:
				questInfo += UnitySingleton<DataManager>.Instance.GetString(110306);//"家族活动 ";
				break;
			case EQuestType.QUESTTYPE_ACTIVE:
				questInfo += UnitySingleton<DataManager>.Instance.GetString(110311);//"活动任务 ";
				break;
			}
			questInfo += UnitySingleton<DataManager>.Instance.GetString(int.Parse(quest.m_strQuestName));

			switch (quest.m_nQuestType)
			{
			case EQuestType.QUESTTYPE_NEW_LOOP:
				// The daily counter shows the day's count plus one, out of a fixed 10. For
				// example, a common_task_count_day of 3 shows "(4/10)".
				questInfo += "(" + (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("common_task_count_day") + 1).ToString() + "/10)";
				break;
			case EQuestType.QUESTTYPE_TRADE:
				questInfo += "(" + (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("family_task_count_day") + 1).ToString() + "/10)";
				break;
			default:
				break;
			}

			// Main-line rows add "[-]", the NGUI colour-pop tag, before the line break; other
			// types add only the break.
			if (quest.m_nQuestType == EQuestType.QUESTTYPE_NEW_COMMON)
			{
				questInfo += "[-]\n";
			}
			else
			{
				questInfo += "\n";
			}
			
			// A quest with no variables shows its description and state text.
			if (quest.m_mQuestVariable.Count == 0)
			{
				questInfo += UnitySingleton<DataManager>.Instance.GetString(int.Parse(quest.m_strQuestDist));
				
				questInfo += MySingleton<Helper>.Instance.GetQuestStateStr(quest.mQuestState);
			}
			
			GoodsData goods = null;
			
			// For each variable: if in progress (final > 0 and not yet reached), show its
			// description with "(current/final)" and take goods from the first such variable.
			// Then, if reached or final is 0, add the quest description and state; otherwise add
			// only the state. Example: final 5, current 2 gives "desc(2/5)" plus state. Final 5,
			// current 5 gives quest description plus state.
			foreach (QuestVariable var in quest.m_mQuestVariable.Values)
			{
				//进行中
				if (var.m_nFinalValue > 0 && var.m_nFinalValue != var.m_nCurrentValue)
				{
					questInfo += UnitySingleton<DataManager>.Instance.GetString(int.Parse(var.m_strVarDesc));
					
					questInfo += "("+ var.m_nCurrentValue + "/" + var.m_nFinalValue + ")";
					
					if(goods == null)
					{
						goods = GetQuestGoods(int.Parse(var.m_strVarDesc));
					}
				}
				
				//已完成
				if (var.m_nFinalValue == var.m_nCurrentValue || var.m_nFinalValue == 0)
				{
					questInfo += UnitySingleton<DataManager>.Instance.GetString(int.Parse(quest.m_strQuestDist));
					
					questInfo += MySingleton<Helper>.Instance.GetQuestStateStr(quest.mQuestState);
				}
				else
				{
					questInfo += MySingleton<Helper>.Instance.GetQuestStateStr(quest.mQuestState);
				}
			}

			sign.Init(questInfo, true, goods);
		}
	}
	
	/// <summary>
	/// Builds or refreshes one row for an accepted quest. An already-indexed row is reused.
	/// Decrementing curNotGetCount treats that row as one of the can-get rows counted by
	/// _showNoAcceptQuest.
	/// </summary>
	private void AddTrackItem(Quest quest,bool bCheck,bool isRun)
	{
		Item_QuestTrack sign = GetTrack(quest.m_nQuestID, quest.GroupID);
		//如果有
		if( sign != null)
		{
			curNotGetCount--;
		}
		else
		{
			 sign = UnitySingleton<PoolManager>.Instance.GetPool("Item_QuestTrack").GetObject().GetComponent<Item_QuestTrack>();
		}
		
		sign.gameObject.SetActive(true);
		
		string trackinfo = string.Empty;
		switch( quest.m_nQuestType)
		{
		case EQuestType.QUESTTYPE_NEW_COMMON:
			trackinfo += UnitySingleton<DataManager>.Instance.GetString(110006);//"主线任务 ";
			break;
		case EQuestType.QUESTTYPE_COMMON:
			trackinfo += UnitySingleton<DataManager>.Instance.GetString(110007);//"支线任务 ";
			break;
		case EQuestType.QUESTTYPE_NEW_LOOP2:
			trackinfo += UnitySingleton<DataManager>.Instance.GetString(110273);//"恶魔任务 ";
			break;
		case EQuestType.QUESTTYPE_NEW_LOOP:
			trackinfo += UnitySingleton<DataManager>.Instance.GetString(110295);//"日常任务 ";
			break;
		case EQuestType.QUESTTYPE_CAMP:
		case EQuestType.QUESTTYPE_CAMP_NOLOOP:
			trackinfo += UnitySingleton<DataManager>.Instance.GetString(110305);//"阵营任务 ";
			break;
		case EQuestType.QUESTTYPE_TRADE:
			trackinfo += UnitySingleton<DataManager>.Instance.GetString(110306);//"家族活动 ";
			break;
		case EQuestType.QUESTTYPE_ACTIVE:
			trackinfo += UnitySingleton<DataManager>.Instance.GetString(110311);//"活动任务 ";
			break;
		default:
			break;
		}

		// The name field holds a string ID that is looked up through DataManager.GetString.
		int id = -1;
		int.TryParse(quest.m_strQuestName, out id);
		if(id == -1)
		{
			Helper.LogError("ID string is Error" + quest.m_strQuestName);
			return;
		}
		trackinfo += UnitySingleton<DataManager>.Instance.GetString(id);

		switch (quest.m_nQuestType)
		{
		case EQuestType.QUESTTYPE_NEW_LOOP:
			trackinfo += "(" + (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("common_task_count_day") + 1).ToString() + "/10)";
			break;
		case EQuestType.QUESTTYPE_TRADE:
			trackinfo += "(" + (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("family_task_count_day") + 1).ToString() + "/10)";
			break;
		default:
			break;
		}

		if (quest.m_nQuestType == EQuestType.QUESTTYPE_NEW_COMMON)
		{
			trackinfo += "[-]\n";
		}
		else
		{
			trackinfo += "\n";
		}
		
		// Unlike UpdateTrack, a bad description ID here is logged instead of being parsed
		// directly.
		if (quest.m_mQuestVariable.Count == 0)
		{
			if(int.TryParse(quest.m_strQuestDist, out id))
			{
				trackinfo += UnitySingleton<DataManager>.Instance.GetString(id);
				
				trackinfo += MySingleton<Helper>.Instance.GetQuestStateStr(quest.mQuestState);
			}
			else
			{
				Helper.LogError("Quest Dist Error : " + quest.m_strQuestDist);
			}
		}
		
		GoodsData goods = null;

		foreach (QuestVariable var in quest.m_mQuestVariable.Values)
		{
			//进行中
			if (var.m_nFinalValue > 0 && var.m_nFinalValue != var.m_nCurrentValue)
			{
				trackinfo += UnitySingleton<DataManager>.Instance.GetString(int.Parse(var.m_strVarDesc));
				
				trackinfo += "("+ var.m_nCurrentValue + "/" + var.m_nFinalValue + ")";
				
				if(goods == null)
				{
					goods = GetQuestGoods(int.Parse(var.m_strVarDesc));
				}
			}
			
			//已完成
			if (var.m_nFinalValue == var.m_nCurrentValue || var.m_nFinalValue == 0)
			{
				trackinfo += UnitySingleton<DataManager>.Instance.GetString(int.Parse(quest.m_strQuestDist));
				
				trackinfo += MySingleton<Helper>.Instance.GetQuestStateStr(quest.mQuestState);
			}
			else
			{
				trackinfo += MySingleton<Helper>.Instance.GetQuestStateStr(quest.mQuestState);
			}
		}

		// Reparented under the grid with scale and position reset; the grid was set to sort, so
		// order comes from the name given next.
		sign.transform.parent = tabTrack.transform;
		sign.transform.localScale = Vector3.one;
		sign.transform.localPosition = Vector3.zero;

		// IsGet is true for rows that come from accepted quests, which keeps them ahead of the
		// can-get rows.
		SetQuestTrackName(sign.transform, quest.m_nQuestType, quest.m_nQuestID, quest.GroupID, isRun);
		AddIndex(quest.m_nQuestID, quest.GroupID, sign);
		
		sign.Init(trackinfo, bCheck, goods);
		
		// Cancelling first unchecks the previously selected row, so at most one row shows as
		// checked after this call.
		if(bCheck)
		{
			CancelSelect();

			CurSelectQuestID = quest.m_nQuestID;
			curSelectQuestGroup = quest.GroupID;

			sign.SetCheck(true);
		}
		else
		{
			sign.SetCheck(false);
		}
	}
	
	/// <summary>
	/// Names a row "QuestTrackItem_&lt;key&gt;_&lt;group&gt;_&lt;quest&gt;_&lt;type&gt;". OnUIEvent
	/// reads fields 2, 3 and 4 back after splitting on '_'. The key comes from a per-type number;
	/// rows that are not accepted get 8 added, except main-line, which is always 0. Example: an
	/// accepted daily quest gets 5, and a can-get daily quest gets 13.
	/// </summary>
	private void SetQuestTrackName(Transform tranObj,EQuestType type,int qID,int gID,bool IsGet)
	{
		int nameNum = 0;
		if(!IsGet)
		{
			nameNum = 8;
		}
		
		switch(type)
		{
		case EQuestType.QUESTTYPE_NEW_COMMON:
			nameNum = 0;
			break;
		case EQuestType.QUESTTYPE_COMMON:
			nameNum += 6;
			break;
		case EQuestType.QUESTTYPE_NEW_LOOP2:
			nameNum += 2;
			break;
		case EQuestType.QUESTTYPE_NEW_LOOP:
			nameNum += 5;
			break;
		case EQuestType.QUESTTYPE_CAMP:
		case EQuestType.QUESTTYPE_CAMP_NOLOOP:
			nameNum += 3;
			break;
		case EQuestType.QUESTTYPE_TRADE:
			nameNum += 4;
			break;
		case EQuestType.QUESTTYPE_ACTIVE:
			nameNum += 1;
			break;
		default:
			break;
		}
		
		tranObj.name = "QuestTrackItem_" + Helper.IntToString(nameNum,2) + "_" + gID + "_"+ qID +"_" + (int)type;
	}
	
	/// <summary>
	/// Adds a can-get row: plain text, no goods, unchecked, named as not accepted.
	/// </summary>
	private void AddTrackItem(int gID, int qID, string qName, EQuestType qType)
	{
		Item_QuestTrack sign = UnitySingleton<PoolManager>.Instance.GetPool("Item_QuestTrack").GetObject().GetComponent<Item_QuestTrack> ();

		sign.gameObject.SetActive(true);
		
		sign.transform.parent = tabTrack.transform;
		sign.transform.localScale = Vector3.one;
		sign.transform.localPosition = Vector3.zero;

		SetQuestTrackName(sign.transform, qType, qID, gID, false);
		AddIndex(qID, gID, sign);
		
		sign.Init(qName);
		
		sign.SetCheck(false);
	}
	
	/// <summary>
	/// Returns the lookup name of the current target and, as a side effect, sets targetNum for the
	/// pathing call in OnUIEvent. The first variable that is in progress or reached decides the
	/// result. Example: final 5, current 2 gives targetNum 3. If no variable qualifies, the result
	/// is null and targetNum keeps its last value.
	/// </summary>
	string getKeyQuestString(Quest quest)
	{
		if (quest.m_mQuestVariable.Count == 0)
		{
			return UnitySingleton<DataManager>.Instance.GetOldName(int.Parse(quest.m_strQuestDist));
		}

		foreach (QuestVariable var in quest.m_mQuestVariable.Values)
		{
			//进行中
			if (var.m_nFinalValue > 0 && var.m_nFinalValue != var.m_nCurrentValue)
			{
				targetNum = var.m_nFinalValue - var.m_nCurrentValue;
				return UnitySingleton<DataManager>.Instance.GetOldName(int.Parse(var.m_strVarDesc));
			}
			
			//已完成
			if (var.m_nFinalValue == var.m_nCurrentValue || var.m_nFinalValue == 0)
			{
				return UnitySingleton<DataManager>.Instance.GetOldName(int.Parse(quest.m_strQuestDist));
			}
		}

		return null;
	}
	
	/// <summary>
	/// Remaining count read by OnUIEvent right after getKeyQuestString.
	/// </summary>
	int targetNum = 0;

	/// <summary>
	/// Number of can-get rows currently shown.
	/// </summary>
	int curNotGetCount = 0;
	/// <summary>
	/// Appends rows for quests that can be accepted but are not yet indexed. The limit is checked
	/// once on entry, so a single call can go past 3.
	/// </summary>
	void _showNoAcceptQuest()
	{
		if(curNotGetCount > 3)
			return;

		// Called before QuestCanGetList is read.
		UnitySingleton<QuestManager>.Instance.GetCanGetList();
		
		for(int i = 0; i < UnitySingleton<QuestManager>.Instance.QuestCanGetList.Count; i++)
		{
			int _qID = UnitySingleton<QuestManager>.Instance.QuestCanGetList[i].QuestID;
			int _gID = UnitySingleton<QuestManager>.Instance.QuestCanGetList[i].groupID;
			EQuestType _qType = UnitySingleton<QuestManager>.Instance.QuestCanGetList[i].nQuestType;
			
			if (GetTrack(_qID, _gID) == null)
			{
				bool isFit = true;
				string trackinfo = string.Empty;
				switch( _qType)
				{
				case EQuestType.QUESTTYPE_NEW_COMMON:
					trackinfo += UnitySingleton<DataManager>.Instance.GetString(110006);//"主线任务 ";
					break;
				case EQuestType.QUESTTYPE_COMMON:
					trackinfo += UnitySingleton<DataManager>.Instance.GetString(110007);//"支线任务 ";
					break;
				case EQuestType.QUESTTYPE_NEW_LOOP:
					trackinfo += UnitySingleton<DataManager>.Instance.GetString(110295);//"日常任务 ";
					break;
				case EQuestType.QUESTTYPE_CAMP:
				case EQuestType.QUESTTYPE_CAMP_NOLOOP:
					trackinfo += UnitySingleton<DataManager>.Instance.GetString(110305);//"阵营任务 ";
					break;
				case EQuestType.QUESTTYPE_TRADE:
					trackinfo += UnitySingleton<DataManager>.Instance.GetString(110306);//"家族活动 ";
					break;
				case EQuestType.QUESTTYPE_ACTIVE:
					trackinfo += UnitySingleton<DataManager>.Instance.GetString(110311);//"活动任务 ";
					break;
				default:
					// Demon quests (NEW_LOOP2) and unknown types fall here and are neither shown
					// nor counted.
					isFit = false;//其余都不追踪
					break;
				}
				
				if(!isFit)
					continue;
				
				curNotGetCount ++;

				trackinfo += UnitySingleton<DataManager>.Instance.GetString(int.Parse(UnitySingleton<QuestManager>.Instance.QuestCanGetList[i].questName));

				switch (_qType)
				{
				case EQuestType.QUESTTYPE_NEW_LOOP:
					trackinfo += "(" + (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("common_task_count_day") + 1).ToString() + "/10)";
					break;
				case EQuestType.QUESTTYPE_TRADE:
					trackinfo += "(" + (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("family_task_count_day") + 1).ToString() + "/10)";
					break;
				default:
					break;
				}

				if (_qType == EQuestType.QUESTTYPE_NEW_COMMON)
				{
					// For main-line quests, if the player's level is below the quest level, the
					// required level is added in red.
					if(UnitySingleton<PlayerManager>.Instance.GetMainPlayer().byLevel < UnitySingleton<QuestManager>.Instance.QuestCanGetList[i].nQuestLevel)
					{
						trackinfo += "[-][ff0000](" + UnitySingleton<QuestManager>.Instance.QuestCanGetList[i].nQuestLevel + UnitySingleton<DataManager>.Instance.GetString(110312) + ")[-]\n";
					}
					else
					{
						trackinfo += "[-]\n";
					}
				}
				else
				{
					trackinfo += "\n";
				}
				
				trackinfo += UnitySingleton<DataManager>.Instance.GetString(110284);//"可接取任务";
				
				AddTrackItem(_gID, _qID, trackinfo, _qType);
			}
		}
	}
#region Team
	/// <summary>
	/// Team rows keyed by user ID; built in InitCompnent.
	/// </summary>
	private Dictionary<uint,ItemLeftTeam> teamIndex;
	//gooutteam
	private GameObject objOutTeam;
	
	/// <summary>
	/// Rebuilds team rows from DataManager.teamMember and hides the quest scroll tips.
	/// </summary>
	void showTeam()
	{
		objTipDown.SetActive(false);
		objTipUp.SetActive(false);
		
		ClearTeam();
		for(int i = 0; i < UnitySingleton<DataManager>.Instance.teamMember.Count; i++)
		{
			addTeam(UnitySingleton<DataManager>.Instance.teamMember[i]);
		}
		gridTeam.Reposition();
		
		SetOutBtnPos();
	}
	
	/// <summary>
	/// Shows the leave-team button only while at least one team row exists.
	/// </summary>
	void SetOutBtnPos()
	{
		Helper.LogError("队伍人数" + UnitySingleton<DataManager>.Instance.teamMember.Count);
		if(gridTeam.transform.childCount > 0)
		{
			objOutTeam.SetActive(true);
		}
		else
		{
			objOutTeam.SetActive(false);
		}
	}
	
	void ClearTeam()
	{
		CloseSelect();
		
		teamIndex.Clear();
		// Loops until the grid is empty, so it depends on each DestroyMe taking the child out of
		// the grid.
		while(gridTeam.transform.childCount > 0)
		{
			gridTeam.transform.GetChild(0).GetComponent<ItemLeftTeam>().DestroyMe();
		}
		objOutTeam.SetActive(false);
	}

	private void CloseSelect()
	{
		objSelect.SetActive(false);
		curSelectName = string.Empty;
		curSelectMemberID = 0;
	}
	
	/// <summary>
	/// Ignored in quest mode. A user ID that is already indexed is logged and skipped.
	/// </summary>
	public void addTeam(TeamMemberInfo mem)
	{
		if(showType == 0)
			return;
		
		if(teamIndex.ContainsKey(mem.dwUserID))
		{
			Helper.LogError("Team Reapet Add: " +  mem.dwUserID);
			return;
		}

		ItemLeftTeam obj = UnitySingleton<PoolManager>.Instance.GetPool("ItemTeam").GetObject().GetComponent<ItemLeftTeam>();
		obj.transform.parent = gridTeam.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.InitData(mem);
		obj.name = "TeamM_" + mem.dwUserID.ToString();
		obj.gameObject.SetActive(true);
		
		teamIndex[mem.dwUserID] = obj;
		gridTeam.Reposition();
		
		SetOutBtnPos();
	}
	
	/// <summary>
	/// Removing the selected member also closes the popup. An unknown ID still relays out the grid.
	/// </summary>
	public void DelTeamMember(uint uID)
	{
		if(showType == 0)
			return;
		
		if(uID == curSelectMemberID)
		{
			CloseSelect();
		}
		if(teamIndex.ContainsKey(uID))
		{
			teamIndex[uID].DestroyMe();
			teamIndex.Remove(uID);
		}
		
		gridTeam.Reposition();
		
		SetOutBtnPos();
	}
	
	public void TeamDestroy()
	{
		if(showType == 0)
			return;
		
		ClearTeam();
	}
	
	/// <summary>
	/// Updates rows for current members and adds rows for new ones. Rows for members no longer in
	/// teamMember are not removed here.
	/// </summary>
	public void updateTeamInfo()
	{
		if(showType == 0)
			return;
		
		for(int i = 0; i < UnitySingleton<DataManager>.Instance.teamMember.Count; i++)
		{
			uint mID = UnitySingleton<DataManager>.Instance.teamMember[i].dwUserID;
			if(teamIndex.ContainsKey(mID))
			{
				teamIndex[mID].UpdateData(UnitySingleton<DataManager>.Instance.teamMember[i]);
			}
			else
			{
				addTeam(UnitySingleton<DataManager>.Instance.teamMember[i]);
				SetOutBtnPos();
			}
		}
	}
#endregion

#region MoveInOut
	/// <summary>
	/// Slides the button from x 294 to 40 and the panel from x 12 to -320. After 0.25 s it flips
	/// the arrow and marks the panel as away.
	/// </summary>
	IEnumerator moveGoIn()
	{
		tweenBtnPos.from = new Vector3(294, 137, 0);
		tweenBtnPos.to = new Vector3(40, 137, 0);
		
		tweenUIPos.from = new Vector3(12,0,0);
		tweenUIPos.to = new Vector3(-320,0,0);
		
		tweenUIPos.Reset();
		tweenBtnPos.Reset();
		
		tweenBtnPos.enabled = true;
		tweenUIPos.enabled = true;
		
		yield return new WaitForSeconds(0.25f);
		sprPos.transform.localRotation = Quaternion.Euler(0,0,180);
		bInLeft = true;
		bInLeftMove = false;
	}
	
	/// <summary>
	/// Starts both tweens from the current positions, so the panel can reverse from wherever it is.
	/// bInLeftMove blocks moveUI until the 0.25 s wait ends.
	/// </summary>
	IEnumerator moveGoOut()
	{
		bInLeftMove = true;
		
		tweenBtnPos.from = tweenBtnPos.transform.localPosition;
		tweenBtnPos.to = new Vector3(294, 137, 0);
		
		tweenUIPos.from = tweenUIPos.transform.localPosition;
		tweenUIPos.to = new Vector3(12,0,0);
		
		tweenUIPos.Reset();
		tweenBtnPos.Reset();
		
		tweenBtnPos.enabled = true;
		tweenUIPos.enabled = true;
		
		yield return new WaitForSeconds(0.25f);
		sprPos.transform.localRotation = Quaternion.identity;
		bInLeftMove = false;
		bInLeft = false;
	}
	
	
	/// <summary>
	/// Toggles the panel between away and shown; clicks during a slide-out are ignored.
	/// </summary>
	void moveUI()
	{
		if( bInLeftMove)
		{
			return;
		}
		
		if( bInLeft)
		{
			StartCoroutine(moveGoOut());
		}
		else
		{
			StartCoroutine(moveGoIn());
		}
	}
	
	/// <summary>
	/// Always slides the panel back. If team mode was showing, it also returns to quest mode and
	/// rebuilds the list.
	/// </summary>
	public void SetQuestTrackOut()
	{
		StartCoroutine(moveGoOut());
		//回归任务显示
		if(showType == 1)
		{
			showType = 0;

			checkQuest.isChecked = true;
			objOutTeam.SetActive(false);
			tabTrack.gameObject.SetActive(true);
			gridTeam.gameObject.SetActive(false);
			
			_showQuest();
		}
	}
	
	void TeamOutMove()
	{
		if (UnitySingleton<DataManager>.Instance.teamMember.Count > 0)
		{
			objOutTeam.SetActive(true);
		}
		else
		{
			objOutTeam.SetActive(false);
		}
	}

	SpringPanel panelspring;
	Vector3 stratpos;
	
	/// <summary>
	/// Points the SpringPanel back at the start position recorded in InitCompnent. Then it plays a
	/// one-time 0.3 s slide from x -500 to 16 when the mode changes.
	/// </summary>
	void PanelMove()
	{
		panelspring.target = stratpos;

		PanelPosition.from = frompos;
		PanelPosition.to = topos;
		PanelPosition.duration = 0.3f;
		PanelPosition.style = UITweener.Style.Once;

		PanelPosition.Reset ();
		PanelPosition.enabled = true;
	}
#endregion

	bool bInit = false;
	
	int CurSelectQuestID = 0;
	
	int curSelectQuestGroup = 0;
	
	GameObject TeamLeaderBtn;
	GameObject Bg;
	uint curSelectMemberID = 0;

	string curSelectName = string.Empty;

	/// <summary>
	/// Group ID, then quest ID, then row; created on the first InitCompnent.
	/// </summary>
	Dictionary<int,Dictionary<int,Item_QuestTrack>> trackIndex = null;

	TweenPosition PanelPosition;

	GameObject btnTask;
	GameObject btnDemon;
	UICheckbox chkDemon;
	
	/// <summary>
	/// Does nothing in the public arena scene. InitCompnent must run before showQuest, because the
	/// grid, the index and the pools are created there.
	/// </summary>
	public override void Show()
	{
		if(UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_ARENAPUBLIC)
			return;
		
		base.Show ();
		
		InitCompnent();
		
		tabTrack.gameObject.SetActive(true);
		gridTeam.gameObject.SetActive(false);
		
		showType = 0;
		
		curSelectMemberID = 0;
		curSelectQuestGroup = 0;
		curNotGetCount = 0;
		showQuest();
		
		checkQuest.isChecked = true;
		objOutTeam.SetActive(false);
	}
	
	public override void Hide()
	{
		CloseSelect();
		base.Hide ();
	}
	
	/// <summary>
	/// The first call caches child objects, builds the quest pool (4) and the team pool (2) from
	/// in-scene templates, and hides the templates. Every call hides both grids and the demon
	/// button and empties both indexes. Rows are not destroyed here; ClearQusetTrack later walks
	/// the grid children directly.
	/// </summary>
	void InitCompnent()
	{
		if(!bInit)
		{
			bInit = true;
			
			tweenUIPos = transform.FindChild("UIS").GetComponent<TweenPosition>();
			tweenBtnPos = transform.FindChild("Btn_Scale").GetComponent<TweenPosition>();
			sprPos = tweenBtnPos.transform.FindChild("Frame_Check").GetComponent<UISlicedSprite>();
			
			trackIndex = new Dictionary<int, Dictionary<int,Item_QuestTrack>> ();

			GameObject trackItem = transform.FindChild("UIS/Item_QuestTrack").gameObject;
			
			UnitySingleton<PoolManager>.Instance.CreatePool("Item_QuestTrack", trackItem, 4);
			
			trackItem.SetActive(false);
			
			objSelect = transform.FindChild("CheckObj").gameObject;
			
			TeamLeaderBtn = objSelect.transform.FindChild("TeamLeaderBtn").gameObject;
			Bg = objSelect.transform.FindChild("Fream/bg").gameObject;
			
			PanelPosition = transform.FindChild("UIS/Panel").GetComponent<TweenPosition>();
			// The SpringPanel is added once, and its start target is saved for PanelMove.
			panelspring = PanelPosition.gameObject.AddComponent<SpringPanel>();
			panelspring.target = PanelPosition.transform.localPosition;
			stratpos = panelspring.target;
			
			//team
			objOutTeam = transform.FindChild("UIS/ObjOutTeam").gameObject;

			tabTrack = transform.Find("UIS/Panel/Grid").GetComponent<UIGrid>();
			dragC = transform.FindChild("UIS/Panel").GetComponent<UIDragControl>();
			objTipUp = transform.FindChild("UIS/TipUp").gameObject;
			objTipDown = transform.FindChild("UIS/TipDown").gameObject;
			objTipUp.SetActive(false);
			objTipDown.SetActive(false);
			tabTrack.sorted = true;
			
			gridTeam = transform.Find("UIS/Panel/Grid_Team").GetComponent<UIGrid>();

			GameObject teamItem = transform.FindChild("UIS/ItemTeam").gameObject;
			teamItem.SetActive(false);
			UnitySingleton<PoolManager>.Instance.CreatePool("ItemTeam", teamItem, 2);
			
			
			teamIndex = new Dictionary<uint, ItemLeftTeam>();

			btnTask = transform.FindChild("UIS/btn_Check/Btn_Task").gameObject;
			btnDemon = transform.FindChild("UIS/btn_Check/BtnDemon").gameObject;
			chkDemon = btnDemon.GetComponent<UICheckbox>();
		}

		tabTrack.gameObject.SetActive(false);
		gridTeam.gameObject.SetActive(false);
		btnDemon.SetActive(false);

		trackIndex.Clear();
		teamIndex.Clear();
		
		checkQuest = transform.FindChild("UIS/btn_Check/Btn_Task").GetComponent<UICheckbox>();
	}

	/// <summary>
	/// Swaps the quest list and task button for the demon button and hides the scroll tips while
	/// demon mode is shown.
	/// </summary>
	public void ShowDemon(bool bShow)
	{
		tabTrack.gameObject.SetActive(!bShow);
		btnTask.SetActive(!bShow);
		btnDemon.SetActive(bShow);

		chkDemon.isChecked = bShow;

		objTipDown.SetActive(!bShow);
		objTipUp.SetActive(!bShow);
	}
	/// <summary>
	/// Handles clicks in this order: quest rows (by name prefix), team rows, then the button
	/// switch, which runs for every name.
	/// </summary>
	public override void OnUIEvent (string name, EUIEvent envent)
	{
		#region 任务追踪
		if(name.StartsWith("QuestTrackItem_"))
		{
			string[] strtemp = name.Split(new char[]{'_'});

			// Split fields: index 2 is the group, 3 the quest and 4 the type, as written by
			// SetQuestTrackName.
			int qID  = int.Parse(strtemp[3]);
			int gID = int.Parse(strtemp[2]);
			int qType = int.Parse(strtemp[4]);

			Quest quest = UnitySingleton<QuestManager>.Instance.GetQuestByID(qID, gID);

			// Selects the clicked row. GetTrack is assumed to find it, since the click came from
			// an indexed row.
			if(CurSelectQuestID == 0 && curSelectQuestGroup == 0)
			{
				CurSelectQuestID = qID;
				curSelectQuestGroup = gID;
				
				GetTrack(CurSelectQuestID, curSelectQuestGroup).SetCheck(true);
			}
			else 
			{
				if(CurSelectQuestID != qID || curSelectQuestGroup != gID)
				{
					CancelSelect();
					
					CurSelectQuestID = qID;
					curSelectQuestGroup = gID;
				}
				GetTrack(CurSelectQuestID, curSelectQuestGroup).SetCheck(true);
			}

			if (quest != null)
			{
				//打开任务界面
				if (UnitySingleton<QuestManager>.Instance.UIQuest(quest))
				{
					return;
				}

				// Called before FindRole so targetNum is current.
				string keyStr = getKeyQuestString(quest);

				if (quest.m_nQuestType != EQuestType.QUESTTYPE_NEW_LOOP2)
				{
				
					// Camp quests outside the world-tree scene send a type 3 teleport message.
					// Other types path to the target.
					if(quest.m_nQuestType == EQuestType.QUESTTYPE_CAMP && UnitySingleton<SceneManager>.Instance.CurSceneType != SCENETYPE.ROOM_USAGE_WORLDTREE)
					{
						MSGC2S_MISC_CHUANSONG msg = new MSGC2S_MISC_CHUANSONG();
						msg.type = 3;
						UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
					}
					else
					{
						UnitySingleton<PlayerManager>.Instance.GetMainPlayer().FindRole(
							keyStr, UnitySingleton<DataManager>.Instance.GetOldName(int.Parse(quest.m_strQuestDist)), targetNum, quest.GroupID, quest.m_nQuestID);
					}
				}
				else
				{
					// Demon quests path to the first in-progress variable. Each reached variable
					// seen before that opens the daily tasks window.
					foreach (QuestVariable var in quest.m_mQuestVariable.Values)
					{
						//进行中
						if (var.m_nFinalValue > 0 && var.m_nFinalValue != var.m_nCurrentValue)
						{
							UnitySingleton<PlayerManager>.Instance.GetMainPlayer().FindRole(
							keyStr, UnitySingleton<DataManager>.Instance.GetOldName(int.Parse(quest.m_strQuestDist)), targetNum, quest.GroupID, quest.m_nQuestID);
							
							break;
						}
						
						//已完成
						if (var.m_nFinalValue == var.m_nCurrentValue || var.m_nFinalValue == 0)
						{
							Helper.LogError("Open DailyTasksUI   m_nFinalValue" + var.m_nFinalValue + "  m_nCurrentValue" + var.m_nCurrentValue);
							UnitySingleton<UIManager>.Instance.GetDailyTasksUI().Show();
						}
						
					}
				}
			
			}
			else
			{
				// A null quest means a can-get row. Type 8 outside the world-tree scene sends the
				// same teleport message; otherwise the player paths to the quest's NPC when one is
				// found.
				if(qType == 8 && UnitySingleton<SceneManager>.Instance.CurSceneType != SCENETYPE.ROOM_USAGE_WORLDTREE)//回归跳转
				{
					MSGC2S_MISC_CHUANSONG msg = new MSGC2S_MISC_CHUANSONG();
					msg.type = 3;
					UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
				}
				else
				{
					string npcID = UnitySingleton<QuestManager>.Instance.FindQuestNpcGet(qID, gID);
					if (!string.IsNullOrEmpty(npcID))
					{
						UnitySingleton<PlayerManager>.Instance.GetMainPlayer().FindRole(
							npcID);
					}
				}
			}
		}	
		#endregion
		#region 组队
		else if(name.StartsWith("TeamM_"))
		{
			string[] strtemp = name.Split(new char[]{'_'});
			// The user ID is field 1 of "TeamM_<id>". The teamIndex indexer throws if the row is
			// no longer indexed.
			curSelectMemberID = uint.Parse(strtemp[1]);
			
			curSelectName = teamIndex[curSelectMemberID].getName();
			
			objSelect.gameObject.SetActive(true);

			// The team leader sees the leader button and a taller background.
			if ( UnitySingleton<DataManager>.Instance.teamLeaderID == 
				UnitySingleton<PlayerManager>.Instance.GetMainUserID())
			{
				TeamLeaderBtn.SetActive(true);
				Bg.transform.localScale = new Vector3(190, 375, 1);
			}
			else
			{
				TeamLeaderBtn.SetActive(false);
				Bg.transform.localScale = new Vector3(190, 260, 1);
			}
		}	
		#endregion
		#region 按钮点击
		switch(name)
		{
		case "Btn_Task":
			// Each mode button returns early if its mode is already active.
			if(showType == 0)
				return;
			showType = 0;

			objOutTeam.SetActive(false);
			
			tabTrack.gameObject.SetActive(true);
			gridTeam.gameObject.SetActive(false);
			
			_showQuest();
			PanelMove();
			break;
		case "Btn_Team":
			if(showType == 1)
				return;
			showType = 1;
			
			tabTrack.gameObject.SetActive(false);
			gridTeam.gameObject.SetActive(true);
			
			showTeam();
			PanelMove();
			TeamOutMove();
			
			// Leaving demon mode hides the demon-fight info.
			UnitySingleton<UIManager>.Instance.ShowDemonFightInfo(false);
			break;
		case "BtnDemon":
			if(showType == 2)
				return;
			showType = 2;

			objOutTeam.SetActive(false);
			gridTeam.gameObject.SetActive(false);
			tabTrack.gameObject.SetActive(false);

			UnitySingleton<UIManager>.Instance.ShowDemonFightInfo(true);

			objTipDown.SetActive(false);
			objTipUp.SetActive(false);
			break;
		case "Btm_OutTeam":
			MSGC2S_LEAVETEAM msg = new MSGC2S_LEAVETEAM();
			UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
			break;
		case "Btn_Scale":
			moveUI();
			break;
		//加好友
		case "Btn_AddFriend":
			// Asks for confirmation only when the name is not already a friend. The answer comes
			// back through OnMessageBox.
			if(!curSelectName.Equals(string.Empty))
			{
				//不在好友列表中
				if (UnitySingleton<DataManager>.Instance.GetFriend(curSelectName) == null)
				{
					string str= UnitySingleton<DataManager>.Instance.GetString(100193, curSelectName);
					UnitySingleton<UIManager>.Instance.CreateTip(false, 1, str, this);
				}
				else
				{
					UnitySingleton<UIManager>.Instance.ShowTip(0, UnitySingleton<DataManager>.Instance.GetString(120705));//"该玩家已经在你的好友列表中");
				}
			}
			break;
			//邀请家族
		case "Btn_InviteTrade":
			if(!curSelectName.Equals(string.Empty))
			{
				//未加入家族
				if (UnitySingleton<DataManager>.Instance.MyTradeInfo.unFamilyID == 0
					|| (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().myTrade.szFamilyJob !=1
					&& UnitySingleton<PlayerManager>.Instance.GetMainPlayer().myTrade.szFamilyJob !=2))
				{
					UnitySingleton<UIManager>.Instance.ShowTip(0, UnitySingleton<DataManager>.Instance.GetString(100192));//"只有家族成员才能操作");
				}
				else
				{
					MSGC2S_FAMILY_INVITE info = new MSGC2S_FAMILY_INVITE();
					info.szName = curSelectName;
					UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(info));
				}

				CloseSelect();
			}
			break;
		//查看
		case "Btn_Look":
			if (curSelectMemberID != 0)
			{
				UnitySingleton<NetManager>.Instance.CheckRoleInfo(curSelectMemberID);
			}

			CloseSelect();
			break;
		//私聊
		case "Btn_whisper":
			if(!string.IsNullOrEmpty(curSelectName))
			{
				UnitySingleton<UIManager>.Instance.ShowPrivateChat(curSelectName);
			}

			CloseSelect();
			break;
		case "Btn_CloseSelect":
		case "Btn_CancleSelect":
			CloseSelect();
			break;
		//队长移交
		case "Btn_  ChangeLeader":
			if (UnitySingleton<DataManager>.Instance.teamLeaderID == 
				UnitySingleton<PlayerManager>.Instance.GetMainUserID() &&
				curSelectMemberID != 0)
			{
				MSGC2S_CHANGELEADER info = new MSGC2S_CHANGELEADER();
				info.dwUserID = curSelectMemberID;
				UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(info));
			}
			
			CloseSelect();
			break;
			//踢人
		case "Btn_  DeleteMenber":
			if (UnitySingleton<DataManager>.Instance.teamLeaderID == 
				UnitySingleton<PlayerManager>.Instance.GetMainUserID() &&
				curSelectMemberID != 0)
			{
				MSGC2S_KICKFROMTEAM info = new MSGC2S_KICKFROMTEAM();
				info.dwUserID = curSelectMemberID;
				UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(info));
			}
			
			CloseSelect();
			break;
		}
		#endregion
	}



	/// <summary>
	/// Only OK is handled. It sends a relation-add request for the selected name, using the
	/// message-box index as the type, and then clears the name.
	/// </summary>
	public override void OnMessageBox(int index, EBtnType btnType)
	{
		switch( btnType )
		{
		case EBtnType.OK:
			{
				MSGC2S_NRELATION_ADD msg = new MSGC2S_NRELATION_ADD();
				
				msg.szName = curSelectName;
				
				msg.nType = index;
				
				UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
				
				curSelectName = string.Empty;
			}
			break;
		}
	}
}
