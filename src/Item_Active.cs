/*
 * Shows one daily activity task row, built from the SetList entry that DataManager returns for a
 * type and index. CheckQuest looks up the task's script index in the main player's playerActives
 * and stores the value in nReward. It then passes SetData a reward state: -1 when there is no
 * entry, 0 when the value is zero, 1 otherwise. SetData fills progress, colours, button, reward
 * icon and the GameObject name from config and player data. A later button click acts on the
 * stored nReward, either following the task's link or sending a claim message for curScriptIdx.
 */
using System;
using UnityEngine;

public class Item_Active : UIWindow
{
	/// <summary>
	/// Holds the children start1 to start4; SetData and ShowStar index them 0 to 3.
	/// </summary>
	GameObject[] star = new GameObject[4];
	UILabel goodsNumLabel;
	UILabel livenessLabel;
	UILabel labName;
	UISlicedSprite sprIcon;
	UISlicedSprite level;
	UISlicedSprite btnBg;
	UILabel btnLab;
	UILabel labCur;
	UICheckbox uiCheckbox;	

	GameObject objLabGet;
	GameObject btnGet;

	GoodsData goods;

	bool bInit;

	int curScriptIdx;
	/// <summary>
	/// Reward state cached by CheckQuest, where -1 means the player has no entry for this task.
	/// SetData and UpdateBtn leave it unchanged, so _OnClick uses whatever the last CheckQuest
	/// stored.
	/// </summary>
	int nReward = -1;
	/// <summary>
	/// A value of 1 means LinkTarget names an INTERFACE_TYPE member; any other value keeps
	/// LinkTarget as an NPC identifier in npcType.
	/// </summary>
	int openType;
	INTERFACE_TYPE uiType;
	string npcType;

	/// <summary>
	/// Looks up child widgets once, guarded by bInit. Each path must exist under this transform,
	/// because a missing child leads to a null reference.
	/// </summary>
	void IntiCompent()
	{
		if (bInit)
			return;
		bInit = true;

		goodsNumLabel = transform.FindChild("GoodsNumLabel").GetComponent<UILabel>();
		livenessLabel = transform.FindChild("activeLab").GetComponent<UILabel>();
		labName = transform.FindChild("NameLabel").GetComponent<UILabel>();
		btnLab = transform.FindChild("btn_Get/Label").GetComponent<UILabel>();
		btnBg = transform.FindChild("btn_Get/Background").GetComponent<UISlicedSprite>();
		sprIcon = transform.FindChild("IconSpr").GetComponent<UISlicedSprite>();
		level = transform.FindChild("Level").GetComponent<UISlicedSprite>();
		labCur = transform.FindChild("CompletLabel").GetComponent<UILabel>();
		btnGet = transform.FindChild("btn_Get").gameObject;		
		objLabGet = transform.FindChild("isGet").gameObject;

		for (int i = 0; i < 4; i++)
		{
			star[i] = transform.FindChild("start"+(i+1).ToString()).gameObject;
		}
	}

	public void CheckQuest(int type,int index)
	{
		SetList setlist = DataManager.Instance.GetSetList(type, index);

		// activeIdx parses the ScriptIdx text into an EVTLLST value, and that value's integer is
		// the key into playerActives.
		curScriptIdx = (int)setlist.activeIdx;

		if (PlayerManager.Instance.GetMainPlayer().playerActives.ContainsKey(curScriptIdx))
		{
			nReward = PlayerManager.Instance.GetMainPlayer().playerActives[curScriptIdx];
			if (nReward == 0)
			{
				SetData(type, index, 0);
			}
			else
			{
				SetData(type, index, 1);
			}
		}
		else
		{
			SetData(type, index, -1);
		}
	}
	

	public void SetData(int type,int index,int reward)
	{
		IntiCompent();

		SetList list = DataManager.Instance.GetSetList(type, index);

		if (list == null)
			return;

		for (int i = 0; i < 4; i++)
		{
			star[i].SetActive(false);
		}

		openType = list.LinkType;
		if (openType == 1)
		{
			// Enum.Parse throws if LinkTarget is not a member name or number of INTERFACE_TYPE.
			uiType = (INTERFACE_TYPE)Enum.Parse(typeof(INTERFACE_TYPE),list.LinkTarget);
		}
		else
		{
			npcType = list.LinkTarget;
		}

		livenessLabel.text = "+" + list.RewardValue.ToString();
		labName.text = DataManager.Instance.GetString(list.StringID);

		int nCur = PlayerManager.Instance.GetMainPlayer().GetIntData(list.ScriptName);
		int nTarget = list.ScriptParams;

		// Progress is capped at the target, so 700 of 600 displays as 600 of 600.
		if (nCur > nTarget)
			nCur = nTarget;

		// Targets of 60 or more are shown divided by 60 with integer division: 150 of 600 becomes
		// 2 / 10.
		if(nTarget >= 60)
		{
			labCur.text = (nCur/60).ToString() + " / " +(nTarget/60).ToString();
		}
		else
		{
			labCur.text = nCur.ToString() + " / " + nTarget.ToString();
		}

		// Because the value was clamped, any progress at or above the target turns the row green
		// and shows the isGet marker.
		if (nCur >= list.ScriptParams)
		{
			labName.color = Color.green;
			livenessLabel.color = Color.green;
			labCur.color = Color.green;
			objLabGet.SetActive(true);
		}
		else 
		{
			labName.color = Color.white;
			livenessLabel.color = Color.white;
			labCur.color = Color.white;
			objLabGet.SetActive(false);
		}

		// The reward state overrides the completion marker. States -1 and 0 hide isGet and show
		// the button with different text and sprite, while 1 hides the button and shows isGet.
		if (reward == -1)
		{
			btnGet.SetActive(true);
			btnLab.text = DataManager.Instance.GetString(115294);
			btnBg.spriteName = "Btn_02";
			objLabGet.SetActive(false);
		}
		else if (reward == 0)
		{
			btnGet.SetActive(true);
			btnLab.text = DataManager.Instance.GetString(115067);
			btnBg.spriteName = "Btn_02_1";
			objLabGet.SetActive(false);
			// The name joins the state digit, type times 100 and the index as text. Type 3 with
			// index 5 gives 0Item_Active3005, and index 12 gives 0Item_Active30012.
			gameObject.name = "0" + "Item_Active" + (type*100).ToString() + index.ToString();
		}
		else
		{
			btnGet.SetActive(false);
			objLabGet.SetActive(true);
			gameObject.name = "1" + "Item_Active" + (type*100).ToString() + index.ToString();
		}

		// Only the first Reward entry is shown, so the task needs at least one. A count of 1 hides
		// the number.
		if (list.reward[0].Count > 1)
		{
			goodsNumLabel.gameObject.SetActive(true);
			goodsNumLabel.text = list.reward[0].Count.ToString();
		}
		else
		{
			goodsNumLabel.gameObject.SetActive(false);
		}

		sprIcon.gameObject.SetActive(true);
		sprIcon.spriteName = GoodsManager.Instance.GetGoods(list.reward[0].Name).IconName;

		goods = GoodsManager.Instance.GetGoods(list.reward[0].Name);

		// Quality above 1 shows a level frame icon; quality 1 or lower hides it.
		if (goods.Quality > 1)
		{
			level.gameObject.SetActive(true);
			level.spriteName = GoodsManager.Instance.GetLevelIconName(goods.Quality);
		}
		else
		{
			level.gameObject.SetActive(false);
		}		
	}

	/// <summary>
	/// Switches the button to the state-0 look, or to the claimed look for any other value, without
	/// changing nReward or the object name.
	/// </summary>
	public void UpdateBtn(int type)
	{
		if (type == 0)
		{
			btnGet.SetActive(true);
			btnLab.text = DataManager.Instance.GetString(115067);
			btnBg.spriteName = "Btn_02_1";
			objLabGet.SetActive(false);
		}
		else
		{
			btnGet.SetActive(false);
			objLabGet.SetActive(true);
		}
	}

	public override void OnUIEvent (string name, EUIEvent envent)
	{
		switch (envent)
		{
			case EUIEvent.OnClick:
				_OnClick(name);
				break;
		}
	}

	public void _OnClick(string name)
	{
		switch(name)
		{
			case "IconSpr":
				UIManager.Instance.ShowGoodsTips(goods, ShowType.SHOW_OTHER);
				break;
			case "btn_Get":
				// With no player entry the button navigates. An interface link opens that UI and
				// hides the exercise UI when GetOpenUI returns true; an NPC link starts a search
				// only when IsTimeFindNPC allows it. Any other nReward asks the server for the
				// reward at curScriptIdx.
				if (nReward == -1)
				{
					if (openType == 1)
					{
						UIManager.Instance.OpenUI(uiType);
						if(UIManager.Instance.GetOpenUI())
							UIManager.Instance.HideUIExercise();
					}
					else if (UIManager.Instance.IsTimeFindNPC(npcType))
					{
						PlayerManager.Instance.GetMainPlayer().FindRole(npcType);
						UIManager.Instance.HideUIExercise();
					}
				}
				else
				{
					MSGC2S_REWARDVITALITY msg = new MSGC2S_REWARDVITALITY();
					msg.nScriptIdx = curScriptIdx;
					NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
				}

			break;
		}
	}

	/// <summary>
	/// num must be at most 4. star[0] sits at x -195 for even counts and -180 for odd ones, and
	/// later stars alternate right and left of it by multiples of its x scale. With num 3 and scale
	/// s, the stars sit at -180, -180+s and -180-s.
	/// </summary>
	void ShowStar(int num) {
		Vector3 pos = star[0].transform.localPosition;
		if (num % 2 == 0) {
			star[0].transform.localPosition = new Vector3(-195,pos.y,pos.z);
		} else {
			star[0].transform.localPosition = new Vector3(-180,pos.y,pos.z);
		}
		for (int i = 0; i < num; i++) {
			star[i].SetActive(true);
			if (i > 0) {
				float posX = i%2 == 0?-(i/2)*star[0].transform.localScale.x:(i/2+1)*star[0].transform.localScale.x;
				star[i].transform.localPosition = new Vector3(star[0].transform.localPosition.x+posX,pos.y,pos.z);
			}
		}
	}
}
