/// <summary>
/// Where goods live (MSGS2C_MISC_FASHION.nPlace, Goods.nPlace).
/// </summary>
public enum ItemMoveType
{
    Equipment = 1,
    Package,
    Store,
}
