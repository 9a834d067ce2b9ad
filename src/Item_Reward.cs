/*
 * Fills one achievement category entry from the config entry at position type minus 1, so type 1
 * reads the first entry. After setting name, icon and tip text, it shows a highlight effect when
 * the DataManager counter for that type is above zero.
 */
using UnityEngine;

public class Item_Reward : UIController
{
	UILabel nameLabel;
	UISprite iconSpr;
	GameObject objReward;
	UILabel tipLabel;

	bool bInit;

	/// <summary>
	/// Child lookups run once, guarded by bInit.
	/// </summary>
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

	public void SetData(int type)
	{
		InitCompent();

		Achievement achv = DataManager.Instance.activeReward.achievementSet.achievement[type-1];

		nameLabel.text = DataManager.Instance.GetString(achv.StringID);
		iconSpr.spriteName = Helper.GetIconString(achv.Icon);

		objReward.gameObject.SetActive(false);

		iconSpr.MakePixelPerfect();

		tipLabel.text = DataManager.Instance.GetString(achv.stringid);

		// Types 1 to 4 map to dayNum, growUpNum, roomNum and relaxationNum in that order. Any
		// other type keeps the effect hidden by the earlier SetActive(false).
		switch(type)
		{
			case 1:
				if (DataManager.Instance.dayNum > 0)
				{
					objReward.SetActive(true);
				}
				else
				{
					objReward.SetActive(false);
				}
				break;
			case 2:
				if (DataManager.Instance.growUpNum > 0)
				{
					objReward.SetActive(true);
				}
				else
				{
					objReward.SetActive(false);
				}
				break;
			case 3:
				if (DataManager.Instance.roomNum > 0)
				{
					objReward.SetActive(true);
				}
				else
				{
					objReward.SetActive(false);
				}
				break;
			case 4:
				if (DataManager.Instance.relaxationNum > 0)
				{
					objReward.SetActive(true);
				}
				else
				{
					objReward.SetActive(false);
				}
				break;
		}
	}
}
