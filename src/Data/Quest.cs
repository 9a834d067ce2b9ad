using System.Collections.Generic;

/// <summary>
/// 已接任务: the quest table's texts (string ids as strings) plus its state and targets, keyed by
/// variable name.
/// </summary>
public class Quest
{
    public int m_nQuestID;
    public int GroupID;
    public EQuestType m_nQuestType;
    public string m_strQuestName = string.Empty;
    public string m_strQuestDist = string.Empty;
    public EQuestState mQuestState;
    public Dictionary<string, QuestVariable> m_mQuestVariable = new Dictionary<string, QuestVariable>();

    public Quest(QuestInfo info)
    {
        m_nQuestID = info.QuestID;
        GroupID = info.groupID;
        m_nQuestType = info.nQuestType;
        m_strQuestName = info.questName;
        m_strQuestDist = info.questDist;
        foreach (QuestVarInfo var in info.vars)
        {
            QuestVariable qv = new QuestVariable();
            qv.m_strVarDesc = var.desc;
            qv.m_nFinalValue = var.final;
            m_mQuestVariable[var.name] = qv;
        }
    }
}
