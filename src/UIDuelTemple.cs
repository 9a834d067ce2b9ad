/*
 * Runs the duel lobby window: the player's own stats, the last eight fight records, two team
 * panels, and the button that requests or cancels matchmaking. Show rebuilds all of this from the
 * main player and resets the match state through EndMate. Server messages drive the rest.
 * MateSucess switches into nType 0 or nType 1 mode and lays out both teams. FixedUpdate then
 * counts down lastTime on the label that mode uses until EndMate clears it. While nType 1 is
 * active the window refuses to close.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDuelTemple : UIWindow {
	private bool bInit= false;
	private UILabel labMyNameLv = null;
	private UILabel LvLabel = null;
	private UILabel labMyWinNum = null;
	private UILabel labMyMilitaryRank = null;
	private UILabel labCredit = null;
	private UILabel labMyFightNum = null;
	private UILabel[] labDuelInfo = null;
	private UISlicedSprite[] labDuelResult = null;
	private UIDuelTeam uiTeamOne;
	private UIDuelTeam uiTeamTwo;
	private GameObject objHelp=null;
	private GameObject objBtn = null;
	private UILabel labButtonTip = null;
	private bool bStartMate=false;

	private UILabel labStartTip = null;

	private int showType = -1;
	private bool bCanClose= true;
	private UILabel[] labFightInfo=null;
	private UISlicedSprite[] sprFightWin;
	private int lastTime;

	private float oneSecond = 1;
	public override void Show ()
	{
		base.Show ();
		InitCompent ();
		labStartTip.gameObject.SetActive (false);
		objBtn.SetActive (true);
		labButtonTip.text = UnitySingleton<DataManager>.Instance.GetString(110269);
		bStartMate = false;
		_ShowMyInfo ();
		ShowMilitaryExploits ();
		// EndMate must run after _ShowMyInfo, because it calls into the team panels, and their
		// slots are created by the InitShowTeam calls made there.
		EndMate ();
	}

	private void _ShowMyInfo(){
		Player main = UnitySingleton<PlayerManager>.Instance.GetMainPlayer ();
		labMyNameLv.text = main.DisName;
		LvLabel.text = "LV." + main.byLevel.ToString ();
		if (main.duelHonour > 0) {
			MilitaryRankInfo mil = UnitySingleton<DataManager>.Instance.GetMilitaryRankName (main.duelHonour);
			if (mil != null) {
				labMyMilitaryRank.text = UnitySingleton<DataManager>.Instance.GetString (mil.NameIndex);
			}
		} else {
			labMyMilitaryRank.text = string.Empty;
			
		}
		labCredit.text = main.duelHonour.ToString ();
		// Remaining fights are 15 minus the stored count, shown as 0 once negative. For example, 4
		// used gives 11 and 18 used gives 0.
		int nNum =  15 - UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("Public_Arena_HonourNum");
		labMyFightNum.text = nNum>0?nNum.ToString():"0";
		labMyWinNum.text = main.duelContineWinNum.ToString ();
		main = null;
		uiTeamOne.InitShowTeamOne ();
		uiTeamTwo.InitShowTeamTwo ();
	}
	public override void OnUIEvent (string name, EUIEvent envent)
	{
		switch (name) {
		case "Btn_Help":
			objHelp.SetActive(true);
			break;
		case "Btn_CloseHelp":
			objHelp.SetActive(false);
			break;
		case "Btn_Close":
			// Closing is ignored in nType 1 mode. While bStartMate is set, the remove message is
			// sent before the window hides.
			if(bCanClose){
				if(bStartMate){
					SendMate(false);
				}
				Hide();
			}
			break;
		case "Btn_StartMate":
			// bStartMate only becomes true when MateSucess reports nType 0. Until then each press
			// sends a match request; after that a press sends the remove message.
			if(bStartMate){
				SendMate(false);
			}else{
				SendMate(true);
			}
			break;
		}
	}
	
	private void SendMate(bool bMate){
		if(bMate){
			MSGC2S_PUBLICWAR_MATCH msg = new MSGC2S_PUBLICWAR_MATCH ();
			UnitySingleton<NetManager>.Instance.GetGameNet ().Send (MySerializer.Serialize (msg));
		}else{
			MSGC2S_PUBLICWAR_REMOVE msg = new MSGC2S_PUBLICWAR_REMOVE ();
			UnitySingleton<NetManager>.Instance.GetGameNet ().Send (MySerializer.Serialize (msg));
		}
	}
	private void InitCompent(){
		if(bInit)
			return;
		bInit =true;
		labMyNameLv = transform.FindChild ("Label_Name").GetComponent<UILabel> ();
		LvLabel = transform.FindChild ("Label_Lv").GetComponent<UILabel> ();
		labMyWinNum = transform.FindChild ("Label_WinNum").GetComponent<UILabel> ();
		labMyMilitaryRank = transform.FindChild ("Label_MilitaryRank").GetComponent<UILabel> ();
		labCredit = transform.FindChild ("Label_Credit").GetComponent<UILabel> ();
		labMyFightNum = transform.FindChild ("Label_FightNum").GetComponent<UILabel> ();
		labDuelInfo = new UILabel[8];
		labDuelResult = new UISlicedSprite[8];
		for (var  i = 1; i <= 8; ++i) {
			labDuelInfo[i-1] = transform.FindChild ("Grid_Info/Item_DuelInfo_"+i.ToString()+"/Label_Info").GetComponent<UILabel>();
			labDuelResult[i-1] = transform.FindChild ("Grid_Info/Item_DuelInfo_"+i.ToString()+"/Sprit_win").GetComponent<UISlicedSprite>();
		}
		objHelp = transform.FindChild ("UIHelp").gameObject;
		
		uiTeamOne=transform.FindChild ("TeamOne").GetComponent<UIDuelTeam> ();
		uiTeamTwo=transform.FindChild ("TeamTwo").GetComponent<UIDuelTeam> ();
		objBtn = transform.Find("Btn_StartMate").gameObject;
		labButtonTip = objBtn.transform.FindChild ("Label").GetComponent<UILabel> ();
		labStartTip = transform.FindChild ("Label_StartTip").GetComponent<UILabel> ();
		sprFightWin = new UISlicedSprite[8];
		labFightInfo = new UILabel[8];
		for (var i = 1; i < 9; ++i) {
			labFightInfo[i-1] = transform.FindChild("Grid_Info/Item_DuelInfo_"+i.ToString()+"/Label_Info").GetComponent<UILabel>();
			sprFightWin[i-1] =  transform.FindChild("Grid_Info/Item_DuelInfo_"+i.ToString()+"/Sprit_win").GetComponent<UISlicedSprite>();
		}
	}

	private void ShowMilitaryExploits(){
		List<DuelRecod> record = UnitySingleton<PlayerManager>.Instance.GetMainPlayer ().duelFightRecord;
		// Only eight rows exist: rows past the record count are hidden, and records past the
		// eighth are not shown.
		for (var i = 0; i < 8; ++i) {
			if(i<record.Count){
				labFightInfo[i].gameObject.SetActive(true);
				sprFightWin[i].gameObject.SetActive(true);
				// [ff0000]…[-] is NGUI colour markup that draws the 110272 string in red. The line
				// ends with the record's name and the win or lose text.
				labFightInfo[i].text =  UnitySingleton<DataManager>.Instance.GetString (110271)+
					" [ff0000]"+UnitySingleton<DataManager>.Instance.GetString (110272)+"[-] "+record[i].strName + GetWinLab(record[i].ucResult);
				sprFightWin[i].spriteName =  getWinIcon(record[i].ucResult);
			}else{
				labFightInfo[i].gameObject.SetActive(false);
				sprFightWin[i].gameObject.SetActive(false);
			}
		}
	}

	string GetWinLab(byte result)
	{
		// A result of 0 reads as a loss; every other value reads as a win, matching getWinIcon.
		return UnitySingleton<DataManager>.Instance.GetString( result == 0 ? 100211 : 100212);
	}
	
	string  getWinIcon( byte result)
	{
		return result == 0 ? "lose_icon" : "win_icon";
	}
	//匹配成功
	public void MateSucess(MSGS2C_PUBLICWAR_SUCCES mateMsg){
		lastTime = mateMsg.lefttime;
		showType = mateMsg.nType;
		// nType 0 shows the countdown on the start button and shuffles team two's middle slot.
		// nType 1 hides the button, shows the countdown in labStartTip, and blocks closing until
		// EndMate.
		if (showType == 0) {
			labButtonTip.text = UnitySingleton<DataManager>.Instance.GetString(110268)+"("+lastTime.ToString()+")";
			uiTeamTwo.ShowRandow();
			bStartMate = true;
		} else if (showType == 1) {
			labStartTip.gameObject.SetActive (true);
			labStartTip.text = lastTime.ToString ()+ UnitySingleton<DataManager>.Instance.GetString(110270);
			objBtn.SetActive (false);
			bCanClose = false;
		}
		// Players are split by the teamid of the first entry, and teamflag records whether the
		// main user is on that team. If not, the lists are swapped so the main user's team lands
		// on uiTeamOne. For teamids [5,5,9] with the main user on 9, team1 is [5,5], team2 is [9],
		// and uiTeamOne shows [9]. If the main user's id is absent, teamflag stays false and the
		// lists are swapped.
		if (mateMsg.num > 0) {
			int myteam = mateMsg.data[0].teamid;
			List<DuelTeamMember> team1 = new List<DuelTeamMember>();
			List<DuelTeamMember> team2 = new List<DuelTeamMember>();
			bool teamflag = false;
			for (int i=0;i< mateMsg.data.Length;i++){
				if(mateMsg.data[i].teamid == myteam){
					team1.Add(mateMsg.data[i]);
				}else{
					team2.Add(mateMsg.data[i]);
				}
				if(mateMsg.data[i].uid ==UnitySingleton<PlayerManager>.Instance.GetMainUserID()){
					teamflag = (mateMsg.data[i].teamid == myteam);
				}
			}
			if(teamflag){
				uiTeamOne.ShowTeamMembers(team1);
				uiTeamTwo.ShowTeamMembers(team2);
			}else{
				uiTeamOne.ShowTeamMembers(team2);
				uiTeamTwo.ShowTeamMembers(team1);
			}
		}
	}

	public override void Hide ()
	{
		base.Hide ();
	}

	/// <summary>
	/// Restores the idle state: no countdown, closing allowed, the start button visible with its
	/// idle text, and team two's middle slot back to the ??? placeholder with its head hidden.
	/// </summary>
	public void EndMate(){
		showType = -1;
		bCanClose = true;
		labButtonTip.text = UnitySingleton<DataManager>.Instance.GetString(110269);
		objBtn.SetActive (true);
		labStartTip.gameObject.SetActive (false);
		bStartMate = false;
		uiTeamTwo.EndRandomShow ();
	}

	/// <summary>
	/// Ticks lastTime down by 1 about once per second of frame time until it reaches 0, and
	/// refreshes whichever countdown label matches showType.
	/// </summary>
	void FixedUpdate() {
		if (showType != -1) {
			// Once lastTime reaches 0 the label stops changing until a new MateSucess call.
			if (lastTime <= 0) {
				return;
			}
			// oneSecond is reset to 1 after each step, so a lefttime of 5 shows 4, 3, 2, 1, 0
			// about a second apart.
			if (oneSecond <= 0.01f) {
				lastTime-=1;
				oneSecond=1.0f;
			} else {
				oneSecond -= Time.deltaTime;
				return;
			}
			if(showType ==0){
				labButtonTip.text = UnitySingleton<DataManager>.Instance.GetString(110268)+"("+lastTime.ToString()+")";
			}else if (showType == 1){
				labStartTip.text = lastTime.ToString()+UnitySingleton<DataManager>.Instance.GetString(110270);
			}
		}
	}
	public override EUIType GetUIType ()
	{
		return EUIType.UIDUEL;
	}
}
