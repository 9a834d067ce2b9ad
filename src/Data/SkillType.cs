/// <summary>
/// 技能类型 (SkillOne.SkillType): it picks the skill window's tab.
/// </summary>
public enum SkillType
{
    SKILL_TYPE_SPECIALL = 1,    // 特殊技能
    SKILL_TYPE_STATE_BUFF,      // 状态技能
    SKILL_TYPE_PASSIVITY,       // 被动技能
}
