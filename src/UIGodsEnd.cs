/*
 * Shows the final result screen of a run, with today's time spent and the exp and lilian reward
 * from the last table entry. SetInfo fills the screen and shows it, which closes the main UI. The
 * reward button claims the reward and declines the script prompt using the stored ID.
 */
using UnityEngine;

public class UIGodsEnd : UIWindow {


    bool bInit = false;

    UILabel expLab;
    UILabel lilianLab;
    UILabel tipLab;
    UILabel timeLab;
    int scriptID;

    void InitCompent(){

        if(bInit)
            return;

        bInit = true;

        expLab = transform.FindChild("LabelFunction/LabelExp").GetComponent<UILabel>();
        lilianLab = transform.FindChild("LabelFunction/LabelLife").GetComponent<UILabel>();
        tipLab = transform.FindChild("LabelFunction/LabelTip").GetComponent<UILabel>();
        timeLab = transform.FindChild("LabelFunction/LabelTime").GetComponent<UILabel>();

    }

    public void SetInfo(int sID){
        InitCompent();
        scriptID = sID;
        int myTime = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("GodsCemetery_Daily_Time");
        // The last entry of the table, at Count - 1, is used as the final reward.
        GodsReward goods = UnitySingleton<DataManager>.Instance.GetGodsInfo(UnitySingleton<DataManager>.Instance.godsInfo.Count-1);
        tipLab.text = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<DataManager>.Instance.godsCemtery.godsCemtery.EndDesc);
        // If no entry is found, the time and reward labels keep their previous text.
        if(goods != null){
            // Seconds become minutes, and at 60 minutes or more the hours are split out: 4000
            // seconds gives 66 minutes, shown as 1 hour 6 minutes.
            int min = myTime/60;
            if(min < 60){
                timeLab.text = min.ToString() + UnitySingleton<DataManager>.Instance.GetString(110064);
            }else{
                timeLab.text = (min/60).ToString() + UnitySingleton<DataManager>.Instance.GetString(151050) + (min%60).ToString() + UnitySingleton<DataManager>.Instance.GetString(110064);
            }
            expLab.text = goods.Exp.ToString();
            lilianLab.text = goods.Lilian.ToString();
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
                // The claim is sent before the script reply, and then the window closes.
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
        UnitySingleton<UIManager>.Instance.CloseUIMain();
		base.Show();       
	}
    
	public override void Hide()
	{
		base.Hide();
	}
}
