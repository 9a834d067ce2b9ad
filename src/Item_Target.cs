/*
 * Shows one vitality category from the config entry at position type minus 1, with its name and
 * icon and an effect that the caller switches on or off.
 */
using UnityEngine;

public class Item_Target : UIController
{		
	UILabel nameLabel;
	UISprite iconSpr;
	GameObject objReward;
	UILabel tipLabel;
	bool bInit;

	void InitCompent()
	{
		if (bInit)
			return;
		bInit = true;

		nameLabel = transform.FindChild("NameLabel").GetComponent<UILabel>();
		iconSpr = transform.FindChild("IconSpr").GetComponent<UISprite>();
		objReward = transform.FindChild("effect_Active_Tip_blue").gameObject;
		tipLabel =  transform.FindChild("TipLabel").GetComponent<UILabel>();
	}

	/// <summary>
	/// SetData must run first, since objReward is only found during InitCompent.
	/// </summary>
	public void ShowEffect(bool showEffect)
	{
		objReward.SetActive(showEffect);
	}

	public void SetData(int type,bool showEffect)
	{
		InitCompent();

		Vitality vita = DataManager.Instance.activeReward.vitalitySet.vitalist[type-1];

		nameLabel.text = DataManager.Instance.GetString(vita.StringID);
		iconSpr.spriteName = vita.Icon;

		objReward.SetActive(showEffect);

		iconSpr.MakePixelPerfect();
	}
}
