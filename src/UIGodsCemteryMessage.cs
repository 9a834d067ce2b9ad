/*
 * Drives the in-dungeon side panel, which shows level, required power, kill count and reward
 * preview, and holds a buff shop and a slide toggle. Show fills the panel once through InitData
 * and brings up the attached timer and buff objects; Hide takes them down again. Server dialog
 * messages arrive through UpdateData, which refreshes either the level or the monster count. The
 * buff popup reads the buff level from player data in UpdateBuff, which also sets the gem cost
 * that BuffUp checks before it sends a purchase request.
 */
using UnityEngine;

public class UIGodsCemteryMessage : UIWindow {

    bool bInit = false;
    bool isShowInfo  =true;

    UILabel labGem;
    UILabel labATK;
    UILabel labBuff;
    UILabel labHP;
    UILabel labCT;
    UILabel labPenetrate;
    UILabel labLvl;
    UILabel labPow;
    UILabel labMonsterNum;

    UILabel expLab;
    UILabel lilianLab;
    UILabel labtip;
    
    GameObject objBtn;
    GameObject uiDes;
    /// <summary>
    /// Timer object shown and hidden together with this panel; if it is missing, that is only
    /// logged.
    /// </summary>
    public GameObject showTime;
    /// <summary>
    /// Optional buff popup. Every use checks it for null, and InitBuff skips its label lookups when
    /// it is absent.
    /// </summary>
    public GameObject uiBuff;

    /// <summary>
    /// Buff level and its gem cost, as last computed by UpdateBuff.
    /// </summary>
    int buffLevel;
    int gemNum;

    /// <summary>
    /// Side the panel was last slid to; Btn_Info flips it and ShowEnd turns the arrow to match.
    /// </summary>
    bool isLeft;
    UISlicedSprite btnUp;
    TweenPosition tweenP;

    void InitCompent(){
        if(bInit)
            return;

        bInit = true;

        labPow = transform.FindChild("Frame/Label_Pow").GetComponent<UILabel>();
        labLvl = transform.FindChild("LabelFunction/Label_Lvl").GetComponent<UILabel>();
        expLab = transform.FindChild("LabelFunction/LabExp").GetComponent<UILabel>();
        lilianLab = transform.FindChild("LabelFunction/LabLife").GetComponent<UILabel>();
        labMonsterNum = transform.FindChild("LabelFunction/Label_MonsterNum").GetComponent<UILabel>();
        

        objBtn = transform.FindChild("Btn_Info/bg").gameObject;
        
        btnUp = transform.FindChild("Button_Up/bg").GetComponent<UISlicedSprite>();

        tweenP = gameObject.GetComponent<TweenPosition>();

        // When the tween ends, NGUI calls ShowEnd on this object, so the arrow rotation follows
        // the new side.
        tweenP.eventReceiver = transform.gameObject;
        tweenP.callWhenFinished = "ShowEnd";
        InitBuff();
    }


    public void InitBuff()
    {
        if (uiBuff == null)
            return;
        Transform mTrans = uiBuff.transform;
        uiDes = mTrans.FindChild("UIHelp").gameObject;
        labATK   = mTrans.FindChild("UIBUFF/Label_ATK").GetComponent<UILabel>();
        labBuff   = mTrans.FindChild("UIBUFF/Label_Buff").GetComponent<UILabel>();
        labHP   = mTrans.FindChild("UIBUFF/Label_HP").GetComponent<UILabel>();
        labCT   = mTrans.FindChild("UIBUFF/Label_CT").GetComponent<UILabel>();
        labPenetrate   = mTrans.FindChild("UIBUFF/Label_Penetrate").GetComponent<UILabel>();
        labGem   = mTrans.FindChild("UIBUFF/Label_Gem").GetComponent<UILabel>();
        labtip   = mTrans.FindChild("UIBUFF/Lab_tip").GetComponent<UILabel>();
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

    public void _OnClick(string name)
    {
        // Labels and the tween are looked up on first use, since a click can arrive before Show.
        InitCompent();
        switch(name){
            case "Button_Help":
                uiDes.SetActive(true);
                break;
            case "Btn_CloseHelp":
                uiDes.SetActive(false);
                break;
            case "Button_Up":
                // Level 10 is the buff cap. Below it a purchase is tried; at it the popup is
                // closed and tip 151065 is shown.
                if(UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("godcemetery_buff_level") < 10)
                    BuffUp();
                else{
                    if(uiBuff!=null)
                        uiBuff.transform.FindChild("UIBUFF").gameObject.SetActive(false);
                    UnitySingleton<UIManager>.Instance.CreateTip(true,151065);
                }
                break;
            case "Btn_Close":
                if(uiBuff!=null)
                    uiBuff.transform.FindChild("UIBUFF").gameObject.SetActive(false);
                break;
            case "Button_Buff":
                if(uiBuff!=null){
                    uiBuff.transform.FindChild("UIBUFF").gameObject.SetActive(true);
                    UpdateBuff();
                }
                break;
            case "Btn_Info":
                // Starting from the current position lets a click during a running slide reverse
                // it smoothly. Reset followed by enable replays the tween toward the other side.
                tweenP.from = this.transform.localPosition;
                if(isLeft == true){
                    tweenP.to = new Vector3(154, 25, 900);
                    isLeft = false;
                }else{
                    tweenP.to = new Vector3(-158, 25, 900);
                    isLeft = true;
                }

                tweenP.Reset();
                tweenP.enabled = true;
                break;
        }
    }

    public void BuffUp(){
        // gemNum is the cost set by the last UpdateBuff, which runs when the buff popup is opened.
        // The server carries out the actual purchase.
        if(UnitySingleton<PlayerManager>.Instance.GetMainPlayer().pGem >= gemNum){
            MSGC2S_MISC_GODCENETERYBUFFBUY buffMsg = new MSGC2S_MISC_GODCENETERYBUFFBUY();
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(buffMsg));
        }else{
            UnitySingleton<UIManager>.Instance.GemNotEnough();
        }
    }
	public override void Show()
	{
        InitCompent();
        // Skipped while the window is already shown, so repeated Show calls don't reset the panel
        // or restart the timer.
        if (!showWindow)
        {
            InitData();
            if (showTime != null)
            {
                showTime.transform.GetComponent<ShowTime>().Show();
            }
            else
            {
                Helper.LogError("not find the UIshowTime");
            }
            if (uiBuff != null)
            {
                uiBuff.SetActive(true);
            }
            base.Show();
        }
	}
    

	public override void Hide()
	{
        if(showTime != null)
        {
            showTime.transform.GetComponent<ShowTime>().Hide();
        }
        else
        {
            Helper.LogError("not find the UIshowTime");
        }
        if (uiBuff != null)
        {
            uiBuff.SetActive(false);
        }
		base.Hide();
	}
    
    public void InitData(){
        
        // The schedule holds the level times 100, so 350 gives level 3; values under 100 count as
        // level 1.
        int level = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("GodsCemetery_Schedule")/100;
        if(level == 0)
            level = 1;
        // On level 1 the panel starts on the right, with isLeft false, so the first Btn_Info click
        // slides it left.
        if(level  == 1 ){
            transform.localPosition = new Vector3(154, 25, 900);
            objBtn.transform.localRotation = new Quaternion(0, 0, 180, 0);
            isLeft = false;
        }
        
        labLvl.text = UnitySingleton<DataManager>.Instance.GetString(151059,level.ToString());
        int power = 0; 
        // A level with no table entry leaves the requirement at 0 and keeps the old exp and lilian
        // texts.
        if(UnitySingleton<DataManager>.Instance.GetGodsInfo(level) != null)
            power = UnitySingleton<DataManager>.Instance.GetGodsInfo(level).power;
        // NGUI color tags: red when the player's power is below the requirement, green otherwise;
        // [-] ends the color.
        if(UnitySingleton<PlayerManager>.Instance.GetMainPlayer().PowerValue < power){
            labPow.text = "[ff0000]" + power.ToString() + "[-]";
        }else{
            labPow.text = "[1eff00]" + power.ToString() + "[-]";
        }
        // Kill count restarts at 0 each time the data is reloaded; UpdateData sets it later.
        labMonsterNum.text = "0";
        if (UnitySingleton<DataManager>.Instance.GetGodsInfo(level) != null)
        {
            expLab.text = UnitySingleton<DataManager>.Instance.GetGodsInfo(level).Exp.ToString();
            lilianLab.text = UnitySingleton<DataManager>.Instance.GetGodsInfo(level).Lilian.ToString();
        }
    }

    public void ShowEnd(){
        if(isLeft)
            objBtn.transform.localRotation = new Quaternion(0, 0, 0, 0);
        else
            objBtn.transform.localRotation = new Quaternion(0, 0, 180, 0);
    }
    public void UpdateData(MSGS2C_SHOWREGIONRECOUNTDIALOG msg){
        InitCompent();
        // ID 10 means a level change: the new level is announced as a map tip and the panel is
        // reloaded. IDs 11 and 12 carry the kill count as text.
        switch(msg.internalid){
            case 10:
                int level = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("GodsCemetery_Schedule")/100;
                if(level == 0)
                    level = 1;
                labLvl.text = UnitySingleton<DataManager>.Instance.GetString(151059,level.ToString());
                UnitySingleton<UIManager>.Instance.ShowMapTip(UnitySingleton<DataManager>.Instance.GetString(151024) + " " + labLvl.text);
                InitData();
                break;
                case 11:
                case 12:
                labMonsterNum.text = msg.strParams;
                break;
        }
    }



    public void UpdateBuff(){
        buffLevel = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("godcemetery_buff_level");
        // Cost grows with the square of the next level: level 2 costs 3*3*10 = 90 gems, and level
        // 9 costs 1000.
        gemNum = (buffLevel+1)*(buffLevel+1)*10;
        BuffData buffData = UnitySingleton<DataManager>.Instance.GetBuffData(UnitySingleton<DataManager>.Instance.godsCemtery.godsCemtery.buff);
        BuffLevel blevel = buffData.GetLevel(buffLevel);
        

        labBuff.text = "LV."+buffLevel.ToString();
        // Buff values are fractions shown as rounded percentages: 0.156 becomes 15.6 + 0.5 = 16.1,
        // which is cut to 16%.
        labATK.text = (int)(blevel.GetValue(BuffTYPE.BUFF_PRO_PHYATKPROP)*100+0.5f)+"%";
        labHP.text = (int)(blevel.GetValue(BuffTYPE.BUFF_PRO_MAXHPPROP)*100+0.5f)+"%";
        labCT.text = (int)(blevel.GetValue(BuffTYPE.BUFF_PRO_CTVALUEPROP)*100+0.5f)+"%";
        labPenetrate.text = (int)(blevel.GetValue(BuffTYPE.BUFF_PRO_PENPROP)*100+0.5f)+"%";
        labGem.text = gemNum.ToString();
        labtip.text = UnitySingleton<DataManager>.Instance.GetString(155033);
        labGem.gameObject.SetActive(true);
        uiBuff.transform.FindChild("UIBUFF/Icon").gameObject.SetActive(true);
        // At the cap there is nothing more to buy, so the cost label and icon are hidden and tip
        // 155034 replaces 155033.
        if(buffLevel == 10){
            labtip.text = UnitySingleton<DataManager>.Instance.GetString(155034);
            labGem.gameObject.SetActive(false);
            uiBuff.transform.FindChild("UIBUFF/Icon").gameObject.SetActive(false);
        }
    }

}
