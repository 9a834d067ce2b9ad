/*
 * Shows the system settings window, copies the locally stored settings into its widgets and writes
 * each change back to LocalSetting.SysSetting; Hide saves them with SaveSysSetting. Most toggles
 * change only local values, but CR sends hotkey slot 17 to the server and BtnToSave sends an
 * escape request. Show computes a save cooldown, and Update counts it down once per second on the
 * save button label. The window also holds the feedback panel as a child and forwards its server
 * result to it, and returning to login goes through a confirmation tip answered in OnMessageBox.
 */
using ProtoBuf;
using UnityEngine;

/// <summary>
///     系统设置界面
/// </summary>
public class UISystemSetting : UIWindow
{
    /// <summary>
    /// Starts true so that the first frame without a cooldown still writes the ready text once;
    /// afterwards it keeps Update from rewriting that text every frame.
    /// </summary>
    private bool bSetCD = true; //是否设置

    private UICheckbox closeflux;
    private UICheckbox closeLight;
    private UICheckbox closeMusic;
    private UILabel btnToSave;
    private UICheckbox hideHeadShow;

    private UICheckbox hideNotFriend;
    private UICheckbox hideOtherCamp;
    private UICheckbox hideOtherEffect;
    private UICheckbox hideSameCamp;
    private UICheckbox hideSameFamily;
    private long lastCD;
    private UISlider maxShowNum;
    private UILabel maxShowNumLab;
    private UICheckbox quality1;
    private UICheckbox quality2;
    private UICheckbox quality3;
    private float tempTime;
    private UIFeedBack uifeedback;

    /// <summary>
    /// Runs on every Show with no guard, so every widget is looked up again each time the window
    /// opens.
    /// </summary>
    private void Init()
    {
        hideOtherCamp = transform.FindChild("HOC").GetComponent<UICheckbox>();
        hideSameCamp = transform.FindChild("HSC").GetComponent<UICheckbox>();
        hideSameFamily = transform.FindChild("HSF").GetComponent<UICheckbox>();
        hideNotFriend = transform.FindChild("HNF").GetComponent<UICheckbox>();
        hideHeadShow = transform.FindChild("HHS").GetComponent<UICheckbox>();
        hideOtherEffect = transform.FindChild("HOE").GetComponent<UICheckbox>();

        closeMusic = transform.FindChild("CM").GetComponent<UICheckbox>();
        closeLight = transform.FindChild("CL").GetComponent<UICheckbox>();
        closeflux = transform.FindChild("CR").GetComponent<UICheckbox>();

        maxShowNum = transform.FindChild("MSN").GetComponent<UISlider>();
        maxShowNumLab = transform.Find("MSN/Label").GetComponent<UILabel>();

        quality1 = transform.Find("Quality/Q1").GetComponent<UICheckbox>();
        quality2 = transform.Find("Quality/Q2").GetComponent<UICheckbox>();
        quality3 = transform.Find("Quality/Q3").GetComponent<UICheckbox>();

        btnToSave = transform.Find("BtnToSave/label").GetComponent<UILabel>();

        uifeedback = transform.FindChild("UIFeedBack").GetComponent<UIFeedBack>();
    }

    public override void Show()
    {
        Init();
        base.Show();
        hideOtherCamp.isChecked = LocalSetting.SysSetting.HideOtherCamp;
        hideSameCamp.isChecked = LocalSetting.SysSetting.HideSameCamp;
        hideSameFamily.isChecked = LocalSetting.SysSetting.HideSameFamily;
        hideNotFriend.isChecked = LocalSetting.SysSetting.HideNotFriend;
        hideHeadShow.isChecked = LocalSetting.SysSetting.HideHeadShow;
        hideOtherEffect.isChecked = LocalSetting.SysSetting.HideOtherEffect;

        closeMusic.isChecked = LocalSetting.SysSetting.CloseMusic;
        closeLight.isChecked = LocalSetting.SysSetting.OffLight;

        maxShowNumLab.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100242),
                                           LocalSetting.SysSetting.MaxShowNum);
        // The slider spans 0 to 20 shown items, so a stored 10 gives 0.5; _OnChangeNum applies the
        // inverse.
        maxShowNum.sliderValue = LocalSetting.SysSetting.MaxShowNum / 20f;
        // The CR box reflects the server-held hotkey slot 17 and is ticked only when that slot is
        // exactly 1.
        if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().HotKey[17] == 1u)
        {
            closeflux.isChecked = true;
        }
        else
        {
            closeflux.isChecked = false;
        }
        // Stored quality 0, 1 and 3 select Q1, Q2 and Q3; any other value selects no box.
        switch (LocalSetting.SysSetting.Quality)
        {
            case 0:
                quality1.NeedSetTrue = true;
                break;
            case 1:
                quality2.NeedSetTrue = true;
                break;
            case 3:
                quality3.NeedSetTrue = true;
                break;
        }
        // ServerTime is divided by 1000 before the subtraction, so lastSettingTime 5000 and
        // ServerTime 4,940,000 give a cooldown of 60 on the button.
        lastCD = LocalSetting.SysSetting.lastSettingTime - (long)(UnitySingleton<GameApp>.Instance.ServerTime / 1000ul);
        if (lastCD > 0)
        {
            btnToSave.text = MySingleton<Helper>.Instance.SetLastTimeShow((int)lastCD, 2);
        }
        else
        {
            btnToSave.text = UnitySingleton<DataManager>.Instance.GetString(100245);
        }
    }

    public override void Hide()
    {
        // Closing through Hide always saves, so the toggle changes stored in SysSetting persist.
        LocalSetting.SaveSysSetting();

        base.Hide();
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

    private void _OnClick(string name)
    {
        switch (name)
        {
            case "BtnClose":
                Hide();
                // CheckShieldState is called only after Hide has already saved the settings.
                UnitySingleton<UIManager>.Instance.CheckShieldState();
                break;
            case "BtnToLogin":
                // The tip is tagged with 100392 and this window as its handler, so the answer
                // comes back to OnMessageBox with that index.
                UnitySingleton<UIManager>.Instance.CreateTip(false, 100392,
                    UnitySingleton<DataManager>.Instance.GetString(100392), this);
                break;
            case "BtnToSave":
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_ESCAPESYSSETTING>();
                break;

            //战斗设置
            case "HOC":
                // Each combat toggle stores its bool and also passes it to SetSystemSetValue under
                // a fixed index: HOC 0, HSC 1, HSF 2, HNF 3, HHS 4 and HOE 5.
                LocalSetting.SysSetting.HideOtherCamp = hideOtherCamp.isChecked;
                LocalSetting.SysSetting.SetSystemSetValue(0, hideOtherCamp.isChecked);
                break;

            case "HSC":
                LocalSetting.SysSetting.HideSameCamp = hideSameCamp.isChecked;
                LocalSetting.SysSetting.SetSystemSetValue(1, hideSameCamp.isChecked);
                break;

            case "HSF":
                LocalSetting.SysSetting.HideSameFamily = hideSameFamily.isChecked;
                LocalSetting.SysSetting.SetSystemSetValue(2, hideSameFamily.isChecked);
                break;

            case "HHS":
                LocalSetting.SysSetting.HideHeadShow = hideHeadShow.isChecked;
                LocalSetting.SysSetting.SetSystemSetValue(4, hideHeadShow.isChecked);
                break;


            case "HNF":
                LocalSetting.SysSetting.HideNotFriend = hideNotFriend.isChecked;
                LocalSetting.SysSetting.SetSystemSetValue(3, hideNotFriend.isChecked);
                break;

            case "HOE":
                LocalSetting.SysSetting.HideOtherEffect = hideOtherEffect.isChecked;
                LocalSetting.SysSetting.SetSystemSetValue(5, hideOtherEffect.isChecked);
                break;

            // Music and light change only the local values that Hide saves.
            case "CM":
                LocalSetting.SysSetting.CloseMusic = closeMusic.isChecked;
                break;

            case "Q1":
                LocalSetting.SysSetting.Quality = 0;
                break;

            case "Q2":
                LocalSetting.SysSetting.Quality = 1;
                break;

            // Q3 stores 3, not 2, matching the value Show reads back for that box.
            case "Q3":
                LocalSetting.SysSetting.Quality = 3;
                break;

            case "CL":
                LocalSetting.SysSetting.OffLight = closeLight.isChecked;
                break;

            case "CR":
                // The new state goes to the server as 1 or 0 for slot 17; the local HotKey array
                // is not updated here.
                var info = new MSGC2S_SETHOTKEY();
                info.ucIndex = 17;
                info.unKeyVal = (uint)(closeflux.isChecked ? 1 : 0);
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(info));
                break;

            case "BtnUpLog":
                Hide();
                UnitySingleton<UIManager>.Instance.ShowUINotice();
                break;

            case "BtnGM":
                uifeedback.Show();
                break;
        }
    }

    /// <summary>
    /// Converts the slider fraction back to a count, e.g. 0.5 times 20 gives 10, casts it to byte
    /// and refreshes the label.
    /// </summary>
    private void _OnChangeNum(float value)
    {
        LocalSetting.SysSetting.MaxShowNum = (byte)Helper.DoubleToInt(value * 20);
        maxShowNumLab.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100242),
                                           LocalSetting.SysSetting.MaxShowNum);
    }

    private void Update()
    {
        if ((lastCD > 0))
        {
            bSetCD = true;
            // Time is accumulated and one second subtracted at a time, so the fraction past each
            // whole second carries over.
            tempTime += Time.deltaTime;

            if (tempTime >= 1)
            {
                tempTime -= 1;
                lastCD--;
                btnToSave.text = MySingleton<Helper>.Instance.SetLastTimeShow((int)lastCD, 2);
            }
        }
        else
        {
            if (bSetCD)
            {
                btnToSave.text = UnitySingleton<DataManager>.Instance.GetString(100245);
            }
            bSetCD = false;
        }
    }

    public override EUIType GetUIType()
    {
        return EUIType.UISYSTEMSETTING;
    }

    /// <summary>
    /// Only OK on the tip with index 100392 acts. Both branches hide every window and return to
    /// login, and when a platform is present the SDK is also told to quit.
    /// </summary>
    public override void OnMessageBox(int index, EBtnType btnType)
    {
        switch (btnType)
        {
            case EBtnType.OK:
                if (index == 100392)
                {
                    if (SDKManager.NoPlatform())
                    {
                        UnitySingleton<UIManager>.Instance.HideAll();
                        UnitySingleton<GameApp>.Instance.ReturnLogin();
                    }
                    else
                    {
                        UnitySingleton<UIManager>.Instance.HideAll();
                        UnitySingleton<GameApp>.Instance.ReturnLogin();
                        SDKManager.Quit();
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Forwards the server's reply for a sent suggestion to the embedded feedback panel.
    /// </summary>
    public void SendResult(EventLogSuggestResult info)
    {
        uifeedback.SendResult(info);
    }
}
