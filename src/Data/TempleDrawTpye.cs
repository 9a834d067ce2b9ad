/// <summary>
/// 神殿抽奖类型 (MSGS2C_MISC_LOTTERY.type).
/// </summary>
public enum TempleDrawTpye
{
    equip = 1,  // 装备
}
