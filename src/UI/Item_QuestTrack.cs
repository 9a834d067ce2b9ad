using UnityEngine;

/// <summary>
/// One row of the quest track list (pool "Item_QuestTrack"): child "Label" (UILabel) shows the
/// quest text, "Frame_Check" marks the selected row, "GoodsIcon" (UISlicedSprite) shows the goods
/// the quest asks for. Clicks go to UIQuestTrack by the row's name.
/// </summary>
public class Item_QuestTrack : MonoBehaviour
{
    UILabel labInfo;
    GameObject objCheck;
    UISlicedSprite sprGoods;

    void InitCompent()
    {
        if (labInfo != null)
        {
            return;
        }
        labInfo = transform.FindChild("Label").GetComponent<UILabel>();
        objCheck = transform.FindChild("Frame_Check").gameObject;
        sprGoods = transform.FindChild("GoodsIcon").GetComponent<UISlicedSprite>();
    }

    public void Init(string info)
    {
        Init(info, false, null);
    }

    public void Init(string info, bool bCheck, GoodsData goods)
    {
        InitCompent();
        labInfo.text = info;
        SetCheck(bCheck);
        sprGoods.gameObject.SetActive(goods != null);
        if (goods != null)
        {
            sprGoods.spriteName = goods.IconName;
        }
    }

    public void SetCheck(bool bCheck)
    {
        InitCompent();
        objCheck.SetActive(bCheck);
    }

    /// <summary>
    /// Back to the pool, which takes the row out of the list at once.
    /// </summary>
    public void DestroyMe()
    {
        UnitySingleton<PoolManager>.Instance.BackPool("Item_QuestTrack", gameObject);
    }
}
