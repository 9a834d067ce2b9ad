/// <summary>
/// Holds a unit's combat stats as plain public fields: two unsigned maximums, ten integers for
/// attack ranges, armor, resist and hit, dodge, crit and tenacity values, and seven floats for
/// penetration, reduction, rebound and crit damage. The constructor sets all nineteen to zero, so a
/// new instance carries no stats until a caller fills them.
/// </summary>
public class FightBaseProperty{
    public uint MaxHp;//最大yang值
    public uint MaxMp;//最大内力值
    public int PhyMinAtk;//物理最小攻击
    public int PhyMaxAtk;//物理最大攻击
    public int EleMinAtk;//元素最小攻击
    public int EleMaxAtk;//元素最大攻击
    public int Armor;//护甲
    public int Resist;//抗性
    public int HitValue;//命中的数值
    public int DodgeValue;//闪避的值
    public int CtValue;//暴击的值
    public int TenValue;//坚韧的值
    public float PhyPen;//物理穿透
    public float ElePen;//元素穿透
    public float PhyReduce;//物理减伤
    public float EleReduce;//元素减伤
    public float PhyRebound;//物理反伤
    public float EleRebound;//元素反伤
    public float CtPowerValue;//爆伤
    public FightBaseProperty(){
        MaxHp = 0;
        MaxMp = 0;
        PhyMinAtk = 0;
        PhyMaxAtk = 0;
        EleMinAtk = 0;
        EleMaxAtk = 0;
        Armor = 0;
        Resist = 0;
        HitValue = 0;
        DodgeValue = 0;
        CtValue = 0;
        TenValue = 0;
        PhyPen = 0.0f;
        ElePen = 0.0f;
        PhyReduce = 0.0f;
        EleReduce = 0.0f;
        PhyRebound = 0.0f;
        EleRebound = 0.0f;
        CtPowerValue = 0.0f;
    }

}
