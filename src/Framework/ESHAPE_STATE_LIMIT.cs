/// <summary>
/// The limit states of a shape (LimitStateFlag keeps one byte for each, so at most 6).
/// </summary>
public enum ESHAPE_STATE_LIMIT
{
    SHAPE_SC_MOVE_FORBID,       // 不能移动
    SHAPE_SC_ATTACK_FORBID,     // 不能攻击
    SHAPE_SC_SKILL_FORBID,      // 不能使用技能
    SHAPE_SC_USEITEM_FORBID,    // 不能使用药品
    SHAPE_SC_HIDE_FORBID,       // 不能被看见
}
