using UnityEngine;

/// <summary>
/// One goods slot: child "IconSpr" (UISlicedSprite) the goods' icon, "Level" (UISlicedSprite) its
/// quality frame, "GoodsNumLabel" (UILabel) its count when more than one.
/// </summary>
public class Item_PackageBox : MonoBehaviour
{
    UISlicedSprite sprIcon;
    UISlicedSprite sprLevel;
    UILabel labNum;

    /// <summary>
    /// Empties the slot.
    /// </summary>
    public void InitCommpent()
    {
        if (sprIcon == null)
        {
            sprIcon = transform.FindChild("IconSpr").GetComponent<UISlicedSprite>();
            sprLevel = transform.FindChild("Level").GetComponent<UISlicedSprite>();
            labNum = transform.FindChild("GoodsNumLabel").GetComponent<UILabel>();
        }
        sprIcon.gameObject.SetActive(false);
        sprLevel.gameObject.SetActive(false);
        labNum.gameObject.SetActive(false);
    }

    public virtual void SetData(Goods goods)
    {
        GoodsData data = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName);
        sprIcon.gameObject.SetActive(true);
        sprIcon.spriteName = data.IconName;
        // 品质1及以下不显示边框
        sprLevel.gameObject.SetActive(data.Quality > 1);
        if (data.Quality > 1)
        {
            sprLevel.spriteName = UnitySingleton<GoodsManager>.Instance.GetLevelIconName(data.Quality);
        }
        labNum.gameObject.SetActive(goods.Num > 1);
        labNum.text = goods.Num.ToString();
    }
}
