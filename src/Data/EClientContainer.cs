/// <summary>
/// 容器类型 of a goods message (nContainerType); the first three are the ItemMoveType places.
/// </summary>
public enum EClientContainer
{
    EQUIPMENT_CONTAINER = 1,    // 装备, by slot (EquipmentBodyType)
    PACKAGE_CONTAINER,          // 背包
    STORE_CONTAINER,            // 仓库
    TEMPLEFAIR_CONTAINER = 4,   // 神殿仓库
}
