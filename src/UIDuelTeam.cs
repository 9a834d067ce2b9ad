/*
 * Fills one side's team panel on the duel screen: three Item_DuelMember slots plus labels for
 * record, rank, server, name and level. InitShowTeamOne puts the main player in the middle slot,
 * and InitShowTeamTwo shows question-mark placeholders. ShowTeamMembers later replaces these with
 * the matched members and takes the detail labels from the first member. One of the Init methods
 * must run before ShowTeamMembers, ShowRandow or EndRandomShow, because those use the slot array
 * built by InitCompent.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDuelTeam : MonoBehaviour{
	private bool bInit;
	private UILabel labFightResult;
	private UILabel labMilitaryRank;
	private UILabel labServerName;
	private UILabel labName;
	private UILabel labLv;
	private Item_DuelMember[] itemDual=null;
	private void InitCompent(){
		if(bInit)
			return;
		bInit = true;
		labFightResult = transform.FindChild ("Label_FightInfo").GetComponent<UILabel> ();
		labLv = transform.FindChild ("Label_Lv").GetComponent<UILabel> ();
		labMilitaryRank = transform.FindChild ("Label_MilitaryRank").GetComponent<UILabel> ();
		labServerName = transform.FindChild ("Label_Servis").GetComponent<UILabel> ();
		labName = transform.FindChild ("Label_Name").GetComponent<UILabel> ();
		itemDual = new Item_DuelMember[3];
		// Children Item_PlayerInfo1 to Item_PlayerInfo3 are stored at indexes 0 to 2. Index 1 is
		// the middle slot, used alone for a single-player team.
		for (var i = 1; i <= 3; ++i) {
			itemDual[i-1] = transform.FindChild ("Item_PlayerInfo"+i.ToString()).GetComponent<Item_DuelMember>();
		}
	}

	private void showDetail(DuelTeamMember info){
		int total = info.winvalue + info.failvalue;
		int rate = 0;
		if (total != 0) {
			// The win rate is truncated to a whole percent: 2 wins and 1 loss give 66. With no
			// fights the total is 0, so the rate stays 0 and no division happens.
			rate = (int)((1.0f * info.winvalue / total) * 100);
		}
		labFightResult.text = total.ToString () + UnitySingleton<DataManager>.Instance.GetString(110267) 
			+ " " + info.winvalue.ToString () + UnitySingleton<DataManager>.Instance.GetString(110266) + " " + rate.ToString() + "%";
		if (info.honour > 0) {
			MilitaryRankInfo mil = UnitySingleton<DataManager>.Instance.GetMilitaryRankName (info.honour);
			// If no rank is found for the honour, the label keeps its previous text.
			if (mil != null) {
				labMilitaryRank.text = UnitySingleton<DataManager>.Instance.GetString (mil.NameIndex);
			}
		} else {
			labMilitaryRank.text = string.Empty;		
		}
		labServerName.text = info.szServerName;
		labName.text = info.szUserName;
		labLv.text = info.level.ToString ();
	}

	private void showMainP(){
		Player info = UnitySingleton<PlayerManager>.Instance.GetMainPlayer ();
		int total = info.duelWinNum + info.duelFailNum;
		int rate = 0;
		if (total != 0) {
			rate = (int)((1.0f * info.duelWinNum / total) * 100);
		}
		labFightResult.text = total.ToString () + UnitySingleton<DataManager>.Instance.GetString(110267) 
			+ " " + info.duelWinNum.ToString () + UnitySingleton<DataManager>.Instance.GetString(110266) + " " + rate.ToString() + "%";
		if (info.duelHonour > 0) {
			MilitaryRankInfo mil = UnitySingleton<DataManager>.Instance.GetMilitaryRankName (info.duelHonour);
			if (mil != null) {
				labMilitaryRank.text = UnitySingleton<DataManager>.Instance.GetString (mil.NameIndex);
			}
		} else {
			labMilitaryRank.text = string.Empty;		
		}
		// The main player's server name comes from the server chosen in GameApp, not from a member
		// record.
		labServerName.text = UnitySingleton<GameApp>.Instance.CurChoseServerName;
		labName.text = info.DisName;
		labLv.text = info.byLevel.ToString ();
		info = null;
	}

	public void EndRandomShow()
	{
		itemDual[1].EndRandomShow ();
	}

	//显示队伍成员
	public void ShowTeamMembers(List<DuelTeamMember> member){
		// A single member goes in the middle slot with both sides locked. Two or more fill slots
		// from index 0 in order, and a pair leaves the last slot locked. An empty list changes
		// nothing.
		if (member.Count == 1) {
			itemDual[0].ShowLock ();
			itemDual[2].ShowLock();
			itemDual[1].ShowMember(member[0]);
			showDetail(member[0]);
		} else if (member.Count > 1) {
			showDetail(member[0]);
			for(int i= 0;i<member.Count;i++){
				itemDual[i].ShowMember(member[i]);
			}
			if (member.Count==2){
				itemDual[2].ShowLock();
			}
		}
	}

	public void ShowRandow(){
		itemDual[1].ShowRandom ();
	}
	//自己的队伍 页面初始化
	public void InitShowTeamOne(){
		InitCompent ();
		itemDual[0].ShowLock ();
		itemDual[2].ShowLock();
		showMainP();
		itemDual[1].ShowMain();
	}
	//对手的队伍 页面初始化
	public void InitShowTeamTwo(){
		InitCompent ();
		itemDual[0].ShowLock ();
		itemDual[2].ShowLock();
		itemDual[1].ShowEmpty();
		ShowDetailEmpty ();
	}

	private void ShowDetailEmpty(){
		labFightResult.text = "???";
		labMilitaryRank.text = "???";
		labServerName.text = "???";
		labName.text = "???";
		labLv.text = "???";
	}
}
