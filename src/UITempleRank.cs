using UnityEngine;

/// <summary>
/// Ranking window: it looks up the row template and hides it on first use.
/// </summary>
public class UITempleRank : UIWindow
{
	bool bInit = false;
	GameObject objItem;
	/// <summary>
	/// Three slots of unset widget references for ranking rows.
	/// </summary>
	RecordInfo[] item = new RecordInfo[3];
	
	private void InitCompent()
	{
		if (bInit)
			return;
		bInit = true;
		objItem = transform.FindChild ("right_Frame/RankList/Grid/rItem").gameObject;
		objItem.SetActive (false);
	}
	
	public override void OnUIEvent (string name, EUIEvent envent)
	{
		switch (envent) {
		case  EUIEvent.OnClick: 
			_OnClick(name);
			break;
		}
	}
	
	private void _OnClick(string name)
	{
		switch (name) {
		case "Btn_Close":
			Hide();
			break;
		}
	}	
}

public class RecordInfo
{
	public UILabel		playerName;
	public UILabel		goodsName;
	public UILabel		desc;
	public GameObject	goods;
}
