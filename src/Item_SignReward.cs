/*
 * Shows one day of the sign-in reward list, with up to six goods slots and a claim button.
 * InitData titles the row with the one-based day number and sets the button state from the
 * player's continuous sign count. It then fills one slot per configured reward. A click sends a
 * claim message only when the row's zero-based day equals that count minus one.
 */
using UnityEngine;

public class Item_SignReward : UIWindow
{
	bool bInit;
	GameObject[] objGoods = new GameObject[6];
	GameObject btnGet;
	GameObject isGet;
	UILabel labName;
	UISlicedSprite btn_bg;
	/// <summary>
	/// Zero-based day stored by InitData for the click check; it starts at -1.
	/// </summary>
	int curDay = -1;

	void InitCompent()
	{
		if (bInit)
			return;
		bInit = true;

		btnGet = transform.FindChild("btn_Get").gameObject;
		isGet = transform.FindChild("isGet").gameObject;
		labName = transform.FindChild("LabelName").GetComponent<UILabel>();
		btn_bg = transform.FindChild("btn_Get/Background").GetComponent<UISlicedSprite>();

		for (int i = 0; i < 6; i++)
		{
			objGoods[i] = transform.FindChild("Goods/GoodsItem"+i.ToString()).gameObject;
			objGoods[i].SetActive(false);
		}
	}

	public void InitData(int day)
	{
		InitCompent();
		curDay = day;
		labName.text = DataManager.Instance.GetString(130771,(day+1).ToString());

		// nSize must not exceed 6, since rewards are placed into slots by their position.
		int nSize = DataManager.Instance.SinginRewardInfo.rewardlist[day].dayrewardlist.Count;

		GetReward(day);

		// All slots are hidden first, so a reused row keeps no slots from an earlier day.
		for (int i = 0; i < 6; i++)
		{
			objGoods[i].SetActive(false);
		}

		for (int i = 0; i < nSize; i++)
		{
			objGoods[i].SetActive(true);
			UIDemonGoods go = objGoods[i].GetComponent<UIDemonGoods>();
			go.Init(DataManager.Instance.SinginRewardInfo.rewardlist[day].dayrewardlist[i].index, DataManager.Instance.SinginRewardInfo.rewardlist[day].dayrewardlist[i].count);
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
		case "btn_Get":
			if (curDay == PlayerManager.Instance.GetMainPlayer().m_nContinuousNewSign-1)
			{
				MSGC2S_MISC_SIGNDAYREWARD msg = new MSGC2S_MISC_SIGNDAYREWARD();
				NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
			}
			break;
		}
	}

	public void GetReward(int day)
	{
		int signDays = PlayerManager.Instance.GetMainPlayer().m_nContinuousNewSign;

		// With a sign count of 3, days 0 and 1 show as claimed and day 2 depends on the daily sign
		// flag. Day 3 onward shows the green button, but clicking it sends nothing.
		if (day < signDays - 1)
		{
			btnGet.SetActive(false);
			isGet.SetActive(true);
		}
		else if (day == signDays -1)
		{
            UpdateSign();
		}
		else
		{
			btnGet.SetActive(true);
            Helper.SetBtnSprite(btn_bg, EBTN_TYPE.BTN_GREEN, true);
			isGet.SetActive(false);
		}
	}

    /// <summary>
    /// A sign_daily value of 0 keeps the claim button available; any other value marks the day as
    /// claimed.
    /// </summary>
    public void UpdateSign()
    {
        if (PlayerManager.Instance.GetMainPlayer().GetIntData("sign_daily") == 0)
        {
            Helper.SetBtnSprite(btn_bg, EBTN_TYPE.BTN_GREEN);
            btnGet.SetActive(true);
            isGet.SetActive(false);
        }
        else
        {
            btnGet.SetActive(false);
            isGet.SetActive(true);
        }
    }
}
