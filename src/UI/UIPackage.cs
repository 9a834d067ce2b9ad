/// <summary>
/// The package window (UIManager.GetUIPapkage).
/// </summary>
public class UIPackage : UIWindow
{
    /// <summary>
    /// 药品的使用类型 (GoodsList.xml usetype)
    /// </summary>
    const int DrugUseType = 1;

    /// <summary>
    /// 查找可显示药品: puts the drugs of the main player's package into UIManager.ShowDrugGoods.
    /// </summary>
    public void FindDrug()
    {
        UIManager ui = UnitySingleton<UIManager>.Instance;
        ui.ShowDrugGoods.Clear();
        foreach (Goods goods in UnitySingleton<PlayerManager>.Instance.GetMainPlayer().PackageGoods)
        {
            GoodsData data = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName);
            if (data != null && data.UseType == DrugUseType)
            {
                ui.ShowDrugGoods.Add(goods);
            }
        }
    }
}
