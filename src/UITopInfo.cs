/*
 * Runs the top info panel for the selected target: head icon, level, name, HP bar and up to ten
 * buff slots, all read from UIManager.SelectObject. It also holds the network delay label, the
 * duel round timer and a context menu for player targets. Awake caches every child.
 * ShowSelectHeadInfo fills the panel by object type and then sets buff icons through
 * UpdateBuffCount. Update refreshes buff fill amounts every fifth frame. Menu button clicks send
 * friend, team, blacklist or info requests, using the name label's text as the target name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 顶部信息窗口
/// 显示选中对象头像血量
/// </summary>
public class UITopInfo : UIWindow
{
    private bool IsShow = false;       //窗口是否显示
    private UISprite         uiHead;              //选中对象头像UI
    private UISlider         uiHP;                //选中对象血条UI
	private UILabel			lab_netDelayTime;
    private UIDuelTop uiDuelTop;

    private UILabel uiLv;
    private UILabel uiName;
    private GameObject objHeadUI;

    private GameObject objChoseUI;      //点击自己头像显示
    /// <summary>
    /// Ten slots, found as BuffList/Buff0 to Buff9. Both buff loops below hard-code the same count
    /// of 10.
    /// </summary>
    private List<UIFill> uiBuffList = new List<UIFill>();//buff技能

    private static Dictionary<string, int> os;

    void Awake()
    {
        IsShow = false;
        objHeadUI = transform.FindChild("NpcHeadUI").gameObject;
        uiHead = transform.Find("NpcHeadUI/Head").GetComponent<UISprite>();
        uiHP = transform.Find("NpcHeadUI/Hp").GetComponent<UISlider>();
        uiLv = transform.Find("NpcHeadUI/Lv").GetComponent<UILabel>();
        lab_netDelayTime = transform.FindChild("Label_NetDelay").GetComponent<UILabel>();
		lab_netDelayTime.gameObject.SetActive(true);
		// The delay label is forced visible and moved to a fixed local position when the panel
		// wakes.
		lab_netDelayTime.transform.localPosition = new Vector3(0, -60, 900);
        uiDuelTop = transform.FindChild("UIDuelTopTime").GetComponent<UIDuelTop>();
        uiName = transform.Find("NpcHeadUI/Name").GetComponent<UILabel>();
        for(int i = 0; i < 10; i++)
        {
            uiBuffList.Add(transform.Find("NpcHeadUI/BuffList/Buff"+i).GetComponent<UIFill>());
        }

        objChoseUI = transform.FindChild("Player_ChoiseMenu").gameObject;
        objChoseUI.SetActive(false);
    }

    public void ShowColosseum()
    {
        transform.FindChild("Label_NetDelay").gameObject.SetActive(true);
    }

    public void showTopDuel(int time)
    {
        // Looked up again if the reference is missing, so these calls still work before or without
        // Awake.
        if (uiDuelTop == null)
        {
            uiDuelTop = transform.FindChild("UIDuelTopTime").GetComponent<UIDuelTop>();
        }
        uiDuelTop.ShowTime(time);
    }

    public void ShowNormal()
    {
        transform.FindChild("Label_NetDelay").gameObject.SetActive(true);
        if (uiDuelTop == null)
        {
            uiDuelTop = transform.FindChild("UIDuelTopTime").GetComponent<UIDuelTop>();
        }
        uiDuelTop.Hide();
    }

    public void ShowDuel()
    {
        objHeadUI.SetActive(false);
        // Unlike showTopDuel and ShowNormal, this relies on Awake having cached uiDuelTop.
        uiDuelTop.Hide();
    }
    /// <summary>
    /// 显示selectObject血量和头像
    /// </summary>
    public void ShowSelectHeadInfo()
    {
        // In express and level-arena scenes the panel is left exactly as it was.
        if(UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_EXPRESS 
            || UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_LEVELARENA)
        {
            return;
        }
        int level = 0;
        float hpBar = 1;
        string icon = string.Empty;
        string typeicon=string.Empty;
        string sprName = string.Empty;

        // SelectObject must be non-null and a Role here, since it is cast directly.
        level = ((Role)UnitySingleton<UIManager>.Instance.SelectObject).byLevel;
        hpBar = ((Role)UnitySingleton<UIManager>.Instance.SelectObject).curHpBarValue();

        switch (UnitySingleton<UIManager>.Instance.SelectObject.Type)
        {
            case BaseObject.OBJECT_TYPE.NTYPE_MONSTER:
                byte bHostility = ((Monster)UnitySingleton<UIManager>.Instance.SelectObject).canAttactBySelf;
                if (bHostility == 0)
                {
                    //red
                    typeicon = "Icon_0023"; 
                }
                else
                {
                    //green
                    typeicon = "Icon_0022";
                }
                Monster.ENMONSTERTYPE monsterType = (Monster.ENMONSTERTYPE)((Monster)UnitySingleton<UIManager>.Instance.SelectObject).m_MonsterType;
                // Carriage, environment, function and Other monsters share one icon, and gather
                // NPCs get another. Regular monsters take an icon from their class in
                // DataManager's monster data, looked up by OrgName. A class not listed leaves the
                // icon empty.
                switch (monsterType)
                {
                    // Npc
                    case Monster.ENMONSTERTYPE.EEMTYPE_CARRIAGE:
                        icon =  "Icon_0025";
                        break;
                    // '鸡蛋' 石头
                    case Monster.ENMONSTERTYPE.EEMTYPE_ENVOBJECT:
                        icon = "Icon_0025";
                        break;
                    
                    case Monster.ENMONSTERTYPE.Other:
                        icon = "Icon_0025";
                        break;
                    // 功能Npc
                    case Monster.ENMONSTERTYPE.EEMTYPE_FUNCTION:
                        icon = "Icon_0025";
                        break;
                    // 采集Npc 
                    case Monster.ENMONSTERTYPE.EEMTYPE_GATHERNPC:
                        icon = "Icon_0021";
                        break;
                    case Monster.ENMONSTERTYPE.NEMTYPE_MONSERT:
                        // 怪物是Npc的话 根据怪物的等级和类型显示不同的Icon 
                        byte bMonsterClass = UnitySingleton<DataManager>.GetInstance().GetMonster(UnitySingleton<UIManager>.Instance.SelectObject.OrgName).baseProperty.NClass;
                        switch ((MONSTER_CLASS)bMonsterClass)
                        {
                            case MONSTER_CLASS.Normal:
                                icon = "Icon_0024";
                                break;
                            case MONSTER_CLASS.Pro:
                                icon = "Icon_0052";
                                break;
                            case MONSTER_CLASS.Special:
                                icon = "Icon_0052";
                                break;
                            case MONSTER_CLASS.Boss:
                            case MONSTER_CLASS.WorldBoss:
                                icon = "Icon_0053";
                                break;
                        }
                        break;
                }
                //monster
                //NPC显示等级，怪显示N
                uiHP.sliderValue = hpBar;
                // The level number appears only when the monster type's value is 0 or the scene is
                // the world tree scene. Otherwise the label shows "N".
                if ((int)monsterType == 0 ||
                   UnitySingleton<SceneManager>.Instance.CurSceneType == SCENETYPE.ROOM_USAGE_WORLDTREE)
                {
                    //monster
                    uiLv.text = level.ToString();
                }
                else
                {
                    uiLv.text = "N";
                }
                uiHead.spriteName = icon;
                // Monster and player heads use different scales and positions, so switching target
                // type moves the head sprite.
                uiHead.transform.localScale = new Vector3(76, 69, 1);
                uiHead.transform.localPosition = new Vector3(111.4f, -41.3f, 0);
                break;
            case BaseObject.OBJECT_TYPE.NTYPE_PLAYER:
                //player
                uiHP.sliderValue = hpBar;
                icon = MySingleton<Helper>.Instance.GetHeadIcon(((Player)UnitySingleton<UIManager>.Instance.SelectObject).byHead);
                uiLv.text = level.ToString();
                uiHead.transform.localScale = new Vector3(52, 61, 1);
                uiHead.transform.localPosition = new Vector3(111f,-38f, 0);
                break;
        }
        objHeadUI.SetActive(true);
        // The sprite is assigned again after the switch, which is where the player head icon takes
        // effect. For other object types the icon stays empty, and the HP and level from the last
        // target remain.
        uiHead.spriteName = icon;
        uiName.text = UnitySingleton<UIManager>.Instance.SelectObject.DisName;

        //显示buff
        UpdateBuffCount();
    }

    /// <summary>
    /// 隐藏目标头像血量信息
    /// </summary>
    public void HideHeadInfo()
    {
        objHeadUI.SetActive(false);
        objChoseUI.SetActive(false);
    }

    /// <summary>
    /// 更新选中对象血量
    /// </summary>
    public void UpdateHp()
    {
        // Skipped while the window is hidden. Otherwise the selection must be a Role, as above.
        if (!IsShow) return;

        float hpBar = ((Role)UnitySingleton<UIManager>.Instance.SelectObject).curHpBarValue();
        uiHP.sliderValue = hpBar;
    }

	public override void Show()
	{
		IsShow = true;
		base.Show();
		UpdateBuffCount();
	}

	public override void Hide()
	{
		// Unlike Show, this does not call base.Hide. Hiding here means clearing IsShow and closing
		// the head panel and the menu.
		IsShow = false;
		HideHeadInfo();
	}

    void Update()
    {
        UpdateBuffList();
		UpdatePing();
    }

	void UpdatePing()
    {
	}
    void UpdateBuffList()
    {
        // Runs only on frames divisible by 5, for example frame 10 but not frame 11.
        if (Time.frameCount % 5 != 0)
        {
            return;
        }
        
        // Buffs are read only when there is a monster or player target. Any other selection leaves
        // the slots as they are.
        if (UnitySingleton<UIManager>.Instance.SelectObject == null)
        {
            return;
        }

        if (UnitySingleton<UIManager>.Instance.SelectObject.Type == BaseObject.OBJECT_TYPE.NTYPE_MONSTER ||
            UnitySingleton<UIManager>.Instance.SelectObject.Type == BaseObject.OBJECT_TYPE.NTYPE_PLAYER)
        {
            int iCount = ((Role)UnitySingleton<UIManager>.Instance.SelectObject).BuffList.Count;

            for (int i = 0; i < 10; ++i)
            {
                if (i >= iCount)
                {
                    break;
                }
                int index = i;
                if( iCount > 10)
                {
                    // When there are more than ten buffs, the last ten are shown. With 13 buffs,
                    // slot 0 maps to entry 3 and slot 9 to entry 12.
                    index = i+iCount-10;
                }
               
                float value = 0;
                if (((Role)UnitySingleton<UIManager>.Instance.SelectObject).BuffList[index].LastTime > 0)
                {
                    // Fill is the elapsed fraction: LastTime 10 and RemainderTime 4 give 0.6. A
                    // LastTime of 0 or less gives 0. Multiplying by 1.0 makes the division
                    // floating point.
                    value = (1 - (float)(1.0 * ((Role)UnitySingleton<UIManager>.Instance.SelectObject).BuffList[index].RemainderTime
                       / ((Role)UnitySingleton<UIManager>.Instance.SelectObject).BuffList[index].LastTime));
                }

                uiBuffList[i].SetFill(value);

                if (i > iCount)
                {
                    uiBuffList[i].SetActive(false);
                }
                else
                {
                    uiBuffList[i].SetActive(true);
                }

            }
        }
    }

    public void UpdateBuffCount() 
    {
        if (UnitySingleton<UIManager>.Instance.SelectObject == null)
        {
            return;
        }

        if (UnitySingleton<UIManager>.Instance.SelectObject.Type == BaseObject.OBJECT_TYPE.NTYPE_MONSTER ||
            UnitySingleton<UIManager>.Instance.SelectObject.Type == BaseObject.OBJECT_TYPE.NTYPE_PLAYER)
        {
            int iCount = ((Role)UnitySingleton<UIManager>.Instance.SelectObject).BuffList.Count;

            // Slots past the buff count are hidden only here; UpdateBuffList stops at the count
            // and never hides them. Show and ShowSelectHeadInfo call this to set visibility and
            // icons.
            for (int i = 0; i < 10; ++i)
            {
                // 避免超出最大值
                if (i >= iCount)
                {
                    uiBuffList[i].SetActive(false);
                    continue;
                }
                int index = i;
                if (iCount > 10)
                {
                    // Uses the same newest-ten offset as UpdateBuffList, so icons and fill amounts
                    // refer to the same buff entry.
                    index = i + iCount - 10;
                }
                uiBuffList[i].SetActive(true);
                uiBuffList[i].SetIcon(((Role)UnitySingleton<UIManager>.Instance.SelectObject).BuffList[index].Icon);
            }
        }
    }

    public override void OnUIEvent(string name, EUIEvent envent)
	{
        switch (envent)
		{
			case EUIEvent.OnClick:
                Onclick(name);
				break;
			default:
				break;
		}
	}

    void Onclick(string name)
    {
        switch (name)
        {
            case "Close":
                objChoseUI.SetActive(false);
                break;

            case "Btn_AddFrend":
                // The friend request is addressed by the displayed name label, not by the object's
                // id. The blacklist request below uses the same message with nType 3.
                MSGC2S_NRELATION_ADD Add = new MSGC2S_NRELATION_ADD();
                Add.nType = 1;
                Add.szName = uiName.text;
                UnitySingleton<NetManager>.GetInstance().GetGameNet().Send(MySerializer.Serialize(Add));
                objChoseUI.SetActive(false);
                break;
            case "Btn_Chat":
                objChoseUI.SetActive(false);
                UnitySingleton<UIManager>.GetInstance().ShowPrivateChat(UnitySingleton<UIManager>.Instance.SelectObject.OrgName);
                break;
            case "Btn_Group":
                // In the camp battle scene no invite is sent, and tip 100282 is shown instead.
                if (UnitySingleton<SceneManager>.Instance.CurSceneType != SCENETYPE.ROOM_USAGE_CAMPBATTLE)
                {
                    MSGC2S_INVITE2TEAM req = new MSGC2S_INVITE2TEAM();
                    req.szName = uiName.text;
                    UnitySingleton<NetManager>.GetInstance().GetGameNet().Send(MySerializer.Serialize(req));
                }
                else
                {
                    UnitySingleton<UIManager>.GetInstance().ShowTip(0, UnitySingleton<DataManager>.GetInstance().GetString(100282));
                }
                // Every action button closes the menu whether or not a request was sent.
                objChoseUI.SetActive(false);
                break;
            case "Btn_QuestInfo":
                // The role info check uses the selected object's ID, unlike the name-based
                // requests.
                UnitySingleton<NetManager>.GetInstance().CheckRoleInfo(UnitySingleton<UIManager>.Instance.SelectObject.ID);
                objChoseUI.SetActive(false);
                break;
			case "Head":
				// Clicking the head opens the menu only for player targets.
				if(UnitySingleton<UIManager>.Instance.SelectObject.Type == BaseObject.OBJECT_TYPE.NTYPE_PLAYER)
					objChoseUI.SetActive(true);
				break;

            case "Btn_Foe":
                MSGC2S_NRELATION_ADD BlackList = new MSGC2S_NRELATION_ADD();
                BlackList.nType = 3;
                BlackList.szName = uiName.text;
                UnitySingleton<NetManager>.GetInstance().GetGameNet().Send(MySerializer.Serialize(BlackList));
                objChoseUI.SetActive(false);
                break; 

            case "Btn_RequestInTeam":
                if (UnitySingleton<SceneManager>.Instance.CurSceneType != SCENETYPE.ROOM_USAGE_CAMPBATTLE)
                {
                    // A join request goes out only when teamLeaderID is 0. Otherwise tip 130305 is
                    // shown.
                    if (UnitySingleton<DataManager>.GetInstance().teamLeaderID == 0)
                    {
                        MSGC2S_REQUESTJOINTEAM request = new MSGC2S_REQUESTJOINTEAM();
                        request.dwBeReqUserID = UnitySingleton<UIManager>.Instance.SelectObject.ID;
                        request.szName = uiName.text;
                        UnitySingleton<NetManager>.GetInstance().GetGameNet().Send(MySerializer.Serialize(request));
                    }
                    else
                    {
                        UnitySingleton<UIManager>.GetInstance().ShowTip(0, UnitySingleton<DataManager>.GetInstance().GetString(130305));
                    }
                }
                else
                {
                    UnitySingleton<UIManager>.GetInstance().ShowTip(0, UnitySingleton<DataManager>.GetInstance().GetString(100282));
                }
                objChoseUI.SetActive(false);
                break; 	

            default:
                break;
        }
    }
}
