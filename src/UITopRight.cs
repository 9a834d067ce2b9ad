/*
 * Drives the top-right HUD: a mini-map, leave and return buttons, a collapsible grid of activity
 * buttons, a function sub-panel, badge counts and two countdowns. InitComponent looks up the child
 * objects once and must run before most other methods touch them; the public Show methods then
 * switch buttons on or off for the current scene type. Each visible grid button is kept in
 * listActive, and its index there decides its slot through GetActivePosition; index 0 is skipped
 * by the layout loops, so the toggle button registered there first stays still while the others
 * tween in and out. Clicks arrive as object names through OnUIEvent and _Onclick, which open other
 * UIs or send network requests, and most of them are ignored while bCanClick is false during the
 * 0.5-second expand or collapse. FixedUpdate runs the move lock, the online-reward countdown and
 * the camp-war timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UITopRight : UIWindow
{
    /// <summary>
    /// Kept in step by ShowEmailNum: index 0 can show mail plus token count, while index 1 only
    /// ever shows the mail count.
    /// </summary>
    private GameObject[] EmailNumBg = new GameObject[2];
    private UILabel[] EmailNumLabel = new UILabel[2];
    /// <summary>
    /// Guards the one-time child lookup in InitComponent. ShowTradeWarEffect also checks it, so
    /// that method does nothing before the lookup has run.
    /// </summary>
    private bool bInit = false;
    /// <summary>
    /// Cleared by BtnListMove and set again by BtnListMoveEnd or Init. Most click handlers do
    /// nothing while it is false, so no other UI opens in the middle of the grid animation.
    /// </summary>
    private bool bCanClick = true;
    private UIMiniMap minimap;
    public UIPlayerInfo otherHead;
    private GameObject FunctionBtn;
    private GameObject Btn_Leaveroom;
    private GameObject Btn_ReturnCity;

    private GameObject objShop;
    private GameObject objShopEffect;
    private GameObject objFigher;
    private UIRoomInfo objRoomInfo;
    private GameObject objFunction;
    private GameObject objUserCenter;

    private GameObject objBossReward;
    private GameObject objGrandInfo;
    private GameObject objDraw;
    private GameObject drawbg;
    private UILabel drawlab;
    private GameObject objActiveList;
    private GameObject CampWarTimeObj;
    private UILabel WarTimeLabel;
    //fountion button list 
    private bool bShowBtn = false;

    private Vector3 Openpos = new Vector3(-16, 0, -5);
    private Vector3 Closepos = new Vector3(370f, 0, -5);
    /// <summary>
    /// Ordered list of visible grid buttons, where an entry's index is its slot for
    /// GetActivePosition. Buttons are found in it by GameObject name, so names must be unique. When
    /// fixed buttons are removed they are only deactivated and scaled to zero; cloned Btn_Act_
    /// entries are destroyed.
    /// </summary>
    public List<GameObject> listActive = new List<GameObject>();
    private GameObject reachEffectObj;
    //Reward Num
    private GameObject rewardNumBg;
    private UILabel rewardNumLab;
    /// <summary>
    /// bmoveing and moveTime together form the expand/collapse lock. BtnListMove sets 0.5 seconds,
    /// and FixedUpdate counts down and calls BtnListMoveEnd once the value falls to 0.01 or below.
    /// </summary>
    private bool bmoveing = false;
    private float moveTime = 0.5f;
    public bool bshowActive = false;
    /// <summary>
    /// These show flags remember which tip effects should be on. ShowTip reads them to restore the
    /// effects after the grid has expanded.
    /// </summary>
    private bool bshowReward = false;
    private bool bshowWorldboss = false;
    private bool bshowGrandInfo = false;
    private bool bshowDraw = false;
    public bool bshowPower = false;
    /// <summary>
    /// 活动列表
    /// </summary>
    private GameObject btnList;
    private GameObject OpnSpr;
    private GameObject Btn_Control;
    private GameObject Btn_Active;
    private GameObject Btn_CopyRoom;
    private GameObject Btn_Reward;
    private GameObject Eff_Reward;

    private GameObject numBg;

    private UILabel numLabel;

    /// <summary>
    /// True while the grid is expanded, and it starts expanded. ResetTopRightPos and newly created
    /// activity buttons read it to choose between their grid slot and the collapsed stack at slot
    /// 0.
    /// </summary>
    private bool bShowBtnlist = true;

    private TweenRotation tweenR_Position;

    private GameObject objActive;
    private GameObject Btn_FirstCharge;
    private GameObject Btn_OnlineReward;
    private UILabel OnlineLable;

    private GameObject AreanObj;
    private GameObject Btn_TradeWar;
    private GameObject TradeWarEffect;
    private GameObject TradeWarState;
    /// <summary>
    /// Camp-war countdown state. SetCampWarTime fills these fields, then FixedUpdate decrements
    /// Wartime and formats WarTimeStr with minutes and seconds.
    /// </summary>
    private bool bShowWarTime = false;
    private float Wartime = 0;
    private string WarTimeStr = string.Empty;
    /// <summary>
    /// Scratch results of ShowFirstCharge: bShow decides whether the first-charge button shows, and
    /// LableBShow decides whether its label shows.
    /// </summary>
    private bool bShow;
    private bool LableBShow;

    public void CloseBossReward()
    {
        // The null check makes this a no-op until InitComponent has assigned the boss-reward
        // button.
        if (objBossReward != null)
        {
            ShowActiveByState(1, false);
            bshowWorldboss = false;
        }
    }

    public void SetLevelRoomFigerShow()
    {
        // The finger hint on the leave-room button shows while GoDuplicateTime is at most 1 and is
        // hidden from above 1.
        if (UnitySingleton<DataManager>.Instance.GoDuplicateTime <= 1)
        {
            objFigher.SetActive(true);            
        }
        else
        {
            objFigher.SetActive(false);
        }        
    }

    public void ShowActiveList(bool bShow)
    {
        // InitComponent comes first because objActiveList is only assigned there.
        InitComponent();
        objActiveList.SetActive(bShow);
    }

    public void closeLevelFinger()
    {
        objFigher.SetActive(false);
    }
    
    /// <summary>
    /// 初始状态
    /// </summary>
    public void Init()
    {
        // Sets the leave/return buttons and the gated copy-room and activity buttons for the
        // current scene. InitComponent is called first because every object used below is cached
        // there.
        InitComponent();

        // Room-type scenes get the leave button and lose the return-to-city button and the finger
        // hint. Camp battle also swaps the activity list for the war timer, and the public arena
        // hides the leave button as well.
        if(UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_ONEPLAYE ||
            UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_WHIRLWIND 
            || UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_LEADERWAR
            || UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_CAMPBATTLE 
            || UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_FAMILYREGION
            || UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_GODCEMETERY
            || UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_DOTA||
            UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_ARENAPUBLIC ||
            UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_TRADEWAR)
        {
            Btn_Leaveroom.SetActive(true);
            Btn_ReturnCity.SetActive(false);
            objFigher.SetActive(false);

            if (UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_CAMPBATTLE)
            {
                objActiveList.SetActive(false);
                CampWarTimeObj.SetActive(true);
                // Cleared so that no old time shows before SetCampWarTime starts a new countdown.
                WarTimeLabel.text = string.Empty;
            }
            else
            {
                CampWarTimeObj.SetActive(false);
            }

            if (UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_ARENAPUBLIC)
            {
                Btn_Leaveroom.SetActive(false);
            }
        }
        else
        {
            Btn_Leaveroom.SetActive(false);
            // Outside room scenes, the return button needs a main-player level of 15 or more.
            if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().byLevel >= 15)
                Btn_ReturnCity.SetActive(true);
            else
                Btn_ReturnCity.SetActive(false);
        }

        // With bLimitFunction off, both buttons are shown. Otherwise each one appears only once
        // its quest has been accepted.
        if (!UnitySingleton<DataManager>.Instance.bLimitFunction)
        {
            ShowActiveByState(7, true);//天界
            ShowActiveByState(8, true);//活动
        }
        else
        {
            ShowActiveByState(7, UnitySingleton<QuestManager>.Instance.QuestIsAccept(14, 2));
            ShowActiveByState(8, UnitySingleton<QuestManager>.Instance.QuestIsAccept(3, 5));
        }

        // Resets the function panel to closed and unblocks clicks, even if an expand or collapse
        // was still under way.
        bShowBtn = false;
        bCanClick = true;
        FunctionBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// The block under bInit runs once and caches child objects by path; if a path is missing, the
    /// following .gameObject or GetComponent call throws. The code after the block runs on every
    /// call and refreshes the boss-reward, grand-info, first-charge and online-reward buttons, then
    /// hides the arena button.
    /// </summary>
    public void InitComponent()
    {
        if (bInit == false)
        {
            bShowBtn = false;
            bInit = true;
            minimap = transform.FindChild("MapUI").GetComponent<UIMiniMap>();
            otherHead = transform.FindChild("OtherHeadUI").GetComponent<UIPlayerInfo>();
            FunctionBtn = transform.Find("Function/BtnList").gameObject;//其他功能按钮
            objUserCenter = FunctionBtn.transform.FindChild("UserCenter").gameObject;
            objRoomInfo = transform.FindChild("UIRoomInfo").GetComponent<UIRoomInfo>();
            //右侧功能按钮
            objActiveList = transform.Find("ActiveList").gameObject;

            EmailNumBg[0] = transform.Find("ActiveList/BtnList/Btn_Function/bg1").gameObject; //功能按钮的数量框
            EmailNumBg[1] = FunctionBtn.transform.Find("Btn_Email/bg1").gameObject; //功能按钮里的数量框
            EmailNumLabel[0] = transform.Find("ActiveList/BtnList/Btn_Function/NumLable").GetComponent<UILabel>(); //功能按钮的数量文本
            EmailNumLabel[1] = FunctionBtn.transform.Find("Btn_Email/NumLable").GetComponent<UILabel>(); //功能按钮里的数量文本

            Btn_Leaveroom = transform.FindChild("Function/Btn_Leaveroom").gameObject;
            objFigher = Btn_Leaveroom.transform.FindChild("finger").gameObject;
            Btn_ReturnCity = transform.FindChild("Function/Btn_ReturnCity").gameObject;
            btnList = transform.Find("ActiveList/BtnList").gameObject;
            OpnSpr = transform.Find("ActiveList/BtnList/Btn_Postion/bg").gameObject;
            Btn_Control = transform.FindChild("ActiveList/BtnList/Btn_Postion").gameObject;
            tweenR_Position = Btn_Control.GetComponent<TweenRotation>();

            Btn_Active = btnList.transform.FindChild("Btn_Active1").gameObject; //新活动
            Btn_CopyRoom = btnList.transform.FindChild("Btn_Room").gameObject; //副本
            objFunction = btnList.transform.FindChild("Btn_Function").gameObject;
            objShop = btnList.transform.FindChild("Btn_Shop").gameObject;
            objShopEffect = objShop.transform.FindChild("particle01").gameObject;
            Btn_Reward = btnList.transform.FindChild("Btn_Reward").gameObject;
            Eff_Reward = Btn_Reward.transform.FindChild("effect_Active_Tip_blue").gameObject;
            objBossReward = btnList.transform.FindChild("Btn_GetBossReward").gameObject;
            objGrandInfo = btnList.transform.FindChild("Btn_GetGrandInfo").gameObject;
            rewardNumBg = btnList.transform.FindChild("Btn_Reward/bg1").gameObject;
            rewardNumLab = btnList.transform.FindChild("Btn_Reward/NumLable").GetComponent<UILabel>();
            Btn_FirstCharge = btnList.transform.FindChild("Btn_FirstChargeReward").gameObject;
            Btn_TradeWar = btnList.transform.FindChild("Btn_TradeWar").gameObject;
            TradeWarEffect = Btn_TradeWar.transform.FindChild("effect_Active_Tip_red").gameObject;
            TradeWarState = Btn_TradeWar.transform.FindChild("Label_State").gameObject;
            Btn_OnlineReward = btnList.transform.FindChild("Btn_OnlineReward").gameObject;
            objDraw = FunctionBtn.transform.FindChild("Btn_Draw").gameObject;
            drawbg = objDraw.transform.FindChild("bg1").gameObject;
            drawlab = objDraw.transform.FindChild("NumLable").GetComponent<UILabel>();
            OnlineLable = Btn_OnlineReward.transform.FindChild("Label_").GetComponent<UILabel>();

            AreanObj = transform.FindChild("AreanBtn").gameObject;

            numBg = Btn_Reward.transform.FindChild("bg1").gameObject;
            numLabel = Btn_Reward.transform.FindChild("NumLable").GetComponent<UILabel>();


            CampWarTimeObj = transform.FindChild("UICampWarInfo").gameObject;
            WarTimeLabel = CampWarTimeObj.transform.FindChild("Label").GetComponent<UILabel>();

            reachEffectObj = Btn_Reward.transform.FindChild("EffectReach").gameObject;
            // Order matters here. With an empty list these calls give the toggle, function, shop
            // and reward buttons slots 0 to 3 in call order. The trade-war button asks for slot 6
            // but is appended at index 4 because the list is still shorter. Optional buttons shown
            // later are appended after all of these.
            ShowActiveByState(3, true); //显示按钮列表按钮
            ShowActiveByState(4, true); //显示其他功能按钮
            ShowActiveByState(5, true); //显示商店按钮
            ShowActiveByState(6, true); //显示日常活动按钮
            ShowActiveByState(11, true); //显示贸易战按钮

            // Features switched off in GameApp.gameShows are hidden here. ShowFirstCharge and
            // ShowOnlineReward return early for the same switches, so these buttons stay hidden.
            if (GameApp.gameShows.ChargeFirstOff)
            {
                ShowActiveByState(9, false);
            }
            if (GameApp.gameShows.RewardOnlineOff)
            {
                ShowActiveByState(10, false);
            }

            objUserCenter.SetActive(false);
        }

        // A positive leaderwar_reward value on the main player means a boss reward is waiting to
        // be claimed.
        if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("leaderwar_reward") > 0)
        {
            ShowBossReward(true);
        }
        else
        {
            ShowBossReward(false);
        }

        // Reapplies either the slots or the collapsed stack after all the list changes made above.
        ResetTopRightPos();
        UnitySingleton<UIManager>.Instance.SetBtnAutoFightLabel();
        ShowGrandInfo(UnitySingleton<UIManager>.Instance.ShowCampBoss());
        ShowFirstCharge();
        ShowOnlineReward();

        ShowAreanBtn(false);
    }

    /// <summary>
    /// Switches the button in the grid list and its blue tip effect together. It also records the
    /// flag so that ShowTip can restore the effect later.
    /// </summary>
    public void ShowBossReward(bool bShow)
    {
        ShowActiveByState(1, bShow);
        objBossReward.transform.FindChild("effect_Active_Tip_blue").gameObject.SetActive(bShow);
        bshowWorldboss = bShow;
    }

    public void ShowAreanBtn(bool bshow)
    {
        AreanObj.SetActive(bshow);
    }

    public void ShowGrandInfo(bool bShow)
    {
        // Same pattern as ShowBossReward, for the grand-info button and its flag.
        ShowActiveByState(2, bShow);
        objGrandInfo.transform.FindChild("effect_Active_Tip_blue").gameObject.SetActive(bShow);
        bshowGrandInfo = bShow;
    }

    /// <summary>
    /// time is in seconds. The format string is fetched by ID only once and then cached in
    /// WarTimeStr. FixedUpdate counts the value down; for example, 125 seconds is shown by
    /// formatting WarTimeStr with 2 and 5.
    /// </summary>
    public void SetCampWarTime(uint time)
    {
        if (WarTimeStr.Equals(string.Empty))
        {
            WarTimeStr = UnitySingleton<DataManager>.Instance.GetString(100455);
        }

        bShowWarTime = true;
        Wartime = time;        
    }

    /// <summary>
    /// Three cases follow from the two player values. RechargeCount 0 shows the button without its
    /// label. A positive count with GetFirstRechargeReward 0 shows both the button and the label. A
    /// positive count with the reward already taken hides the button.
    /// </summary>
    public void ShowFirstCharge()
    {
        if (GameApp.gameShows.ChargeFirstOff)
        {
            return;
        }

        bShow = false;
        LableBShow = false;
        int rc = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("RechargeCount");
        int frr = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("GetFirstRechargeReward");
        if (rc == 0 || (rc > 0 && frr == 0))
        {
            bShow = true;
        }
        if (rc > 0 && frr == 0)
        {
            LableBShow = true;
        }
        ShowActiveByState(9, bShow); 
        Btn_FirstCharge.transform.FindChild("Label_").gameObject.SetActive(LableBShow); 
    }

    /// <summary>
    /// In the listed instance scenes the method changes nothing, so the button keeps whatever state
    /// it had. Elsewhere the OnlineRewardID value is used as an index into the online-reward table,
    /// so it must be a valid index there.
    /// </summary>
    public void ShowOnlineReward()
    {
        if (GameApp.gameShows.RewardOnlineOff)
        {
            return;
        }

        bGet = false;
        if (UnitySingleton<SceneManager>.Instance.CurSceneType != SCENETYPE.ROOM_USAGE_ONEPLAYE &&
            UnitySingleton<SceneManager>.Instance.CurSceneType != SCENETYPE.ROOM_USAGE_GODCEMETERY &&
            UnitySingleton<SceneManager>.Instance.CurSceneType != SCENETYPE.ROOM_USAGE_FAMILYREGION &&
            UnitySingleton<SceneManager>.Instance.CurSceneType != SCENETYPE.ROOM_USAGE_LEADERWAR &&
            UnitySingleton<SceneManager>.Instance.CurSceneType != SCENETYPE.ROOM_USAGE_TRADEWAR)
        {
            if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("OnlineRewardID") != 5)
            {
                // Remaining seconds are the table entry's Time minus the OnlineRewardTime already
                // spent. For example, 600 - 120 = 480 seconds for FixedUpdate to count down. An ID
                // of 5 hides the button instead.
                RewardTime = UnitySingleton<DataManager>.Instance.OnlineReward.onlinereward[UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("OnlineRewardID")].Time - UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("OnlineRewardTime");

                ShowActiveByState(10, true);
            }
            else
            {
                ShowActiveByState(10, false);
            }

            if (!bGet)
            {
                timeGo = true;
                // Shows the first countdown text and turns off the red claim effect until
                // FixedUpdate reaches zero.
                OnlineLable.text = MySingleton<Helper>.Instance.SetLastTimeShow(RewardTime, 3);
                Btn_OnlineReward.transform.FindChild("effect_Active_Tip_red").gameObject.SetActive(false);
            }
            else{
                // Claimable state: the label shows the text fetched by ID inside an NGUI yellow
                // colour tag, the countdown stops, and the red effect turns on.
                OnlineLable.text = "[ffff00]" + UnitySingleton<DataManager>.Instance.GetString(160176) + "[-]"; 
                timeGo = false;
                Btn_OnlineReward.transform.FindChild("effect_Active_Tip_red").gameObject.SetActive(true);
            }
        }
    }
    private int RewardTime;  //领取在线奖励
    private bool timeGo;      //在线奖励时间计时开关
    private bool bGet;       //领取状态
    /// <summary>
    /// Seconds collected since RewardTime last dropped by one. It is reset to zero after each drop.
    /// </summary>
    private float ShowTime;

    /// <summary>
    /// 按钮列表点击事件
    /// </summary>
    private void BtnListMove()
    {
        // Toggles the grid between expanded and collapsed with 0.2-second tweens, and blocks
        // clicks until FixedUpdate ends the 0.5-second move window. Both loops start at index 1,
        // so the toggle button at index 0 only rotates and never moves.
        bCanClick = false;

        moveTime = 0.5f;
        bmoveing = true;

        // Expanding: each button tweens from its current place to its slot and from scale 0 to 1,
        // and its collider is turned back on. The tip effects return 0.6 seconds later through
        // ShowTip.
        if (!bShowBtnlist)
        {
            bShowBtnlist = true;
            StartCoroutine(ShowTip(0.6f, true));
            // Rotates the toggle button half a turn about z; the collapse branch plays the same
            // turn in reverse.
            tweenR_Position.to = new Vector3(0, 0, -180);
            tweenR_Position.from = Vector3.zero;
            // Reset is called before enabling so that the tween replays from its start using the
            // new from and to values.
            tweenR_Position.Reset();
            tweenR_Position.enabled = true;

            for (int i = 1; i < listActive.Count; i++)
            {
                TweenPosition tp = listActive[i].GetComponent<TweenPosition>();
                tp.from = tp.transform.localPosition;
                tp.to = GetActivePosition(i);

                TweenScale ts = listActive[i].GetComponent<TweenScale>();
                ts.from = Vector3.zero;
                ts.to = Vector3.one;
                listActive[i].GetComponent<BoxCollider>().enabled = true;
                tp.duration = ts.duration = 0.2f;
                if (listActive[i].name.StartsWith("Btn_Act_"))
                {
                    listActive[i].GetComponent<Item_ActiveDymic>().ShowEffect(true);
                }

                tp.Reset();
                ts.Reset();
                tp.enabled = true;
                ts.enabled = true;
            }
        }
        else
        {
            // Collapsing: tips turn off at once, the function panel closes, and each button
            // shrinks into slot 0 with its collider off, so the hidden stack cannot be clicked.
            StartCoroutine(ShowTip(0.0f, false));

            tweenR_Position.to = Vector3.zero;
            tweenR_Position.from = new Vector3(0, 0, -180);
            tweenR_Position.Reset();
            tweenR_Position.enabled = true;

            bShowBtnlist = false;
            bShowBtn = false;
            FunctionBtn.gameObject.SetActive(false);

            Vector3 ActiveZero = GetActivePosition(0);
            for (int i = 1; i < listActive.Count; i++)
            {
                if (listActive[i].name.StartsWith("Btn_Act_"))
                {
                    listActive[i].GetComponent<Item_ActiveDymic>().ShowEffect(false);
                }
                TweenPosition tp = listActive[i].GetComponent<TweenPosition>();
                tp.from = tp.transform.localPosition;
                tp.to = ActiveZero;

                listActive[i].GetComponent<BoxCollider>().enabled = false;
                TweenScale ts = listActive[i].GetComponent<TweenScale>();
                ts.to = Vector3.zero;
                ts.from = Vector3.one;

                tp.duration = ts.duration = 0.2f;

                ts.Reset();
                tp.Reset();
                ts.enabled = true;
                tp.enabled = true;
            }
        }
    }

    /// <summary>
    /// Collapses the grid instantly, with no tweens and no click lock. The toggle rotation is
    /// reset, every button after index 0 is stacked at slot 0 with scale zero, and the effects on
    /// activity buttons turn off.
    /// </summary>
    private void AllButtonGoIn()
    {
        StartCoroutine(ShowTip(0.0f, false));

        bShowBtnlist = false;
		tweenR_Position.transform.localRotation=Quaternion.identity;

        Vector3 ActiveZero = GetActivePosition(0);
        for (int i = 1; i < listActive.Count; i++)
        {
            listActive[i].transform.localPosition = ActiveZero;
            listActive[i].transform.localScale = Vector3.zero;
            if (listActive[i].name.StartsWith("Btn_Act_"))
            {
                listActive[i].GetComponent<Item_ActiveDymic>().ShowEffect(false);
            }        
        }
    }

    /// <summary>
    /// 显示BURTtom
    /// </summary>
    public void ShowBtnList()
    {
        // Only ever expands. Calling it while the grid is already open does nothing, because
        // BtnListMove would collapse the grid instead.
        if (!bShowBtnlist)
        {
            BtnListMove();
        }
    }

    /// <summary>
    /// Ends the lock set by BtnListMove. FixedUpdate calls it once moveTime has run out.
    /// </summary>
    private void BtnListMoveEnd()
    {
        bCanClick = true;
        bmoveing = false;
    }

    /// <summary>
    /// Runs three independent timers on the physics step: the move lock, the online-reward
    /// countdown and the camp-war countdown.
    /// </summary>
    void FixedUpdate()
    {
        if (bmoveing)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the 0.5-second window
            // ends after about 0.5 seconds of game time.
            moveTime -= Time.deltaTime;
            if (moveTime <= 0.01f)
            {
                BtnListMoveEnd();
            }
        }        

        if (timeGo)
        {
            // ShowTime collects fixed steps. Once it passes 1, RewardTime drops by one, the label
            // is redrawn and ShowTime restarts at 0, so the text changes about once per second.
            if (RewardTime > 0)
            {
                ShowTime += Time.fixedDeltaTime;
                if (ShowTime > 1)
                {
                    RewardTime--;
                    OnlineLable.text = MySingleton<Helper>.Instance.SetLastTimeShow(RewardTime, 3);
                    ShowTime = 0;
                }
            }
            else
            {
                // At zero the reward becomes claimable: the label switches to the claim text, bGet
                // is set, the red effect turns on and the timer stops.
                OnlineLable.text = "[ffff00]" + UnitySingleton<DataManager>.Instance.GetString(160176) + "[-]"; 
                timeGo = false;
                bGet = true;
                Btn_OnlineReward.transform.FindChild("effect_Active_Tip_red").gameObject.SetActive(true);
            }
        }

        if (bShowWarTime)
        {
            // Minutes and seconds are split from the remaining float. For example, 125.4 gives m =
            // 2 and s = (int)5.4 = 5. Once the value reaches zero the timer stops and the label
            // keeps its last text.
            Wartime -= Time.fixedDeltaTime;
            if (Wartime > 0)
            {
                int m = (int)(Wartime / 60);
                int s = (int)(Wartime - m * 60);
                if (s < 0)
                {
                    s = 0;
                }

                WarTimeLabel.text = string.Format(WarTimeStr, m, s);
            }
            else
            {
                bShowWarTime = false;
            }
        }
    }

    public void CheckLevelShow()
    {
    }


    public void ShowSpecialBtn(int type)
    {
        // Type 1 shows grid type 8 and type 2 shows grid type 7. Types 3, 6 and any other value
        // change nothing.
        switch (type)
        {
            case 1://关卡
                ShowActiveByState(8, true);
                break;
            case 2://天界
                ShowActiveByState(7, true);
                break;
            case 3://战车
                break;
            case 6://竞技场
                break;
        }
    }

    /// <summary>
    /// 竞技场界面
    /// </summary>
    public void ShowColosseum()
    {
        // Hides the mini-map, the whole Function group and the activity list. ShowNormal turns all
        // three back on.
        InitComponent();
        minimap.gameObject.SetActive(false);
        transform.FindChild("Function").gameObject.SetActive(false);
        objActiveList.SetActive(false);
    }

    /// <summary>
    /// 显示家园界面
    /// </summary>
    public void ShowOwnArea()
    {
        // Order matters: AllButtonGoIn sets bShowBtnlist to false, so the ResetTopRightPos inside
        // the later ShowActiveByState calls keeps the remaining buttons collapsed.
        RoomLifeTime();
        UnitySingleton<UIManager>.Instance.SetAutoFightState(true);
        UnitySingleton<UIManager>.Instance.SetBtnAutoFightLabel();
        
        ShowActiveByState(6, false);
        ShowActiveByState(7, false);
        ShowActiveByState(8, false);
        AllButtonGoIn();
        ShowActiveByState(9, false);
        ShowActiveByState(10, false);
        ShowActiveByState(11, false);
    }

    /// <summary>
    /// 副本的生命时间
    /// </summary>
   public void RoomLifeTime() 
   {
       // Shows the room timer only in single-player rooms whose map region IsShow is not 1. In any
       // other case objRoomInfo is left as it was. This method does not call InitComponent itself.
       if (UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_ONEPLAYE && UnitySingleton<SceneManager>.Instance.GetMapInfoByID((int)UnitySingleton<SceneManager>.Instance.CurMapID).Rlist.regioninfo.IsShow != 1)
        {
            objRoomInfo.gameObject.SetActive(true);
            objRoomInfo.RoomLifeTime(UnitySingleton<UIManager>.Instance.LifeTime);
        }
    }

    public void ShowTopRightActives(bool bshow)
    {
        // InitComponent runs first, as in ShowActiveList, because objActiveList is only assigned
        // there.
        InitComponent();
        objActiveList.SetActive(bshow);
    }

    /// <summary>
    /// Restores the normal field layout that ShowColosseum, ShowDuel and room modes hide,
    /// re-applies the quest-gated buttons, then sets the sign-in tip effect.
    /// </summary>
    public void ShowNormal()
    {
        InitComponent();
        minimap.gameObject.SetActive(true);

        otherHead.gameObject.SetActive(false);
        objRoomInfo.gameObject.SetActive(false);
        CampWarTimeObj.SetActive(false);
        transform.FindChild("Function").gameObject.SetActive(true);
        objActiveList.SetActive(true);

        if (!UnitySingleton<DataManager>.Instance.bLimitFunction)
        {
            ShowActiveByState(7, true);//天界
            ShowActiveByState(8, true);//活动
        }
        else
        {
            ShowActiveByState(7, UnitySingleton<QuestManager>.Instance.QuestIsAccept(14, 2));
            ShowActiveByState(8, UnitySingleton<QuestManager>.Instance.QuestIsAccept(3, 5));
        }
        
        UnitySingleton<UIManager>.Instance.SetAutoFightState(true);
        UnitySingleton<UIManager>.Instance.SetBtnAutoFightLabel();
        ShowActiveByState(6, true);//日常活动
        ShowActiveByState(11, true);//贸易战按钮

        // Sign-in tip rules. With sign_daily_reward at 0 and sign_daily at 0, the effect turns on
        // and the reward UI may open. With sign_daily_reward at 0 and sign_daily nonzero, the
        // earlier bshowReward value is kept. With sign_daily_reward nonzero, the effect turns on.
        if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("sign_daily_reward") == 0)
        {
            if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("sign_daily") == 0)
            {
                bshowReward = true;
                Eff_Reward.SetActive(bshowReward);
                if (UnitySingleton<GameApp>.Instance.bFirstShowSignInUI)
                {
                    UnitySingleton<UIManager>.Instance.ShowReward();
                    // Cleared so that later ShowNormal calls do not open the reward popup again.
                    UnitySingleton<GameApp>.Instance.bFirstShowSignInUI = false;
                }
            }
            else
            {
                if (!bshowReward)
                {
                    bshowReward = false;
                }
                
                Eff_Reward.SetActive(bshowReward);
            }
        }
        else
        {
            bshowReward = true;
            Eff_Reward.SetActive(bshowReward);
        }
    }

    public void UpSignEffect()
    {
    }

    public void ShowDuel()
    {
        // Hides the mini-map and the activity list but leaves the Function group visible.
        InitComponent();
        minimap.gameObject.SetActive(false);
        objActiveList.SetActive(false);
    }

    //世界BOSS
    public void ShowWorldBoss() 
    {
        // Destroys every Btn_Act_ activity clone first. It then hides the reward, copy-room,
        // activity, first-charge, online-reward and trade-war buttons, leaving only the fixed
        // toggle, function and shop entries and any boss or grand-info buttons.
        InitComponent();
        ClearAllTopRight();

        UnitySingleton<UIManager>.Instance.SetAutoFightState(true);
        UnitySingleton<UIManager>.Instance.SetBtnAutoFightLabel();
        ShowActiveByState(7, false);
        ShowActiveByState(8, false);
        ShowActiveByState(6, false);
        UnitySingleton<UIManager>.Instance.SetBtnAutoFightLabel();
        ShowActiveByState(9, false);
        ShowActiveByState(10, false);
        ResetTopRightPos();
        ShowActiveByState(11, false);
    }


    /// <summary>
    /// Each time the window opens, it marks the function panel closed without hiding it, loads the
    /// mini-map in a coroutine, and refreshes the mail, reward and token badges.
    /// </summary>
    public override void Show()
    {
        base.Show();

        bShowBtn = false;
        StartCoroutine(ShowMiniMap());
        ShowEmailNum();
        ShowRewardNum();
        ShowDrawNum();
    }

    /// <summary>
    /// Only clicks are handled. name is the clicked object's name, and _Onclick matches on it.
    /// </summary>
    public override void OnUIEvent(string name, EUIEvent envent)
    {
        switch (envent)
        {
            case EUIEvent.OnClick:
                _Onclick(name);
                break;
        }
    }

    //显示小地图
    IEnumerator ShowMiniMap()
    {
        // The map texture shares the current scene's name.
        string mapName = UnitySingleton<SceneManager>.Instance.CurrentScene;
        // The download wait sits outside the try because C# does not allow yield return inside a
        // try block that has a catch. Only the setup after the download is guarded, and any
        // exception is logged together with the scene name.
        yield return UnitySingleton<AssetManager>.Instance.StartCoroutine(UnitySingleton<AssetManager>.Instance.Down(mapName, AssetType.Texture));
        try
        {
            Texture map = UnitySingleton<AssetManager>.Instance.GetResource(mapName, AssetType.Texture) as Texture;
            minimap.Init(map, UnitySingleton<PlayerManager>.Instance.GetMainPlayer().transform);
            minimap.SetMapName(UnitySingleton<SceneManager>.Instance.GetMapName((int)UnitySingleton<SceneManager>.Instance.CurMapID));

            if ((int)UnitySingleton<SceneManager>.Instance.CurSceneType == 0 || UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_WORLDTREE)
            {
                UnitySingleton<UIManager>.Instance.ShowMapTip(UnitySingleton<SceneManager>.Instance.GetMapTipName((int)UnitySingleton<SceneManager>.Instance.CurMapID));
            }

            // The texture is unloaded right after minimap.Init has received it.
            map = null;
            UnitySingleton<AssetManager>.Instance.Unload(mapName, AssetType.Texture);
        }
        catch (Exception ex)
        {
            Helper.LogError(ex);
            Helper.LogError(UnitySingleton<SceneManager>.Instance.CurrentScene);
        }
    }

    /// <summary>
    /// Names are the GameObject names of buttons in this window. Handlers that check bCanClick
    /// ignore presses during the move window. Handlers that call ShowFountion toggle the function
    /// panel, which closes it when it is open.
    /// </summary>
    private void _Onclick(string name)
    {
        switch (name)
        {
            case "Btn_Reward"://日常奖励
                if(bCanClick)
                    UnitySingleton<UIManager>.Instance.ShowReward();
                break;
            case "Btn_Draw"://神殿回收
                if (bCanClick)
                {
                    ShowFountion();
                    UnitySingleton<UIManager>.Instance.ShowTempleTreasury();
                }
                break;
            case "Btn_Active1":
                if(bCanClick && UnitySingleton<DataManager>.Instance.FunctionCanUse(16))
                    UnitySingleton<UIManager>.Instance.ShowUINewActive();
                break;
            case "Btn_Function":
                if(bCanClick)
                    ShowFountion();
                break;
            case "Btn_Email":
                if (IsInSpecilScene() && bCanClick)
                {
                    UnitySingleton<UIManager>.Instance.GetEmailUI().Show();
                    ShowFountion();
                }
                break;
            case "Btn_Rank":
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(7) && IsInSpecilScene() && bCanClick)
                {
                    RelationUserListCmd rBuilder = new RelationUserListCmd();
                    rBuilder.nType = 10;
                    UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize(rBuilder));
                    ShowFountion();
                }
                break;
            case "Btn_Shop":
                // The else branch shows the tip both in the public arena and whenever clicks are
                // blocked.
                if (UnitySingleton<SceneManager>.Instance.CurSceneType != SCENETYPE.ROOM_USAGE_ARENAPUBLIC && bCanClick)
                {
                    MSGC2S_INCREMENTSHOPOPEN pBuilder = new MSGC2S_INCREMENTSHOPOPEN();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(pBuilder));
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(0, UnitySingleton<DataManager>.Instance.GetString(100268));
                }
                break;
            case "BtnClose":
                if(bCanClick)
                    ShowFountion();
                break;
            case "Btn_Setting":
                if (bCanClick)
                {
                    UnitySingleton<UIManager>.Instance.ShowSysSetting();
                    ShowFountion();
                }
                break;
            case "Btn_Room":
                if(bCanClick)
                    UnitySingleton<UIManager>.Instance.ShowUIRoom(1);
                break;
            case "Btn_Close":
                if (bCanClick)
                    ShowFountion();
                break;
            case "Btn_Vip":
                if (bCanClick)
                {
                    ShowFountion();
                    UnitySingleton<UIManager>.Instance.ShowVipUI();
                }
                break;
            case "Btn_Postion":		
			   // The toggle checks bmoveing instead of bCanClick, so a second press during the
			   // move window is dropped.
			   if(bmoveing)return;
               BtnListMove();
                break;
            case "Btn_Help":
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(18)) //活动帮助
                {
                }
                break;
            case "Btn_GetMoney":
                if(bCanClick && UnitySingleton<DataManager>.Instance.FunctionCanUse(33))
                    UnitySingleton<UIManager>.Instance.ShowUIGetMoney();
                break;
            case "Btn_AutoFightSet":
                if (bCanClick)
                {
                    UnitySingleton<UIManager>.Instance.ShowAutoFight();
                    ShowFountion();
                }
                break;
            case "Btn_GetBossReward":
                // The boss-reward, grand-info, first-charge, online-reward and user-center presses
                // act without checking bCanClick.
                MSGC2S_MISC_LEADERWARREGIONRANK fBuilder = new MSGC2S_MISC_LEADERWARREGIONRANK();
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(fBuilder));   //通知服务器可以领奖
                break;
            case "Btn_SignIn":
                if (bCanClick)
                {
                    UnitySingleton<UIManager>.Instance.ShowSignInAndLog();
                }
                break;
            case "Btn_Notice":
                if (bCanClick)
                {
                    UnitySingleton<UIManager>.Instance.ShowUINotice();
                    ShowFountion();
                }
                break;
            case "Btn_PowerSplit":
                if (bCanClick)
                {
                    // In these three scene types the press is ignored and no tip is shown.
                    if (UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_ARENAPUBLIC ||
                        UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_LEVELARENA ||
                        UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_EXPRESS)
                    {
                        return;
                    }

                    MSGC2S_GETFIGHTPOWER bBuilder = new MSGC2S_GETFIGHTPOWER();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(bBuilder));
                }
                break;
            case "Btn_GetGrandInfo":
                MSGC2S_MISC_WORLDTREEWARRESULT sBuilder = new MSGC2S_MISC_WORLDTREEWARRESULT();
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sBuilder));  
                break;
            case "Btn_FirstChargeReward":
                UnitySingleton<UIManager>.Instance.ShowChargeUI();
                break;
            case "Btn_OnlineReward":
                UnitySingleton<UIManager>.Instance.ShowOnlineRewardUI();
                break;
            case "UserCenter":
                SDKManager.ShowCenterUI();
                break;
            case "Btn_TradeWar":
                if (bCanClick)
                {
                    MSGC2S_FVF_QUERYINFO bBuilder = new MSGC2S_FVF_QUERYINFO();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(bBuilder));
                }
                break;
        }
    }

    /// <summary>
    /// Toggles the function panel. When the panel opens, the draw button shows only if drawing is
    /// not switched off in gameShows and quest (42, 6) has been accepted.
    /// </summary>
    private void ShowFountion()
    {
        if (bShowBtn)
        {
            bShowBtn = false;
            FunctionBtn.gameObject.SetActive(false);
        }
        else
        {
            bShowBtn = true;
            FunctionBtn.gameObject.SetActive(true);

            if (!GameApp.gameShows.DrawOff)
            {
                objDraw.SetActive(UnitySingleton<QuestManager>.Instance.QuestIsAccept(42, 6));
            }
            else
            {
                objDraw.SetActive(false);
            }
        }
    }

    private void FountionMoveEnd()
    {
        bCanClick = true;
        if (!bShowBtn)
            FunctionBtn.gameObject.SetActive(false);
    }

    public bool GetShowBtnlist()
    {
        return bShowBtnlist;
    }

    /// <summary>
    /// Returns false in the public arena and in leader war, after showing the same tip the shop
    /// button uses. It returns true everywhere else.
    /// </summary>
    private bool IsInSpecilScene()
    {
        if (UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_ARENAPUBLIC || UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_LEADERWAR)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(0, UnitySingleton<DataManager>.Instance.GetString(100268));
            return false;
        }

        return true;
    }

    /// <summary>
    /// Tokens are counted only when drawing is enabled and its quest is accepted, and then only
    /// badge 0 adds them. For example, 3 mails and 2 tokens show "5" on index 0 and "3" on index 1.
    /// With no mail and 2 tokens, index 1 is hidden and index 0 shows "2".
    /// </summary>
    public void ShowEmailNum()
    {
        int EmailNum = UnitySingleton<DataManager>.Instance.GetNewEmailNum();
        int TempleNum = 0;
        if (!GameApp.gameShows.DrawOff && UnitySingleton<QuestManager>.Instance.QuestIsAccept(42, 6))
        {
            TempleNum = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetSameGoodsNum("圣殿令牌");
        }

        if (EmailNum != 0)
        {
            if (TempleNum == 0)
            {
                for (int i = 0; i < 2; i++)
                {
                    EmailNumBg[i].SetActive(true);
                    EmailNumLabel[i].gameObject.SetActive(true);
                    EmailNumLabel[i].text = EmailNum.ToString();
                }
            }
            else
            {
                for (int i = 0; i < 2; i++)
                {
                    EmailNumBg[i].SetActive(true);
                    EmailNumLabel[i].gameObject.SetActive(true);
                    if(i == 0)
                    {
                        EmailNumLabel[i].text = (EmailNum + TempleNum).ToString();
                    }
                    else if (i == 1)
                    {
                        EmailNumLabel[i].text = EmailNum.ToString();
                    }
                }
            }
        }
        else
        {
            // Index 1 hides its background and clears its text, but its label object stays active.
            // Index 0 does the same when there are no tokens either.
            EmailNumBg[1].SetActive(false);
            EmailNumLabel[1].text = string.Empty;

            if (TempleNum == 0)
            {
                EmailNumBg[0].SetActive(false);
                EmailNumLabel[0].text = string.Empty;
            }
            else
            {
                EmailNumBg[0].SetActive(true);
                EmailNumLabel[0].gameObject.SetActive(true);
                EmailNumLabel[0].text = TempleNum.ToString();
            }
        }
    }

    /// <summary>
    /// 按钮上按钮消息显示
    /// </summary>
    /// <param name="time"></param>
    /// <param name="isShow"></param>
    /// <returns></returns>
    IEnumerator ShowTip(float time, bool isShow)
    {
        // Coroutine that waits time seconds. It then either restores each tip effect from its
        // remembered flag or turns the effects off. The shop particle simply follows isShow.
        if (isShow)
        {
            yield return new WaitForSeconds(time);
            Btn_Active.transform.FindChild("effect_Active_Tip_red").gameObject.SetActive(bshowActive);
            Eff_Reward.SetActive(bshowReward);
            objBossReward.transform.FindChild("effect_Active_Tip_blue").gameObject.SetActive(bshowWorldboss);
            objGrandInfo.transform.FindChild("effect_Active_Tip_blue").gameObject.SetActive(bshowGrandInfo);
            objShopEffect.SetActive(isShow);
        }
        else
        {
            yield return new WaitForSeconds(time);
            Btn_Active.transform.FindChild("effect_Active_Tip_red").gameObject.SetActive(isShow);
            Eff_Reward.SetActive(isShow);
            objBossReward.transform.FindChild("effect_Active_Tip_blue").gameObject.SetActive(isShow);
            objShopEffect.SetActive(isShow);
        }
    }

    /// <summary>
    /// The badge on the draw button shows the count of the named goods when it is above zero. While
    /// the badge is hidden, the label text is left unchanged.
    /// </summary>
    public void ShowDrawNum() 
    {
        int count = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetSameGoodsNum("圣殿令牌");
        bshowDraw = count > 0;

        drawbg.SetActive(bshowDraw);
        drawlab.gameObject.SetActive(bshowDraw);

        if (bshowDraw)
        {
            drawlab.text = count.ToString();
        }
    }

    /// <summary>
    /// Adds unclaimed rewards, one more if today's sign-in is not done, and the activity count. For
    /// example, 2 + 1 + 1 shows "4". This overwrites bshowReward, so whichever of this and
    /// ShowNormal runs last decides the reward effect.
    /// </summary>
    public void ShowRewardNum() 
    {
        int num = UnitySingleton<DataManager>.Instance.NotAllReward();
        if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData("sign_daily") == 0)
        {
            num++;
        }

        //活动数量
        num += UnitySingleton<DataManager>.Instance.GetActivesNum();

        bshowReward = num > 0;
        Eff_Reward.SetActive(bshowReward);
        rewardNumBg.SetActive(bshowReward);
        rewardNumLab.gameObject.SetActive(bshowReward);       
        if (bshowReward)
        {
            rewardNumLab.text = num.ToString();
        }
        
    }

    public Vector3 GetFountBtnPostion(int fountionindex)
    {
        // Sums three local positions, which gives the button's place in the space of btnList's
        // grandparent provided none of those transforms rotates or scales. Any id other than 16 or
        // 15 returns Vector3.zero.
        switch (fountionindex)
        {
            case 16:
                return Btn_Active.transform.localPosition + btnList.transform.localPosition + btnList.transform.parent.localPosition;
            case 15:
                return Btn_CopyRoom.transform.localPosition + btnList.transform.localPosition + btnList.transform.parent.localPosition;
        }
        return Vector3.zero;
    }

    public void ShowTradeWarEffect(int state)
    {
        // Before InitComponent, or if the button is missing, the call does nothing. Otherwise
        // state 2 shows both the effect and the state label, and any other value hides both.
        if (bInit == true)
        {
            if (TradeWarEffect != null)
            {
                if (state == 2)
                {
                    TradeWarEffect.SetActive(true);
                    TradeWarState.SetActive(true);
                }
                else
                {
                    TradeWarEffect.SetActive(false);
                    TradeWarState.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 活动按钮信息
    /// </summary>
    /// <param name="act"></param>
    /// <param name="state"></param>
    public void ShowActiveByState(ActiveInfo act, int state) 
    {
        // Adds, updates or removes one server-driven activity button, keyed by the name Btn_Act_
        // plus act.ID, so a repeated ID updates the same button. The call is ignored outside scene
        // type 0 and the world tree.
        if ((int)UnitySingleton<SceneManager>.Instance.CurSceneType != 0 && UnitySingleton<SceneManager>.Instance.CurSceneType != SCENETYPE.ROOM_USAGE_WORLDTREE)
        {
            return;
        }

        // The hidden template is found on first use and then cloned for each new activity.
        if (objActive == null)
        {
            objActive = transform.FindChild("ActiveList/BtnList/Btn_Act").gameObject;
        }

        GameObject obj = checkActive("Btn_Act_" + act.ID);

        //显示1为0帐号才显示
        if (act.BShow == 1 && UnitySingleton<UIManager>.Instance.CountryStateValue.ContainsKey(act.ID) && UnitySingleton<UIManager>.Instance.CountryStateValue[act.ID] != 0)
        {
            state = 0;
        }

        // The vault activity is hidden once the player's script variable equals its Max plus
        // CameState().
        if(act.BaoKu == 14)//宝库奖励
        {
            if(UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData(act.scripvar.Name) == act.scripvar.Max + UnitySingleton<UIManager>.Instance.CameState())
            {
                state = 0;
            }
        }
        
        // State 0 removes an existing button, and DelActiveInList destroys the clone. Any other
        // value either creates the button or passes the new data to the existing one.
        if(state == 0)
        {
            if(obj!=null)
                DelActiveInList(obj);
        }
        else
        {
            if (obj == null)
            {
                // New clones go to the end of listActive. When the grid is collapsed they are
                // stacked at slot 0 with scale zero and their effect off, matching the other
                // hidden buttons.
                obj = (GameObject)GameObject.Instantiate(objActive);
                obj.SetActive(true);
                obj.transform.parent = objActive.transform.parent;
                obj.transform.localPosition = GetActivePosition(listActive.Count);
                obj.transform.localScale = Vector3.one;
                obj.name = "Btn_Act_" + act.ID;
                obj.GetComponent<Item_ActiveDymic>().SetData(act, state);

                if (bShowBtnlist)
                {
                    obj.transform.localPosition = GetActivePosition(listActive.Count);
                }
                else
                {
                    obj.transform.localPosition = GetActivePosition(0);
                    obj.transform.localScale = Vector3.zero;
                    obj.GetComponent<Item_ActiveDymic>().ShowEffect(false);
                }

                listActive.Add(obj);
            }
            else
            {
                obj.GetComponent<Item_ActiveDymic>().SetData(act, state);
            }
        }
    }

    /// <summary>
    /// 活动按钮信息
    /// </summary>
    /// <param name="type"></param>
    /// <param name="bshow"></param>
    public void ShowActiveByState(int type, bool bshow) 
    {
        // Maps types 1 to 11 to the fixed buttons. Types 3 to 8 and 11 ask for slots 0 to 6; types
        // 1, 2, 9 and 10 are appended at the end; any other type only reapplies the layout. Each
        // call ends with ResetTopRightPos, so slots are recomputed from list order.
        switch (type)
        {
            case 1:
                SetOtherBtnInRight(objBossReward, bshow);
                break;
            case 2:
                SetOtherBtnInRight(objGrandInfo, bshow);
                break;
            case 3:
                SetOtherBtnInRight(Btn_Control, bshow,  0);
                break;
            case 4:
                SetOtherBtnInRight(objFunction, bshow, 1);
                break;
            case 5:
                SetOtherBtnInRight(objShop, bshow, 2);
                break;
            case 6:
                SetOtherBtnInRight(Btn_Reward, bshow, 3);
                break;
            case 7:
                SetOtherBtnInRight(Btn_CopyRoom, bshow, 4);
                break;
            case 8:
                SetOtherBtnInRight(Btn_Active, bshow, 5);
                break;
            case 9:
                SetOtherBtnInRight(Btn_FirstCharge, bshow);
                break;
            case 10:
                SetOtherBtnInRight(Btn_OnlineReward, bshow);
                break;
            case 11:
                SetOtherBtnInRight(Btn_TradeWar, bshow, 6);
                break;
        }

        ResetTopRightPos();
    }

    /// <summary>
    /// Shows a fixed button and inserts it at pos, or appends it when pos is past the end. For
    /// example, pos 6 with 4 entries appends at index 4. A button already in the list stays where
    /// it is. Hiding scales the button to zero and removes it from the list without destroying it.
    /// </summary>
    private void SetOtherBtnInRight(GameObject obj, bool bshow, int pos)
    {
        GameObject op = null;
        if (obj == null)
        {
            return;
        }
        obj.SetActive(bshow);
        op = checkActive(obj.name);
        if (bshow)
        {
            obj.transform.localScale = Vector3.one;
            if (op == null)
            {
                obj.transform.localPosition = GetActivePosition(pos);
                if (pos > listActive.Count)
                {
                    listActive.Add(obj);
                }
                else
                {
                    listActive.Insert(pos, obj);
                } 
            }
        }
        else
        {
            obj.transform.localScale = Vector3.zero;
            if (op != null)
            {
                DelActiveInList(op);
            }
        }
    }


    /// <summary>
    /// Same as the slotted overload, except that a newly shown button is always appended after the
    /// current entries.
    /// </summary>
    private void SetOtherBtnInRight(GameObject obj, bool bshow)
    {
        GameObject op = null;
        if (obj == null)
        {
            return;
        }
        
        obj.SetActive(bshow);
        op = checkActive(obj.name);
        if (bshow)
        {
            obj.transform.localScale = Vector3.one;
            if(op == null)
            {
                obj.transform.localPosition = GetActivePosition(listActive.Count);
                listActive.Add(obj);
            }
        }
        else
        {
            obj.transform.localScale = Vector3.zero;
            if(op != null)
            {
                DelActiveInList(op);
            }
        }
    }

    /// <summary>
    /// 数岁4个一行
    /// </summary>
    private Vector3 GetActivePosition(int pos)
    {
        // Four slots per row, growing left and down. The column (pos % 4) steps 82 units left and
        // the row (pos / 4) steps 85 units down. For example, pos 0 gives (-215, -18), pos 3 gives
        // (-461, -18) and pos 5 gives (-297, -103).
        int hang = pos % 4;
        int lie = pos / 4;
        Vector3 vp = new Vector3(-215 - 82 * hang, -18 - 85 * lie, 0);
        return vp;
    }

    public void ClearAllTopRight()
    {
        // Destroys and removes only the Btn_Act_ clones; the fixed buttons stay in the list.
        for (int i = 0; i < listActive.Count; i++)
        {
            if (listActive[i] != null && listActive[i].name.StartsWith("Btn_Act_"))
            {
                Destroy(listActive[i]);
                listActive.Remove(listActive[i]);
                // Remove shifts the later entries down by one, so i is stepped back to check the
                // entry that moved into this index.
                i--;
            }
        }
    }

    private void DelActiveInList(GameObject obj)
    {
        // While scanning, every entry after the match is moved one slot back; with no match
        // nothing changes. Removal then goes by reference, and only Btn_Act_ clones are destroyed,
        // while fixed buttons are just taken out of the list.
        int oup = -1;
        for (int i = 0; i < listActive.Count; i++)
        {
            
            if (listActive[i].name == obj.name)
            {
                oup = i;
            }
            if (oup != -1 && i > oup)
            {
                int ip = i - 1;
                listActive[i].transform.localPosition = GetActivePosition(ip);
            }
        }

        if (oup != -1)
        {
            listActive.Remove(obj);
            if (obj != null && obj.name.StartsWith("Btn_Act_"))
            {
                Destroy(obj);
            }
        }
    }

    private GameObject checkActive(string aname)
    {
        // Linear search by name that skips null entries and returns the first match, or null if
        // there is none.
        for (int i = 0; i < listActive.Count; i++)
        {
            if (listActive[i] != null && listActive[i].name == aname)
            {
                return listActive[i];
            }
        }
        return null;
    }

    public void ResetTopRightPos()
    {
        // Positions entries from index 1 onward according to their index; index 0 is never moved.
        // When expanded, only the position is set. When collapsed, entries are stacked at slot 0
        // with scale zero and their effects off.
        Vector3 ActiveZero = GetActivePosition(0);
        for (int i = 1; i < listActive.Count; i++)
        {
            if (listActive[i] != null)
            {
                if (bShowBtnlist)
                {
                    listActive[i].transform.localPosition = GetActivePosition(i);
                }
                else
                {
                    listActive[i].transform.localPosition = ActiveZero;
                    listActive[i].transform.localScale = Vector3.zero;
                    if (listActive[i].name.StartsWith("Btn_Act_"))
                    {
                        listActive[i].GetComponent<Item_ActiveDymic>().ShowEffect(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Expands the grid if it is collapsed, then spawns an active copy of the EffectReach object
    /// under the reward button at a fixed offset. This method keeps no reference to the copy.
    /// </summary>
    public void ReachEffectFly() {
        ShowBtnList();
        GameObject obj = (GameObject)GameObject.Instantiate(reachEffectObj);
        obj.transform.parent = Btn_Reward.transform;
        obj.transform.localPosition = new Vector3(-245,-530,-100);
        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);
    }

}
