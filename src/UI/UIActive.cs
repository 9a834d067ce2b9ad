using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 活动: the daily vitality tab of UIExercise (child "Active"), laid out as UIReward: category
/// tiles "Target/Grid" (template "Item_Target", named "Item_Target" + n), goal rows "Active/Grid"
/// (template "Item_Active"), drag controls "Target" and "Active". The vitality gained (the claimed
/// goals' RewardValue) fills "Step/Slider" and "Step/Label" up to the last stage of table
/// "VitalityStage"; stage n's box "Step/reward" + n lights "effect_Active_Tip_blue" once reached,
/// and ShowGoods shows its goods in "StepGoods" ("Label", "GoodsItem0..3" with UIDemonGoods),
/// closed by "StepGoods/Btn_CloseGoods".
/// </summary>
public class UIActive : UIWindow
{
    const int MaxStageGoods = 4;

    bool bInit = false;
    UIGrid targetGrid;
    UIGrid activeGrid;
    GameObject objTarget;
    GameObject objActive;
    UIDragControl uiDragT;
    UIDragControl uiDragA;
    VitalityStage stage;

    List<Item_Target> listTarget = new List<Item_Target>();
    // script index -> its goal row of the shown category
    Dictionary<int, Item_Active> listActive = new Dictionary<int, Item_Active>();

    void InitCompent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        targetGrid = transform.FindChild("Target/Grid").GetComponent<UIGrid>();
        activeGrid = transform.FindChild("Active/Grid").GetComponent<UIGrid>();
        objTarget = transform.FindChild("Item_Target").gameObject;
        objActive = transform.FindChild("Item_Active").gameObject;
        uiDragT = transform.FindChild("Target").GetComponent<UIDragControl>();
        uiDragA = transform.FindChild("Active").GetComponent<UIDragControl>();
        stage = MyXML.LoadXml<VitalityStage>((TextAsset)Resources.Load("VitalityStage"));
        objTarget.SetActive(false);
        objActive.SetActive(false);
        transform.FindChild("StepGoods").gameObject.SetActive(false);
    }

    public override void Show()
    {
        InitCompent();
        // Rebuilt only when coming from hidden, as UIReward does.
        if (!showWindow)
        {
            SetGridTarget();
            UpdateActiveStep();
        }
        base.Show();
    }

    List<Vitality> Vitalitys()
    {
        return UnitySingleton<DataManager>.Instance.activeReward.vitalitySet.vitalist;
    }

    void SetGridTarget()
    {
        GridItems.Clear(targetGrid);
        listTarget.Clear();
        // the first category with a goal to claim, else the first
        int showType = 1;
        for (int n = 1; n <= Vitalitys().Count; n++)
        {
            if (HasReward(n))
            {
                showType = n;
                break;
            }
        }
        for (int n = 1; n <= Vitalitys().Count; n++)
        {
            GameObject obj = GridItems.Add(objTarget, targetGrid, "Item_Target" + n.ToString());
            obj.SetActive(true);
            obj.GetComponent<UICheckbox>().radioButtonRoot = targetGrid.transform;
            obj.GetComponent<UICheckbox>().isChecked = (n == showType);
            Item_Target it = obj.GetComponent<Item_Target>();
            it.SetData(n, HasReward(n));
            listTarget.Add(it);
        }
        uiDragT.Init(Vitalitys().Count, 10);
        targetGrid.sorted = true;
        targetGrid.repositionNow = true;
        SetGridActive(showType);
    }

    /// <summary>
    /// The goal rows of category type (1 is the first).
    /// </summary>
    public void SetGridActive(int type)
    {
        InitCompent();
        GridItems.Clear(activeGrid);
        listActive.Clear();
        Vitality vita = Vitalitys()[type - 1];
        foreach (SetList list in vita.list)
        {
            // Item_Active renames claimable and claimed rows itself, claimed ones last.
            GameObject obj = GridItems.Add(objActive, activeGrid, "0Item_Active" + (vita.Type * 100).ToString() + list.Index.ToString());
            obj.SetActive(true);
            Item_Active ia = obj.GetComponent<Item_Active>();
            listActive[(int)list.activeIdx] = ia;
            ia.CheckQuest(vita.Type, list.Index);
        }
        uiDragA.Init(vita.list.Count, 6);
        uiDragA.ReSetItem();
        activeGrid.sorted = true;
        activeGrid.repositionNow = true;
    }

    /// <summary>
    /// Goal scriptIdx's state changed to type (0: claimable, else claimed).
    /// </summary>
    public void UpdateActive(int scriptIdx, int type)
    {
        InitCompent();
        if (listActive.ContainsKey(scriptIdx))
        {
            listActive[scriptIdx].UpdateBtn(type);
        }
        for (int n = 1; n <= listTarget.Count; n++)
        {
            listTarget[n - 1].ShowEffect(HasReward(n));
        }
        UpdateActiveStep();
    }

    /// <summary>
    /// Shows the vitality gained and the stages reached.
    /// </summary>
    public void UpdateActiveStep()
    {
        InitCompent();
        int total = GetVitality();
        int max = stage.list[stage.list.Count - 1].Goal;
        transform.FindChild("Step/Slider").GetComponent<UISlider>().sliderValue = (float)total / max;
        transform.FindChild("Step/Label").GetComponent<UILabel>().text = total.ToString() + " / " + max.ToString();
        for (int i = 0; i < stage.list.Count; i++)
        {
            transform.FindChild("Step/reward" + (i + 1).ToString() + "/effect_Active_Tip_blue").gameObject.SetActive(total >= stage.list[i].Goal);
        }
    }

    /// <summary>
    /// The goods of stage index (0 is the first).
    /// </summary>
    public void ShowGoods(int index)
    {
        InitCompent();
        StageList step = stage.list[index];
        Transform objGoods = transform.FindChild("StepGoods");
        objGoods.FindChild("Label").GetComponent<UILabel>().text = step.Goal.ToString();
        for (int i = 0; i < MaxStageGoods; i++)
        {
            GameObject item = objGoods.FindChild("GoodsItem" + i.ToString()).gameObject;
            item.SetActive(i < step.reward.Count);
            if (i < step.reward.Count)
            {
                GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(step.reward[i].Name);
                item.GetComponent<UIDemonGoods>().Init(goods.GoodIndex, step.reward[i].Count);
            }
        }
        objGoods.gameObject.SetActive(true);
    }

    public override void OnUIEvent(string name, EUIEvent envent)
    {
        if (envent == EUIEvent.OnClick && name == "Btn_CloseGoods")
        {
            transform.FindChild("StepGoods").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 活跃度: the RewardValue of every goal claimed today.
    /// </summary>
    int GetVitality()
    {
        Dictionary<int, int> actives = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().playerActives;
        int total = 0;
        foreach (Vitality vita in Vitalitys())
        {
            foreach (SetList list in vita.list)
            {
                int state;
                if (actives.TryGetValue((int)list.activeIdx, out state) && state != 0)
                {
                    total += list.RewardValue;
                }
            }
        }
        return total;
    }

    /// <summary>
    /// Whether category type has a goal to claim now.
    /// </summary>
    bool HasReward(int type)
    {
        Dictionary<int, int> actives = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().playerActives;
        foreach (SetList list in Vitalitys()[type - 1].list)
        {
            int state;
            if (actives.TryGetValue((int)list.activeIdx, out state) && state == 0)
            {
                return true;
            }
        }
        return false;
    }
}
