using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务管理: the accepted quests (NowQuestList), the finished ones, and the quests the player can
/// take now (QuestCanGetList), from the quest table (Resources/QuestList.xml). The quest messages
/// fill it through AcceptQuest and DeleteQuest.
/// </summary>
public class QuestManager : UnitySingleton<QuestManager>, IManager
{
    public List<Quest> NowQuestList = new List<Quest>();
    public List<QuestInfo> QuestCanGetList = new List<QuestInfo>();

    private List<QuestInfo> questTable;
    private HashSet<long> finishQuests = new HashSet<long>();

    private List<QuestInfo> GetTable()
    {
        if (questTable == null)
        {
            questTable = MyXML.LoadXml<QuestConfige>(Resources.Load("QuestList") as TextAsset).QuestList;
        }
        return questTable;
    }

    private static long Key(int qID, int gID)
    {
        return ((long)gID << 32) | (uint)qID;
    }

    public QuestInfo GetQuestInfo(int qID, int gID)
    {
        return GetTable().Find(q => q.QuestID == qID && q.groupID == gID);
    }

    /// <summary>
    /// 接任务: adds the quest (built from its table row) to NowQuestList, or returns the one there.
    /// </summary>
    public Quest AcceptQuest(int qID, int gID)
    {
        Quest quest = GetQuestByID(qID, gID);
        if (quest != null)
        {
            return quest;
        }
        QuestInfo info = GetQuestInfo(qID, gID);
        if (info == null)
        {
            Helper.LogError("Quest not in table: " + gID + "_" + qID);
            return null;
        }
        quest = new Quest(info);
        NowQuestList.Add(quest);
        return quest;
    }

    /// <summary>
    /// 删除任务: bFinish true when it was handed in (it then counts as accepted for good).
    /// </summary>
    public void DeleteQuest(int qID, int gID, bool bFinish)
    {
        Quest quest = GetQuestByID(qID, gID);
        if (quest != null)
        {
            NowQuestList.Remove(quest);
        }
        if (bFinish)
        {
            finishQuests.Add(Key(qID, gID));
        }
    }

    public Quest GetQuestByID(int qID, int gID)
    {
        return NowQuestList.Find(q => q.m_nQuestID == qID && q.GroupID == gID);
    }

    /// <summary>
    /// True once the quest has been accepted: it is in progress or finished.
    /// </summary>
    public bool QuestIsAccept(int qID, int gID)
    {
        return GetQuestByID(qID, gID) != null || finishQuests.Contains(Key(qID, gID));
    }

    /// <summary>
    /// Refreshes QuestCanGetList: quests not yet accepted whose preceding quest is finished.
    /// </summary>
    public void GetCanGetList()
    {
        QuestCanGetList.Clear();
        foreach (QuestInfo info in GetTable())
        {
            if (QuestIsAccept(info.QuestID, info.groupID))
            {
                continue;
            }
            if (info.preQuestID == 0 || finishQuests.Contains(Key(info.preQuestID, info.groupID)))
            {
                QuestCanGetList.Add(info);
            }
        }
    }

    /// <summary>
    /// 打开任务界面: a quest in progress whose row links a screen opens it instead of walking;
    /// true when the screen opened.
    /// </summary>
    public bool UIQuest(Quest quest)
    {
        QuestInfo info = GetQuestInfo(quest.m_nQuestID, quest.GroupID);
        if (info == null || info.linkUI == string.Empty || quest.mQuestState != EQuestState.QUESTSTATE_DOING)
        {
            return false;
        }
        UnitySingleton<UIManager>.Instance.OpenUI((INTERFACE_TYPE)Enum.Parse(typeof(INTERFACE_TYPE), info.linkUI));
        return UnitySingleton<UIManager>.Instance.GetOpenUI();
    }

    /// <summary>
    /// The name of the role that gives the quest, empty when unknown.
    /// </summary>
    public string FindQuestNpcGet(int qID, int gID)
    {
        QuestInfo info = GetQuestInfo(qID, gID);
        return info != null ? info.npcGet : string.Empty;
    }
}
