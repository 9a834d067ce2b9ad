/// <summary>
/// 装备部位 (Player.GetEquipment).
/// </summary>
public enum EquipmentBodyType
{
    EquipmentFashion = 1,   // 时装
}
