/*
 * Shows a 32-slot storage window backed by the temple goods list held in DataManager. OnMsg
 * handles backpack messages from the server. One message type opens the window and one removes a
 * single item. A third carries position changes, after which the list is re-sorted and every slot
 * redrawn. Clicking a slot highlights it and opens a goods tip for occupied slots. The clear-up
 * button sends a sort request and then stays on a ten-second cooldown, counted against server time
 * in FixedUpdate.
 */
using UnityEngine;

public class UITempleStorage : UIWindow
{
	bool bInit = false;
	UILabel BoxNumLabel=null;
	static int packnum = 32;
	/// <summary>
	/// The slot array has packnum entries, filled by InitCompent from children Box_PackageItem0 to
	/// Box_PackageItem31.
	/// </summary>
	ItemStorage[] GoodsItem = new ItemStorage[packnum];
	
	UISlicedSprite ClearBg = null;
	UILabel lab = null;

	void InitCompent()
	{
		if (bInit)
			return;
		bInit = true;
		BoxNumLabel = transform.FindChild ("Label_Capacity").GetComponent < UILabel>();
		ClearBg = transform.FindChild ("Btn_ClearUp/bg").GetComponent<UISlicedSprite> ();
		lab = transform.FindChild ("Btn_ClearUp/Label").GetComponent<UILabel> ();
		for (int i=0; i!=packnum; i++) {
			
			GoodsItem[i] = transform.FindChild ("BoxPackage/Box_PackageItem"+i.ToString()).GetComponent<ItemStorage>();
			GoodsItem[i].InitCompent();
		}
		
	}
	public void OnMsg(CmdInfo cmd)
	{
		// The body is decoded once as the generic backpack message to read msgtype, then decoded
		// again as the specific message for that case.
		MSGS2C_BACKPACK msg = MySerializer.Deserialize<MSGS2C_BACKPACK> (cmd.body);
		switch (msg.msgtype) {
		case 14: //打开
			Show();
			break;
		case 5: //物品删除
			MSGS2C_REMOVEGOOD removeMSG = MySerializer.Deserialize<MSGS2C_REMOVEGOOD>(cmd.body);
			// Removals for other containers are ignored here.
			if (removeMSG.nContainerType == (uint)EClientContainer.TEMPLEFAIR_CONTAINER)
			{
				UnitySingleton<DataManager>.Instance.DeleteTempleGoods(removeMSG.nID);
				DeleteGoods(removeMSG.nID);	
				BoxNumLabel.text = UnitySingleton<DataManager>.Instance.templeStorageGoods.Count.ToString()+"/"+packnum.ToString();
			}
			break;
		case 122: //改变物品
			MSGS2C_CLEARUPPACKET updateMSG = MySerializer.Deserialize<MSGS2C_CLEARUPPACKET>(cmd.body);

			BinarySerializer serializer = new BinarySerializer(updateMSG.data);
			// The payload is a count followed by that many uint/byte pairs. C# evaluates arguments
			// left to right, so in each pair the uint is read before the byte.
			int num = serializer.ReadInt();
			for( int  i = 0; i<num; ++i)
			{
				//更改位置
				UnitySingleton<DataManager>.Instance.ChangeTemGoodsPos( serializer.ReadUInt(),serializer.ReadByte());

			}
			UnitySingleton<DataManager>.Instance.SortTemStorage();
			serializer = null;
			InitData();
			break;
		}
	}

	public override void Show ()
	{
		InitCompent ();
		// InitData runs before base.Show so the slots are filled when the window appears.
		InitData ();
		base.Show ();
	}
	void InitData()
	{
		// Each slot's InitCompent runs first. Then goods j is placed in slot j, so slot order
		// follows the order of the DataManager list after SortTemStorage.
		for (int i=0; i!=packnum; i++) 
		{
			GoodsItem[i].InitCompent();
		}
		int num = UnitySingleton<DataManager>.Instance.templeStorageGoods.Count;
		BoxNumLabel.text = num.ToString()+" / "+packnum.ToString();
		for (int j=0; j!=num; j++) 
		{
			GoodsItem[j].SetData(UnitySingleton<DataManager>.Instance.templeStorageGoods[j]);
		}
	}
	
	public override void OnUIEvent (string name, EUIEvent envent)
	{
		switch (envent) {
		case  EUIEvent.OnClick: 
			_OnClick(name);
			break;
		}
	}
	void DeleteGoods(uint goodsid)
	{
		// Before the first Show the slot array holds only nulls, so the search is skipped.
		if (!bInit)
			return;
		
		for (int i=0; i!=packnum;i++) {
			if(GoodsItem[i].GoodsID == goodsid){
				GoodsItem[i].InitCompent();
				break;
			}				
		}
	}
	
	private void _OnClick(string name)
	{
		if ( name.StartsWith("Box_PackageItem"))
		{
			name = name.Replace("Box_PackageItem","");
			// The slot index comes from the widget name, so Box_PackageItem7 gives 7. The
			// remaining digits then match none of the switch cases below.
			int nIndex = int.Parse(name);

			UnitySingleton<UIManager>.Instance.SetPublicCheck(GoodsItem[nIndex].transform);
			// A slot whose GoodsID is 0 is still highlighted but gets no tip.
			if( GoodsItem[nIndex].GoodsID !=0)
				UnitySingleton<UIManager>.Instance.ShowGoodsTips(UnitySingleton<DataManager>.Instance.GetTempleGoods(GoodsItem[nIndex].GoodsID), ShowType.SHOW_TEMPLESTORAGE);
		}
		
		switch (name) {
		case "Btn_Close":
			Hide();
			break;
		case "Btn_Get":
			{
				MSGC2S_LOTTERYPACK_GETALL msg = new MSGC2S_LOTTERYPACK_GETALL( );
				UnitySingleton<NetManager>.Instance.GetGameNet().Send( MySerializer.Serialize( msg ) );
			}
			break;
		case "Btn_ClearUp":// 整理背包
			if(!bClearUpCD)
			{
				MSGC2S_CLEARUPPACKET msg = new MSGC2S_CLEARUPPACKET( );
				msg.nType = (uint)EClientContainer.TEMPLEFAIR_CONTAINER;
				UnitySingleton<NetManager>.Instance.GetGameNet().Send( MySerializer.Serialize( msg ) );

				bClearUpCD = true;

				// CDtime stores the server time at the press. FixedUpdate divides the elapsed
				// difference by 1000 to get whole seconds.
				CDtime = (int)UnitySingleton<GameApp>.Instance.ServerTime;

				Helper.SetBtnSprite(ClearBg,EBTN_TYPE.BTN_GREEN,true);
			}
			break;
		}
	}
	
	bool bClearUpCD = false;
	int CDtime;
	float fTime = 1;//实际时间
	void FixedUpdate () {
		if (bClearUpCD)
		{
			// fTime drains by the fixed step and is bumped by one when it drops below 0.01, so the
			// cooldown check runs about once per second.
			if (fTime < 0.01f) {
				fTime ++;
			} else {
				fTime -= Time.deltaTime;
				return;
			}
			// 整理CD
			int time = ((int)UnitySingleton<GameApp>.Instance.ServerTime - CDtime) / 1000;
			if (time < 10)
			{
				lab.text = "[ff0000]"+(10 - time).ToString()+"[-]";
			}
			else
			{
				bClearUpCD = false;
				lab.text = UnitySingleton<DataManager>.Instance.GetString (100139);
				Helper.SetBtnSprite(ClearBg,EBTN_TYPE.BTN_GREEN);
			}
		}
	}
}
