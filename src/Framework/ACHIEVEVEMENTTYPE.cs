/// <summary>
/// The kinds of achievement, named by ScriptIdx in the achievement table.
/// </summary>
public enum ACHIEVEVEMENTTYPE
{
    ACHIEVEVEMENTTYPE_LEVEL,        // 等级
    ACHIEVEVEMENTTYPE_WEALTH,       // 财富
    ACHIEVEVEMENTTYPE_COPY,         // 副本
    ACHIEVEVEMENTTYPE_ARENA,        // 竞技场
    ACHIEVEVEMENTTYPE_KILL,         // 击杀
    ACHIEVEVEMENTTYPE_FRIEND,       // 好友
    ACHIEVEVEMENTTYPE_STRENGTHEN,   // 强化
}
