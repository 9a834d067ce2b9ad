using UnityEngine;

/// <summary>
/// One reward goods: child "Icon" (UISlicedSprite) its icon, "Level" (UISlicedSprite) its quality
/// frame, "NumLabel" (UILabel) its count; a click on "Icon" shows the goods' tips.
/// </summary>
public class UIDemonGoods : UIController
{
    GoodsData goods;

    public void Init(int id, int count)
    {
        goods = UnitySingleton<GoodsManager>.Instance.GetGoods(id);
        UISlicedSprite sprIcon = transform.FindChild("Icon").GetComponent<UISlicedSprite>();
        UISlicedSprite sprLevel = transform.FindChild("Level").GetComponent<UISlicedSprite>();
        UILabel labNum = transform.FindChild("NumLabel").GetComponent<UILabel>();

        sprIcon.spriteName = goods.IconName;
        // 品质1及以下不显示边框
        sprLevel.gameObject.SetActive(goods.Quality > 1);
        if (goods.Quality > 1)
        {
            sprLevel.spriteName = UnitySingleton<GoodsManager>.Instance.GetLevelIconName(goods.Quality);
        }
        labNum.text = count.ToString();
    }

    public override void OnUIEvent(string name, EUIEvent envent)
    {
        if (envent == EUIEvent.OnClick && name == "Icon" && goods != null)
        {
            UnitySingleton<UIManager>.Instance.ShowGoodsTips(goods, ShowType.SHOW_OTHER);
        }
    }
}
