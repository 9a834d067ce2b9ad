/// <summary>
/// The properties a buff level raises (BuffLevel.GetValue), as ratios.
/// </summary>
public enum BuffTYPE
{
    BUFF_PRO_PHYATKPROP,    // 物理攻击
    BUFF_PRO_MAXHPPROP,     // 生命上限
    BUFF_PRO_CTVALUEPROP,   // 暴击
    BUFF_PRO_PENPROP,       // 穿透
}
