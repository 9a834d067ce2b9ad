/// <summary>
/// 任务类型 (quest table attribute "type", Quest.m_nQuestType).
/// </summary>
public enum EQuestType
{
    QUESTTYPE_NEW_COMMON = 1,   // 主线
    QUESTTYPE_COMMON,           // 支线
    QUESTTYPE_NEW_LOOP,         // 日常
    QUESTTYPE_NEW_LOOP2,        // 每日任务
    QUESTTYPE_CAMP,             // 阵营
    QUESTTYPE_CAMP_NOLOOP,
    QUESTTYPE_TRADE,            // 商会
    QUESTTYPE_ACTIVE,           // 活动
}
