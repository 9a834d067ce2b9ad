/*
 * Shows the reward preview of the current level in a panel that slides off to the side and back.
 * Show fills the labels through SetInfo and resets the panel to its visible state. A Btn_Postion
 * click calls SEffect, which tweens the frame between its two positions.
 */
using UnityEngine;

public class UIGodsInfo : UIWindow {
    bool bInit;
    /// <summary>
    /// True while the frame sits at its visible position.
    /// </summary>
    bool isShow = true;

    UILabel expLab;
    UILabel lilianLab;

    TweenPosition tp;
    GameObject btn;

    void InitCompent(){
        if(bInit)
            return;
        expLab = transform.FindChild ("Frame/LabExp").GetComponent<UILabel> ();
        lilianLab = transform.FindChild ("Frame/LabLife").GetComponent<UILabel> ();
        tp = transform.FindChild ("Frame").GetComponent<TweenPosition> ();
        btn = transform.FindChild ("Btn_Postion").gameObject;
    }

    /// <summary>
    /// A half-second one-shot tween from the frame's current position goes to x 500 when the frame
    /// is visible and back to 0 when it is hidden. isShow flips at once.
    /// </summary>
    public void  SEffect(){
        tp.from = tp.transform.localPosition;
        tp.duration = 0.5f;
        tp.style = UITweener.Style.Once;
        if (isShow) {
            tp.to = new Vector3 (500, 0, 0);
            isShow = false;
        } else {
            tp.to = new Vector3 (0, 0 , 0);
            isShow = true;

        }
            
        tp.Reset ();
        tp.enabled = true;
    }

    /// <summary>
    /// Turns the button to match the frame's side: the 180 value when hidden, 0 when shown.
    /// </summary>
    void ShowEnd(){
        if(!isShow){
            btn.transform.localRotation = new Quaternion(0,0,180,0);
        }else{
            btn.transform.localRotation = new Quaternion(0,0,0,0);
        }
    }

    public override void Show(){
        // SetInfo runs first because it looks up tp and btn, which InitShow uses.
        SetInfo ();
        InitShow();

        base.Show ();
    }

    void InitShow() {
        isShow = true;
        tp.enabled = false;
        tp.transform.localPosition = Vector3.zero;
        btn.transform.localRotation = new Quaternion(0,0,0,0);
    }

    public void SetInfo(){
        InitCompent();
        int level = 0;
        // A zero schedule counts as level 1; otherwise the level is the schedule divided by 100,
        // so 250 gives 2.
        if(UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("GodsCemetery_Schedule") == 0)
            level = 1;
        else
            level = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("GodsCemetery_Schedule")/100;
        if(UnitySingleton<DataManager>.Instance.GetGodsInfo(level) !=null){
            expLab.text = UnitySingleton<DataManager>.Instance.GetGodsInfo(level).Exp.ToString();
            lilianLab.text = UnitySingleton<DataManager>.Instance.GetGodsInfo(level).Lilian.ToString();
        }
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
            case "Btn_Postion":
                SEffect();
                break;
        }
    }

}
