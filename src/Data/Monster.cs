/// <summary>
/// 怪物 or NPC; m_MonsterType is an ENMONSTERTYPE, canAttactBySelf 0 when it is hostile.
/// </summary>
public class Monster : Role
{
    public enum ENMONSTERTYPE
    {
        NEMTYPE_MONSERT = 0,    // 怪物
        EEMTYPE_CARRIAGE,       // 镖车
        EEMTYPE_ENVOBJECT,      // 场景物件
        EEMTYPE_FUNCTION,       // 功能Npc
        EEMTYPE_GATHERNPC,      // 采集Npc
        Other,
    }

    public byte canAttactBySelf;
    public byte m_MonsterType;

    public override OBJECT_TYPE Type
    {
        get { return OBJECT_TYPE.NTYPE_MONSTER; }
    }
}
