/*
 * Shows the end-of-duel result panel and leaves the duel when the player confirms or a countdown
 * runs out. ShowResult fills the win/lose sprite and the honour labels, starts a countdown from
 * 10, and loads the background texture through the ShowBg coroutine. FixedUpdate steps the
 * countdown about once per second and shows it on the OK button label. At zero, or when Btn_OK is
 * pressed, SendOutDuel sends the leave message and the panel hides.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Collections;

public class UIDuelResult : UIController
{
	bool bInit = false;
	UISlicedSprite sprWin = null;

	float levelTime = 10;
	bool timego = false;
	float fTime = 1;//实际时间
	private UILabel labHonour;      //更新分数
	private UILabel labOtherHonour; //对方分数
	private UILabel labBtnTip;

	UITexture Sprite_Result;
	
	TweenRotation bgRotation;

	public void ShowResult(MSGS2C_PUBLICWAR_RESULT duelResult)
	{
		gameObject.SetActive(true);
		InitCompent();

		Sprite_Result.enabled = false;
		bgRotation.gameObject.SetActive(false);

		levelTime = 10;
		timego = true;
		// Any nonzero nResult shows the win sprite, while only a result of exactly 1 also turns on
		// the rotating background.
		sprWin.spriteName = duelResult.nResult == 0 ? "lose_pic" : "win_pic";
		labOtherHonour.text = duelResult.exhonour.ToString();
		labHonour.text = duelResult.basehonour.ToString();

		// 大背景显示
		string spBgName = string.Empty;
		switch (duelResult.nResult)
		{
			case 1:
				spBgName = "win_pic";
				bgRotation.gameObject.SetActive(true);
				bgRotation.enabled = true;
				break;
			case 0:
				spBgName = "lose_pic";
				break;
		}
        StartCoroutine(ShowBg(spBgName));
        
	}

    IEnumerator ShowBg(string str)
    {
        // Sprite_Result stays disabled until Down completes. The texture is then fetched, assigned
        // and shown, and the asset is unloaded once assigned.
        yield return StartCoroutine(UnitySingleton<AssetManager>.Instance.Down(str, AssetType.Texture));
        Texture map = UnitySingleton<AssetManager>.Instance.GetResource(str, AssetType.Texture) as Texture;
        Sprite_Result.mainTexture = map;
        map = null;
        Sprite_Result.enabled = true;
        UnitySingleton<AssetManager>.Instance.Unload(str, AssetType.Texture);
    }
	public override void OnUIEvent(string name, EUIEvent envent){
		switch (name) {
		case "Btn_OK":
			SendOutDuel();
			timego = false;
			gameObject.SetActive(false);
			break;
		}
	}

	private void SendOutDuel(){
		MSGC2S_PUBLICWAR_LEAVE msg = new MSGC2S_PUBLICWAR_LEAVE ();
		UnitySingleton<NetManager>.Instance.GetGameNet ().Send (MySerializer.Serialize (msg));
	}

	private void InitCompent(){
		if(bInit)
			return;
		bInit = true;

		labBtnTip = transform.FindChild ("Btn_OK/Label").GetComponent < UILabel>();
		sprWin = transform.FindChild ("Spr_Win").GetComponent<UISlicedSprite> ();
		labHonour  = transform.FindChild ("Label_Honour").GetComponent < UILabel>();
		labOtherHonour  = transform.FindChild ("Label_OtherHonour").GetComponent < UILabel>();
		Sprite_Result =  transform.FindChild("Fream/win").GetComponent<UITexture>();
		bgRotation = transform.FindChild ("Fream/Child").GetComponent<TweenRotation> ();
	}

	void FixedUpdate() {
		if(timego)
		{
			// fTime gates the countdown: it drains by Time.deltaTime, which inside FixedUpdate is
			// the fixed step. Once it drops below 0.01 it is bumped up by one and the rest of the
			// method runs, so levelTime moves about once per second.
			if (fTime < 0.01f) {
				fTime ++;
			} else {
				fTime -= Time.deltaTime;
				return;
			}
			// Starting from 10, the label shows (9) down to (0) over ten ticks. The eleventh tick
			// finds levelTime at 0 and leaves the duel without a button press.
			if(levelTime <= 0.01f)
			{
				timego = false;
				levelTime = 10;
				SendOutDuel ();
				gameObject.SetActive(false);
			}else
			{
				levelTime -- ;
			
				labBtnTip.text =  UnitySingleton<DataManager>.Instance.GetString (110204) + "(" + ((int)levelTime).ToString()  + ")";
			}
		}
	}
}
