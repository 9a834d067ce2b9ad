/*
 * A three-slot potion picker. ShowUIDrugList returns at once for players of level 6 or below. It
 * then refreshes the drug list through the package UI. If the list is empty it shows a tip whose
 * text depends on VIP level; otherwise it opens the window. Opening sorts UIManager.ShowDrugGoods
 * by GoodIndex and fills at most three slots. Clicking a slot sends a hotkey request for that good
 * and hides the window. DeletDrugList refills the slots only while the window is open.
 */
using System;
using UnityEngine;
public class UIDrugList : UIWindow
{
    bool bInit;
    bool bShow;
    /// <summary>
    /// One entry per child object named goods0, goods1 and goods2, so the slot index equals the
    /// numeric suffix in the click name.
    /// </summary>
    Item_PackageBox[] drugitem = new Item_PackageBox[3];
    private void InitCompent()
    {
        // Child lookups happen only on the first call, but FindDrug below runs on every call, so
        // each call refreshes the drug list.
        if (!bInit)
        {
            for (int i=0; i<3; i++)
            {
                drugitem[i] = transform.FindChild("goods"+i.ToString()).GetComponent<Item_PackageBox>();
            }
            bInit = true;
        }
        //查找可显示药品
        UnitySingleton<UIManager>.Instance.GetUIPapkage().FindDrug();
    }
    private void InitData()
    {
        InitCompent();
        int Num = 0;
        // Sorting happens before the slots are filled, so slot i always holds the i-th good in
        // GoodIndex order, which _OnClik relies on when it indexes the same list.
        UnitySingleton<UIManager>.Instance.ShowDrugGoods.Sort(ComperPackegPos);
        // Every slot is reset and hidden first, so slots left over from a longer earlier list
        // disappear when the list shrinks.
        for (int i = 0; i < 3; ++i)
        {
            drugitem[i].InitCommpent();
            drugitem[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < UnitySingleton<UIManager>.Instance.ShowDrugGoods.Count; ++i)
        {
            Num += 1;
            // Num reaches 4 on the fourth good, so with five goods only goods 0 to 2 fill slots
            // and the last two are never shown.
            if (Num > 3) break;
            drugitem[i].SetData(UnitySingleton<UIManager>.Instance.ShowDrugGoods[i]);
            drugitem[i].gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Orders goods by ascending GoodIndex, looked up in GoodsManager by each good's OrgName.
    /// </summary>
    int ComperPackegPos(Goods a, Goods b)
    {
        GoodsData dataA = UnitySingleton<GoodsManager>.GetInstance().GetGoods(a.OrgName);
        GoodsData dataB = UnitySingleton<GoodsManager>.GetInstance().GetGoods(b.OrgName);

        if (dataA.GoodIndex < dataB.GoodIndex) 
            return -1;
        return 1;
    }

    public override void Show()
    {
        bShow = true;
        InitData();
        base.Show();
    }

    public void ShowUIDrugList()
    {
        if (UnitySingleton<PlayerManager>.GetInstance().GetMainPlayer().byLevel <= 6)
        {
            return;
        }

        InitCompent();

        // The tip id picks the message. 160148 is used at VIP level 0; 160149 is formatted with
        // the VIP level and is the id that OnMessageBox reacts to.
        if (UnitySingleton<UIManager>.GetInstance().ShowDrugGoods.Count == 0)
        {
            if (UnitySingleton<PlayerManager>.GetInstance().GetMainPlayer().VipLevel == 0)
            {
                UnitySingleton<UIManager>.GetInstance().CreateTip(false, 160148, UnitySingleton<DataManager>.GetInstance().GetString(160148), this);
            }
            else
            {
                UnitySingleton<UIManager>.GetInstance().CreateTip(false, 160149, UnitySingleton<DataManager>.GetInstance().GetString(160149, UnitySingleton<PlayerManager>.GetInstance().GetMainPlayer().VipLevel.ToString()), this);
            }
        }
        else
        {
            Show();
        }
    }

    public override void OnMessageBox(int index, EBtnType btnType)
    {
        switch (btnType)
        {
            case EBtnType.OK:
                // Only the OK button on the 160149 tip sends a shop-open request, with NPC id 0.
                if (index == 160149)
                {
                    MSGC2S_SHOPOPEN req = new MSGC2S_SHOPOPEN();
                    req.nNpcID = 0;
                    UnitySingleton<NetManager>.GetInstance().GetGameNet().Send(MySerializer.Serialize(req));
                }
                break;
            default:
                break;
        }
    }

    public override void Hide()
    {
        bShow = false;
        base.Hide();
    }

    public override void OnUIEvent(string name, EUIEvent envent)
    {
        switch (envent)
        {
            case EUIEvent.OnClick:
                _OnClik(name);
                break;
            default:
                break;
        }
    }

    void _OnClik(string name)
    {
        if (name.StartsWith("goods"))
        {
            // A bare "goods" name has no index and is ignored. For "goods2" the suffix parses to 2
            // and selects the third sorted good. A non-numeric suffix would make int.Parse throw.
            if (name.Replace("goods", string.Empty).Equals(string.Empty)) return;

            int index = int.Parse(name.Replace("goods", string.Empty));

            Goods good=UnitySingleton<UIManager>.GetInstance().ShowDrugGoods[index];

            if (good != null)
            {
                GoodsData pData = UnitySingleton<GoodsManager>.Instance.GetGoods(good.OrgName);

                if (pData != null)
                {
                    MSGC2S_SETHOTKEY req = new MSGC2S_SETHOTKEY();
                    req.ucIndex = 18;
                    // The hotkey value sent is the good's GoodIndex from GoodsManager, not its
                    // list position.
                    req.unKeyVal = (uint)pData.GoodIndex;
                    UnitySingleton<NetManager>.GetInstance().GetGameNet().Send(MySerializer.Serialize(req));
                }
            }
            // The window hides after any slot click, even when no request was sent.
            Hide();
        }
    }

    /// <summary>
    /// This parameterless click handler hides the window.
    /// </summary>
    private void OnClick()
    {
        Hide();
    }

    //删除药品
    public void DeletDrugList()
    {
        // bShow is set by Show and cleared by Hide, so a deletion while the window is closed does
        // no work.
        if (bShow)
        {
            InitData();
        }
    }
}
