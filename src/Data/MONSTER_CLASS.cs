/// <summary>
/// 怪物等级 (MonsterBaseProperty.NClass).
/// </summary>
public enum MONSTER_CLASS
{
    Normal = 0,
    Pro,
    Special,
    Boss,
    WorldBoss,
}
