/// <summary>
/// 任务状态 (Quest.mQuestState): in progress, done (to be handed in), failed.
/// </summary>
public enum EQuestState
{
    QUESTSTATE_DOING = 0,
    QUESTSTATE_DONE,
    QUESTSTATE_FAILED,
}
