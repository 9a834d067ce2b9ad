/*
 * Shows the entry dialog for a daily dungeon run and answers a server script prompt from it. _Show
 * stores the prompt ID, and then Show looks up the labels once. Show then fills them from the main
 * player's counters and localized strings through SetData. Each button click replies to the prompt
 * with a MSGC2S_SCRIPT_MSGBOX carrying that ID, with nReturn 1 to enter or 0 to decline, and then
 * hides the window.
 */
using UnityEngine;

public class UIGodsCemtery : UIWindow {

    bool bInit = false;

    UILabel labCount;
    UILabel labToday;
    UILabel labTime;
    UILabel labEnter;
    UILabel labDesc;
    
    GameObject btnEnter;
    UISprite bgEnter;

    /// <summary>
    /// Entries left today, set by SetData; canEnter follows it.
    /// </summary>
    int count;
    int Dschedule;

    bool canEnter = true;
    /// <summary>
    /// Prompt ID set by _Show and echoed in every reply.
    /// </summary>
    int scriptID;



    void InitCompent(){

        if(bInit)
            return;

        bInit = true;

        labCount = transform.FindChild("LabelFunction/LabelNum").GetComponent<UILabel>();
        labToday = transform.FindChild("LabelFunction/LabelToday").GetComponent<UILabel>();
        labTime = transform.FindChild("LabelFunction/LabelTime").GetComponent<UILabel>();
        labDesc = transform.FindChild("Frame/LabelDesc").GetComponent<UILabel>();


        btnEnter = transform.FindChild("Button_Enter").gameObject;
        bgEnter = transform.FindChild("Button_Enter/Background").GetComponent<UISprite>();
        labEnter = btnEnter.transform.FindChild("Label").GetComponent<UILabel> ();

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
        MSGC2S_SCRIPT_MSGBOX msg = new MSGC2S_SCRIPT_MSGBOX();
        switch (name)
        {
            case "Button_Enter":
                // With no entries left, the click sends nothing and the window stays open.
                if(canEnter){
                    msg.nScriptID = scriptID;
                    msg.nReturn = 1;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                    
                    
                    Hide();
                }

                break;
            case "Button_Rank":
                // Requests relation list type 3 without a CRC, then still declines the prompt so
                // the server gets an answer.
                RelationUserListCmd myRank = new RelationUserListCmd();
                myRank.nType = 3;
                UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize(myRank));
                
                msg.nScriptID = scriptID;
                msg.nReturn = 0;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                
                
                Hide();
                break;
            case "Button_Close":
                msg.nScriptID = scriptID;
                msg.nReturn = 0;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                
                Hide();
                break;
        }
    }
    public override void Show()
    {
        // Labels must be found before SetData writes to them.
        InitCompent();

        SetData();

        base.Show();       
    }

    public void _Show(int ID)
    {
        scriptID = ID;
        Show();
    }


    public override void Hide()
    {
        base.Hide();
    }
    
    public void SetData(){
        // Daily cap; count is the cap minus the entries already used, so 1 used leaves 1.
        int maxNum = 2;
        count = maxNum - UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("GodsCemetery_Num");
        Dschedule = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("GodsCemetery_Daily_Ceng");
        // Stored in seconds: 125 is shown as 2, minute text, 5, second text. Under 60 only the
        // seconds are shown, and 0 shows a fixed string.
        int Time = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("GodsCemetery_Daily_Time");
        if(Time == 0){
            labTime.text = UnitySingleton<DataManager>.Instance.GetString(151049);
        }else{
            int min = Time/60;
            int sec = Time%60;
            if(min == 0){
                labTime.text = sec.ToString() + UnitySingleton<DataManager>.Instance.GetString(100140);
            }else{
                labTime.text = min.ToString()+UnitySingleton<DataManager>.Instance.GetString(110064) + sec.ToString() + UnitySingleton<DataManager>.Instance.GetString(100140);
            }
        }
        labCount.text = UnitySingleton<DataManager>.Instance.GetString(151015,count.ToString());
        labDesc.text = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<DataManager>.Instance.godsCemtery.godsCemtery.Desc);
        
        // Fewer than the cap left means a run was made today, so progress text is shown: 151051 at
        // zero progress, otherwise 151200 plus the progress. A full count shows 151012 and 151013
        // instead.
        if(count < maxNum){
            if(Dschedule == 0)
                labToday.text = UnitySingleton<DataManager>.Instance.GetString(151051);
            if(Dschedule !=0 )   
                labToday.text = UnitySingleton<DataManager>.Instance.GetString(151200+Dschedule);
            labEnter.text = UnitySingleton<DataManager>.Instance.GetString(151014);
        }else{
            labToday.text = UnitySingleton<DataManager>.Instance.GetString(151012);
            labEnter.text = UnitySingleton<DataManager>.Instance.GetString(151013);
        }
        
        // Zero or fewer left switches the button sprite through the true flag and blocks entry
        // through canEnter.
        if(count > 0){
            Helper.SetBtnSprite(bgEnter, EBTN_TYPE.BTN_BULE_FRAME);
            canEnter = true;
        }else{
            canEnter = false;
            Helper.SetBtnSprite(bgEnter, EBTN_TYPE.BTN_BULE_FRAME,true);
        }
    }
    
    /// <summary>
    /// Does not call InitCompent, so Show must have run at least once first.
    /// </summary>
    public void UpdateData(){
        SetData();
    }
}
