/// <summary>
/// One slot of the temple storage (BoxPackage/Box_PackageItemN); GoodsID is the id of the goods in
/// it, 0 when empty. Clicks go to UITempleStorage by the slot's name.
/// </summary>
public class ItemStorage : Item_PackageBox
{
    public uint GoodsID = 0;

    /// <summary>
    /// Empties the slot.
    /// </summary>
    public void InitCompent()
    {
        InitCommpent();
        GoodsID = 0;
    }

    public override void SetData(Goods goods)
    {
        base.SetData(goods);
        GoodsID = goods.ID;
    }
}
