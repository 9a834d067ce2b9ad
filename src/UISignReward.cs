/*
 * Lists sign-in reward days in a grid using pooled copies of the Item_SignReward template, one per
 * entry in SinginRewardInfo.rewardlist. Showing a hidden window returns the old items to the pool
 * and rebuilds the list. UpdateSign then refreshes a single day through listSign.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISignReward : UIWindow
{
    bool bInit = false;

    GameObject item_Sign;
    UIGrid grid;
    UIDragControl uiDrag;
    Dictionary<int, Item_SignReward> listSign = new Dictionary<int, Item_SignReward>();

    private void InitCompent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        item_Sign = transform.FindChild("Item_SignReward").gameObject;

        grid = transform.FindChild("Day/Grid").GetComponent<UIGrid>();
        uiDrag = transform.FindChild("Day").GetComponent<UIDragControl>();

        // Creates the Pool_Sign pool once from the template. AddSign takes objects from it and
        // InitShow hands them back.
        UnitySingleton<PoolManager>.Instance.CreatePool("Pool_Sign", item_Sign, 1, false);
    }

    public void InitShow()
    {
        // childCount is captured first and GetChild(0) is taken on each pass, so exactly the
        // original number of items is handed back to the pool.
        for (int i = grid.transform.childCount, j = 0; j < i; j++)
        {
            UnitySingleton<PoolManager>.Instance.BackPool("Pool_Sign", grid.transform.GetChild(0).gameObject);
        }

        // Day indices are 0-based, one per rewardlist entry.
        for (int n = 0; n < UnitySingleton<DataManager>.Instance.SinginRewardInfo.rewardlist.Count; n++)
        {
            AddSign(n);
        }

        uiDrag.Init(UnitySingleton<DataManager>.Instance.SinginRewardInfo.rewardlist.Count, 5);

        if (grid.transform.GetComponent<SpringPosition>() == null)
        {
            grid.transform.gameObject.AddComponent<SpringPosition>();
        }
        // Adds a SpringPosition if missing and points it at a fixed position, moving the list back
        // there after each rebuild.
        grid.transform.GetComponent<SpringPosition>().target = new Vector3(1.5f, 33.4f, 0);

        grid.sorted = true; // 确认排序
        grid.repositionNow = true;
    }

    public void AddSign(int day)
    {
        GameObject obj = UnitySingleton<PoolManager>.Instance.GetPool("Pool_Sign").GetObject();
        obj.transform.parent = grid.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        obj.name = "Item_Sign" + day.ToString();
        obj.gameObject.SetActive(true);
        Item_SignReward isr = obj.GetComponent<Item_SignReward>();
        // Indexer assignment lets a rebuild overwrite a day's previous entry instead of throwing
        // on a duplicate key.
        listSign[day] = isr;
        isr.InitData(day);
    }

    /// <summary>
    /// 更新签到
    /// </summary>
    public void UpdateSign(int day)
    {
        // Days not built yet are ignored.
        if (listSign.ContainsKey(day))
        {
            listSign[day].UpdateSign();
        }
    }

    public override void Show()
    {
        // Rebuilds only when hidden, so reselecting the Sign tab while it is visible leaves the
        // list unchanged.
        if (!showWindow)
        {
            InitCompent();
            InitShow();
            base.Show();

        }
    }
}
