/// <summary>
/// The daily activity goals (活跃度), named by ScriptIdx in the vitality table; the value is the
/// goal's script index, which the server keys the player's active entries by.
/// </summary>
public enum EVTLLST
{
    EVTLLST_SIGN,           // 每日签到
    EVTLLST_DAILYQUEST,     // 日常任务
    EVTLLST_COPY,           // 副本
    EVTLLST_ARENA,          // 竞技场
    EVTLLST_GODSCEMETERY,   // 神之墓地
    EVTLLST_TRADEWAR,       // 商战
    EVTLLST_ONLINE = 7,     // 在线时长
    EVTLLST_PUBLICARENA,    // 决斗神殿
}
