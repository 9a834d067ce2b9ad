/*
 * Shows the reward screen between levels, with a countdown on its button. SetInfo stores the
 * script ID and the countdown, fills in the earned and next-level rewards, and rebuilds the item
 * list from a template before showing the window. FixedUpdate ticks the countdown about once per
 * second. On a click or when the countdown reaches zero, the reward claim is sent and the script
 * prompt is answered, with nReturn 0 for the click and 1 for the timeout.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGodsReward : UIWindow {

    bool bInit = false;

    UILabel rewardLab;
    UILabel expLab;
    UILabel _expLab;
    UILabel lilianLab;
    UILabel _lilianLab;
    UILabel scheduleLab;

    GameObject goods;
    UIGrid grid;

    int scriptID;

    /// <summary>
    /// Seconds left on the countdown; isbegin turns the ticking on.
    /// </summary>
    float curtime;
    int id;
    bool isbegin =false;

    /// <summary>
    /// Accumulates fixed-step time; each time it drops below 0.01, one second is taken off curtime.
    /// </summary>
    float fTime = 1f;

    /// <summary>
    /// Item clones made by the last SetInfo; they are destroyed before new ones are built so
    /// entries don't pile up.
    /// </summary>
    List<GameObject> objGoods = new List<GameObject>();

    GameObject LableDesc;

    void InitCompent(){
        if(bInit)
            return;

        bInit = true;
        
        rewardLab = transform.FindChild("Button_Reward/Label").GetComponent<UILabel>();
        expLab = transform.FindChild("LabelFunction/LabelExp").GetComponent<UILabel>();
        _expLab = transform.FindChild("LabelFunction/LabelExp_").GetComponent<UILabel>();
        lilianLab = transform.FindChild("LabelFunction/LabelLife").GetComponent<UILabel>();
        _lilianLab = transform.FindChild("LabelFunction/LabelLife_").GetComponent<UILabel>();
        scheduleLab = transform.FindChild("LabelFunction/LabelSchedule").GetComponent<UILabel>();
        // Template item; each clone is parented to the grid.
        goods = transform.FindChild("Panel/Grid/GoodsItem").gameObject;
        grid = transform.FindChild("Panel/Grid").GetComponent<UIGrid>();
        LableDesc = transform.FindChild("Frame/LabelDesc").gameObject;
    }


    public void SetInfo(int sID,int time){
        InitCompent();
        scriptID = sID;
        curtime = time*1f;
        isbegin = true;
        int level = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("GodsCemetery_Schedule")/100;
        if(level == 0)
            level = 1;
        // Only a level below the table's last index has a next level to preview. Otherwise the
        // labels keep their old text, but the countdown still starts.
        if(level < UnitySingleton<DataManager>.Instance.godsInfo.Count-1){
            // Next level's entry, shown beside the amounts earned so far, which come from player
            // data.
            GodsReward mGod = UnitySingleton<DataManager>.Instance.GetGodsInfo(level+1);
            scheduleLab.text = UnitySingleton<DataManager>.Instance.GetString(151032) + UnitySingleton<DataManager>.Instance.GetString(151059,level.ToString()) + "!";
            expLab.text = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("godcemetery_reward_exp").ToString();
            lilianLab.text = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("godcemetery_reward_lilian").ToString();
            if(mGod!=null){
                _expLab.text = mGod.Exp.ToString();
                _lilianLab.text = mGod.Lilian.ToString();
            }
            for(int i = 0;i< objGoods.Count;i++){
                Object.Destroy(objGoods[i]);
            }
            objGoods.Clear();
            // With no items, the grid stays empty and the description text is shown instead.
            if(mGod.godsGoods.Count >  0)
            {
                LableDesc.SetActive(false);
                for (int j = 0; j < mGod.godsGoods.Count; j++)
                {
                    GameObject go = (GameObject)Object.Instantiate(goods);
                    go.transform.parent = grid.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    go.GetComponent<UIDemonGoods>().Init(mGod.godsGoods[j].ID, mGod.godsGoods[j].Count);
                    // Counts are hidden on the item icons.
                    go.GetComponent<UIDemonGoods>().transform.FindChild("NumLabel").gameObject.SetActive(false);
                    objGoods.Add(go);
                }
			}
			else
			{
				LableDesc.SetActive(true);
			}   
            // Asks NGUI's grid to lay out the new children.
            grid.repositionNow = true;
            mGod = null;
        }
        

        Show();
    }

    public override void OnUIEvent(string name, EUIEvent envent)
    {
        switch (envent)
        {
            case EUIEvent.OnClick:
                _OnClick(name);
                break;

        }
    }


    void _OnClick(string name){
        switch(name){
            case "Button_Reward":
                MSGC2S_MISC_GODCENETERYREWARD msg = new MSGC2S_MISC_GODCENETERYREWARD();
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                
                MSGC2S_SCRIPT_MSGBOX msgs = new MSGC2S_SCRIPT_MSGBOX();
                msgs.nScriptID = scriptID;
                msgs.nReturn = 0;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgs));
                
                Hide();
                break;
        }
    }
	public override void Show()
	{
        InitCompent();
        UnitySingleton<UIManager>.Instance.CloseUIMain();
		base.Show();       
	}
    
	public override void Hide()
	{
		base.Hide();
	}

    /// <summary>
    /// fTime starts at 1, so the first tick waits about one second. After that fTime gains 1 and
    /// curtime drops by 1 on each tick, so SetInfo(id, 10) shows 9, 8 and so on down to 0.
    /// </summary>
    void FixedUpdate(){
        if(isbegin){
            if(fTime < 0.01f)
            {
                fTime++;
            }else{
                fTime -= Time.deltaTime;
                return;
            }
            curtime--;
            rewardLab.text = UnitySingleton<DataManager>.Instance.GetString(100255)+"(" +((int)curtime).ToString()+")";
            
            // At zero, the reward is claimed automatically and the prompt is answered with nReturn
            // 1, and the countdown stops.
            if(curtime <= 0){
                isbegin = false;
                MSGC2S_MISC_GODCENETERYREWARD msg = new MSGC2S_MISC_GODCENETERYREWARD();
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                
                MSGC2S_SCRIPT_MSGBOX msgs = new MSGC2S_SCRIPT_MSGBOX();
                msgs.nScriptID = scriptID;
                msgs.nReturn = 1;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgs));
                
                Hide();
                
            }
        }
    }
}
