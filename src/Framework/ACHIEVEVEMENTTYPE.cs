/// <summary>
/// The kinds of achievement, named by ScriptIdx in the achievement table.
/// </summary>
public enum ACHIEVEVEMENTTYPE
{
    ACHIEVEVEMENTTYPE_LEVEL,        // 等级
    ACHIEVEVEMENTTYPE_COPY = 2,     // 副本
    ACHIEVEVEMENTTYPE_FRIEND = 5,   // 好友
}
