/*
 * Hosts a four-tab window that switches between a task/achievement panel, an activity panel, a
 * daily sign-in panel and a code-exchange panel. Initcompent caches the child panels, tab
 * checkboxes and badge widgets once, and most entry points call it before touching them. Badge
 * counts come from DataManager and from the player's sign_daily value. Each badge update can also
 * change needshowtype, the tab that Show4 opens. Clicks arrive through OnUIEvent and either select
 * a tab via ShowType or pass an item index parsed from the clicked name to a sub-panel. Server
 * updates are forwarded to the matching sub-panel, then that panel's badge is recounted.
 */
using UnityEngine;


/// <summary>
/// 活动界面
/// </summary>
public class UIExercise : UIWindow
{
    /// <summary>
    /// Tab ids used by ShowType and stored in needshowtype. CHECK_DAILY is never passed in by the
    /// shown clicks; it only hides all four sub-panels.
    /// </summary>
    const int CHECK_REWARD = 1;
    const int CHECK_ACTIVE = 2;
    const int CHECK_DAILY = 3;
    const int CHECK_SIGN = 4;
    const int CHECK_CDK = 5;

    bool bInit = false;
    UIReward uiReward;      //任务
    UIActive uiActive;      //活动
    UISignReward uiSign;  //签到
    UI_CDK uiCDK;       //兑换
    UICheckbox checkActive;
    UICheckbox checkReward;
    UICheckbox checkSign;
    UICheckbox checkCDK;

    /// <summary>
    /// Tab that Show4 opens. It starts as CHECK_REWARD, but the badge updates overwrite it whenever
    /// their count is above zero: UpdateRewardNum(int) sets 1, UpdateActivesNum sets 2 and
    /// UpdateSignNum sets 4. The last update with a pending count wins.
    /// </summary>
    int needshowtype = 1;       //需要显示的类型(1是Reward，2是Active)
    GameObject reward;
    GameObject active;
    GameObject giftBag;

    /// <summary>
    /// Badge pairs for the Reward, Sign and Active tab buttons: an IconSpr backdrop and a count
    /// label, always shown or hidden together.
    /// </summary>
    GameObject numBgR;
    GameObject numBgS;
    GameObject numBgA;
    UILabel numLabR;
    UILabel numLabS;
    UILabel numLabA;

    /// <summary>
    /// 更新活动步骤
    /// </summary>
    public void UpdateActiveStep()
    {
        // uiActive stays null until Initcompent runs, so this forward is skipped before the first
        // Show. The badge refresh below initialises the window on its own.
        if (uiActive != null)
        {
            uiActive.UpdateActiveStep();
        }
        UpdateActivesNum();
    }

    /// <summary>
    /// 初始化组件
    /// </summary>
    private void Initcompent()
    {
        // Guard so the child lookups run once. Cached fields are null until this has run.
        if (bInit)
        {
            return;
        }

        bInit = true;
        // Paths are fixed child names under this window. If a child is missing, FindChild yields
        // null and the GetComponent call throws here.
        uiReward = transform.FindChild("Reward").GetComponent<UIReward>();
        uiActive = transform.FindChild("Active").GetComponent<UIActive>();
        uiSign = transform.FindChild("Sign").GetComponent<UISignReward>();
        uiCDK = transform.FindChild("CDK").GetComponent<UI_CDK>();
        checkActive = transform.FindChild("CheckBox/btn_Active").GetComponent<UICheckbox>();
        checkReward = transform.FindChild("CheckBox/btn_Reward").GetComponent<UICheckbox>();
        checkSign = transform.FindChild("CheckBox/btn_Sign").GetComponent<UICheckbox>();
        checkCDK = transform.FindChild("CheckBox/btn_CDK").GetComponent<UICheckbox>();

        numLabR = transform.FindChild("CheckBox/btn_Reward/LabelRewardNum").GetComponent<UILabel>();
        numBgR = transform.FindChild("CheckBox/btn_Reward/IconSpr").gameObject;
        numLabA = transform.FindChild("CheckBox/btn_Active/LabelRewardNum").GetComponent<UILabel>();
        numBgA = transform.FindChild("CheckBox/btn_Active/IconSpr").gameObject;
        numLabS = transform.FindChild("CheckBox/btn_Sign/LabelRewardNum").GetComponent<UILabel>();
        numBgS = transform.FindChild("CheckBox/btn_Sign/IconSpr").gameObject;

        // The Active panel starts hidden; ShowType decides which panel is visible.
        uiActive.gameObject.SetActive(false);
        // The roots are cleared before unchecking, so the four boxes are reset one by one rather
        // than as a group. ShowType assigns the shared CheckBox root again after it checks one
        // box.
        checkActive.radioButtonRoot = null;
        checkReward.radioButtonRoot = null;
        checkSign.radioButtonRoot = null;
        checkCDK.radioButtonRoot = null;
        checkSign.isChecked = false;
        checkActive.isChecked = false;
        checkReward.isChecked = false;
        checkCDK.isChecked = false;
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public override void Show()
    {
        // All three badges are recomputed on every Show. The reward badge is only refreshed here
        // when showWindow is set, so it runs after base.Show.
        Initcompent();
        base.Show();
        UpdateActivesNum();
        UpdateSignNum();
        UpdateRewardNum();
        // The CDK tab button's visibility is re-read from the KEYOff config flag on every Show.
        if (UnitySingleton<GameApp>.Instance.Gameconfigure.gameShowInfo.KEYOff)     //只显示按钮
        {
            checkCDK.gameObject.SetActive(true);
        }
        else
        {
            checkCDK.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示4个按钮类型
    /// </summary>
    public void Show4()
    {
        // Opens the tab in needshowtype after Show has refreshed the badges, so pending items
        // choose the tab. Example: 3 active rewards and sign_daily == 0 set needshowtype to 2 and
        // then to 4, so the Sign tab opens. With no counts it stays on Reward.
        Initcompent();
        InitShow();
        needshowtype = CHECK_REWARD;
        Show();
        ShowType(needshowtype);
    }

    /// <summary>
    /// 显示只有任务的按钮类型
    /// </summary>
    public void Show1()
    {
        // Unlike Show4, the Reward tab is selected before the window is shown, and the badge
        // counts never change which tab opens.
        Initcompent();
        InitShow();
        ShowType(CHECK_REWARD);
        Show();
    }

    /// <summary>
    /// 初始化显示
    /// </summary>
    private void InitShow()
    {
        // Same reward badge refresh as UpdateRewardNum(), but without the showWindow check, so it
        // also works before the window is shown.
        int num = UnitySingleton<DataManager>.Instance.NotAllReward();
        if (num > 0)
        {
            numBgR.SetActive(true);
            numLabR.gameObject.SetActive(true);
            numLabR.text = num.ToString();
        }
        else
        {
            numBgR.SetActive(false);
            numLabR.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 更新奖励的提示
    /// </summary>
    void UpdateRewardNum()
    {
        // Skipped while the window is hidden; Show4 and Show1 use InitShow for that case.
        if (showWindow)
        {
            int num = UnitySingleton<DataManager>.Instance.NotAllReward();
            bool bShow = (num > 0);
            numBgR.SetActive(bShow);
            numLabR.gameObject.SetActive(bShow);
            if (bShow)
            {
                numLabR.text = num.ToString();
            }
        }
    }

    /// <summary>
    /// 更新奖励的提示
    /// </summary>
    public void UpdateRewardNum(int type)
    {
        // Callable while hidden. When rewards are pending it also marks Reward as the tab to open,
        // then forwards the type to UIReward, which refreshes that category entry.
        Initcompent();

        int num = UnitySingleton<DataManager>.Instance.NotAllReward();
        bool bShow = (num > 0);
        numBgR.SetActive(bShow);
        numLabR.gameObject.SetActive(bShow);
        if (bShow)
        {
            numLabR.text = num.ToString();
            needshowtype = 1;
        }
        if (uiReward != null)
        {
            uiReward.UpdateRewardNum(type);
        }
    }

    /// <summary>
    /// 更新活动的提示
    /// </summary>
    public void UpdateActivesNum()
    {
        Initcompent();

        // A count above zero both shows the badge and retargets needshowtype to the Active tab.
        int num = UnitySingleton<DataManager>.Instance.GetActivesNum();
        bool bShow = (num > 0);
        numBgA.SetActive(bShow);
        numLabA.gameObject.SetActive(bShow);
        if (bShow)
        {
            needshowtype = 2;
            numLabA.text = num.ToString();
        }
    }

    public void UpdateSignNum()
    {
        if (!bInit)
        {
            Initcompent();
        }
        int num = 0;
        // The badge is 1 when the player's sign_daily value is 0 and hidden for any other value,
        // so this badge never shows more than 1.
        if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("sign_daily") == 0)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        var bShow = (num > 0);
        numBgS.SetActive(bShow);
        numLabS.gameObject.SetActive(bShow);
        if (bShow)
        {
            // 4 is CHECK_SIGN. Show calls this after UpdateActivesNum, so a pending sign-in beats
            // pending activities.
            needshowtype = 4;
            numLabS.text = num.ToString();
        }
    }

    public override EUIType GetUIType()
    {
        return EUIType.UIACTIVEANDACHIEVE;
    }

    public override void Hide()
    {
        // All four sub-panels are hidden before the window itself, then UIManager refreshes its
        // reward indicator. These fields are set only once Initcompent has run.
        uiActive.Hide();
        uiReward.Hide();
        uiSign.Hide();
        uiCDK.Hide();
        UnitySingleton<UIManager>.Instance.ShowRewardNum();
        base.Hide();
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    public override void OnUIEvent(string name, EUIEvent envent)
    {
        // Only clicks are handled; other event types are ignored.
        switch (envent)
        {
            case EUIEvent.OnClick:
                OnClick(name);
                break;
        }
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    private void OnClick(string name)
    {
        // These prefix checks are independent of the switch below. Item names carry their index as
        // a suffix: "Item_Reward3" gives 3 for SetGridTask. A suffix that is not an integer makes
        // int.Parse throw.
        if (name.StartsWith("Item_Reward"))      //点击任务类型
        {
            int idx = int.Parse(name.Replace("Item_Reward", string.Empty));
            uiReward.SetGridTask(idx);
        }
        if (name.StartsWith("Item_Target"))      //点击活动类型
        {
            int idx = int.Parse(name.Replace("Item_Target", string.Empty));
            uiActive.SetGridActive(idx);
        }
        // The suffix is shifted down by one: "reward2" calls ShowGoods(1). The check is
        // case-sensitive, so "Item_Reward…" names do not match it.
        if (name.StartsWith("reward"))      //任务奖励
        {
            int idx = int.Parse(name.Replace("reward", string.Empty));
            uiActive.ShowGoods(idx - 1);
        }

        switch (name)
        {
            case "btn_Close":       //点击关闭按钮
                Hide();
                break;
            case "btn_Reward":      //点击任务按钮 
                ShowType(CHECK_REWARD);
                break;
            case "btn_Active":      //点击活动按钮
                ShowType(CHECK_ACTIVE);
                break;
            case "btn_Sign":      //点击签到按钮
                ShowType(CHECK_SIGN);
                break;
            case "btn_GiftBag":      //点击礼包按钮
                // Shows a tip text looked up by string id in DataManager; the selected tab does
                // not change.
                UnitySingleton<UIManager>.Instance.ShowTip(0, UnitySingleton<DataManager>.Instance.GetString(90344));
                break;
            case "btn_Get":      //点击奖励礼包
                break;
            case "btn_CDK":
                ShowType(CHECK_CDK);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 设置显示状态
    /// </summary>
    /// <param name="type">类型</param>
    private void ShowType(int type)
    {
        // Each case shows one sub-panel and hides the other three. The checkbox is set before the
        // radio roots are restored below.
        switch (type)
        {
            case CHECK_REWARD:            //任务按钮
                checkReward.isChecked = true;
                uiActive.Hide();
                uiReward.Show();
                uiSign.Hide();
                uiCDK.Hide();
                break;
            case CHECK_ACTIVE:            //活动按钮
                checkActive.isChecked = true;
                uiReward.Hide();
                uiActive.Show();
                uiSign.Hide();
                uiCDK.Hide();
                break;
            // Hides all four sub-panels and checks no box.
            case CHECK_DAILY:             //日常按钮(目前没有日常，先隐藏着吧)
                uiReward.Hide();
                uiActive.Hide();
                uiSign.Hide();
                uiCDK.Hide();
                break;
            case CHECK_SIGN:            //签到按钮
                uiReward.Hide();
                uiActive.Hide();
                uiSign.Show();
                uiCDK.Hide();
                checkSign.isChecked = true;
                break;
            case CHECK_CDK:           //礼包兑换界面
                uiReward.Hide();
                uiActive.Hide();
                uiSign.Hide();
                uiCDK.Show();
                checkCDK.isChecked = true;
                break;
        }
        // The shared CheckBox root is looked up again on each call and assigned to all four boxes,
        // restoring the grouping that Initcompent cleared.
        checkActive.radioButtonRoot = transform.FindChild("CheckBox").transform;
        checkReward.radioButtonRoot = transform.FindChild("CheckBox").transform;
        checkSign.radioButtonRoot = transform.FindChild("CheckBox").transform;
        checkCDK.radioButtonRoot = transform.FindChild("CheckBox").transform;
    }

    /// <summary>
    /// 收到成就兑换返回
    /// </summary>
    public void UpdateAchievementCDkey(MSGS2C_ACHIEVEMENT_CDKEY msg)
    {
        // The server's error id also serves as the string id for the tip text.
        int errorId = msg.nErrorID;
        UnitySingleton<UIManager>.Instance.ShowTip(0, UnitySingleton<DataManager>.Instance.GetString(errorId));
    }


    /// <summary>
    /// 更新个人成就按钮
    /// </summary>
    public void BtnShow(int index, bool bShow)
    {
        // Forwards only once Initcompent has set uiReward.
        if (uiReward != null)
        {
            uiReward.BtnShow(index, bShow);
        }
    }

    /// <summary>
    /// 更新成就
    /// </summary>
    public void UpdateAchievement(int scriptIdx, int idx)
    {
        if (uiReward != null)
        {
            uiReward.UpdateAchievement(scriptIdx, idx);
        }
    }

    /// <summary>
    /// 更新活动
    /// </summary>
    public void UpdateActive(int scriptIdx, int type)
    {
        // Forwards first, then recounts the Active badge, which may also retarget needshowtype.
        if (uiActive != null)
        {
            uiActive.UpdateActive(scriptIdx, type);
        }
        UpdateActivesNum();
    }

    /// <summary>
    /// 签到
    /// </summary>
    public void UpdateSign(int day)
    {
        // Forwards the day first, then recounts the sign badge from sign_daily.
        if (uiSign != null)
        {
            uiSign.UpdateSign(day);
        }
        UpdateSignNum();
    }
}
