/*
 * Drives one team slot of the duel screen, switching between a lock view and an info view with a
 * name, a head icon and an optional camp icon. Each Show method first runs Initcompent, which
 * looks up the child widgets once and caches them. It then fills them from a team member record,
 * from the main player, or with placeholders. ShowRandom turns on a shuffle mode that FixedUpdate
 * keeps feeding with random heads and names until EndRandomShow or another Show method clears
 * bRandshowIcon.
 */
using UnityEngine;
using System;

public class Item_DuelMember : MonoBehaviour{
	private bool bInit= false;
	private GameObject objLock = null;
	private GameObject objInfo = null;
	private UILabel labName = null;
	private UISlicedSprite sprHead = null;
	private UISlicedSprite sprCamp = null;
	private bool bRandshowIcon=false;

	/// <summary>
	/// Countdown in seconds to the next random head. ShowRandom sets 0.5 for the first change, and
	/// FixedUpdate resets it to 0.3 after each change.
	/// </summary>
	private float CheckTime = 0.3f;

	private void Initcompent(){
		if(bInit)
			return;
		bInit = true;
		objInfo = transform.FindChild ("Info").gameObject;
		objLock = transform.FindChild ("Lock").gameObject;
		labName = objInfo.transform.FindChild ("Label_Name").GetComponent<UILabel> ();
		sprHead = objInfo.transform.FindChild ("Sprit_Head").GetComponent<UISlicedSprite>();
		sprCamp = objInfo.transform.FindChild ("Sprit_Camp").GetComponent<UISlicedSprite>();
	}

	public void ShowMember(DuelTeamMember mem){
		Initcompent ();
		bRandshowIcon = false;
		bRandshowIcon = false;
		objLock.SetActive (false);
		objInfo.SetActive (true);
		labName.text = mem.szUserName;
		sprHead.gameObject.SetActive (true);
		sprHead.spriteName = MySingleton<Helper>.Instance.GetHeadIcon (mem.headid);
		// A camp of 0 hides the camp icon; any other value looks up its sprite.
		if (mem.camp == 0) {
			sprCamp.gameObject.SetActive (false);
		} else {
			sprCamp.gameObject.SetActive (true);
			sprCamp.spriteName = MySingleton<Helper>.Instance.GetCampIcon (mem.camp);
		}
	}
	
	public void ShowMain(){
		Initcompent ();
		objLock.SetActive (false);
		objInfo.SetActive (true);
		Player main= UnitySingleton<PlayerManager>.Instance.GetMainPlayer ();
		labName.text = main.DisName;
		sprHead.spriteName = MySingleton<Helper>.Instance.GetHeadIcon (main.byHead);
		sprHead.gameObject.SetActive (true);
		bRandshowIcon = false;
		if (main.m_btCamp==0) {
			sprCamp.gameObject.SetActive(false);
		}else{
			sprCamp.gameObject.SetActive (true);
			sprCamp.spriteName = MySingleton<Helper>.Instance.GetCampIcon (main.m_btCamp);
		}
	}
	public void ShowEmpty(){
		Initcompent ();
		objLock.SetActive (false);
		objInfo.SetActive (true);
		labName.text = "???";
		bRandshowIcon = false;
		sprHead.gameObject.SetActive (false);
		sprCamp.gameObject.SetActive (false);
	}
	public void ShowLock(){
		Initcompent ();
		bRandshowIcon = false;
		objLock.SetActive (true);
		objInfo.SetActive (false);
	}

	public void ShowRandom(){
		bRandshowIcon = true;
		Initcompent ();
		sprHead.gameObject.SetActive (true);
		SetHeadIcon ();
		CheckTime = 0.5f;
	}

	public void EndRandomShow(){
		bRandshowIcon = false;
		// Uses labName and sprHead directly without calling Initcompent, so a Show method must
		// have run first to cache them.
		labName.text = "???";
		sprHead.gameObject.SetActive(false);
	}

	void FixedUpdate() {
		if (bRandshowIcon) {
			if (CheckTime <= 0) {
				SetHeadIcon ();
				CheckTime = 0.3f;
			} else {
				CheckTime -= Time.deltaTime;
			}
		}
	}

	private void SetHeadIcon(){
		// Range with int arguments excludes the maximum, so randSex is 1 or 2. The head id is 0–2
		// for 1 and 100–102 for 2, and the same randSex is passed to GetName.
		byte randSex = (byte)UnityEngine.Random.Range(1, 3);
		byte headpart = 0;
		if (randSex == 1) {
			headpart = (byte)UnityEngine.Random.Range(0, 3);
		} else {
			headpart = (byte)UnityEngine.Random.Range(100, 103);
		}
		sprHead.spriteName = MySingleton<Helper>.Instance.GetHeadIcon (headpart);
		labName.text = UnitySingleton<DataManager>.Instance.GetName (randSex);
	}
}
