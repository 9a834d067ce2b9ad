using ProtoBuf;

/// <summary>
/// Quest family (CMDLocalClientParam.ns_quest, NetManager.OnQuest): a quest accepted, removed, or
/// its state and a target's count changed.
/// </summary>
public enum QuestMsg
{
    MSGS2C_QUEST_ADD = 1,
    MSGS2C_QUEST_DEL,
    MSGS2C_QUEST_UPDATE,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_quest)]
public class MSGS2C_QUEST
{
    [ProtoMember(1)] public byte msgtype;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_quest)]
public class MSGS2C_QUEST_ADD
{
    [ProtoMember(1)] public byte msgtype = (byte)QuestMsg.MSGS2C_QUEST_ADD;
    [ProtoMember(2)] public int nQuestID;
    [ProtoMember(3)] public int nGroupID;
}

/// <summary>
/// bFinish: the quest was handed in (not given up).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_quest)]
public class MSGS2C_QUEST_DEL
{
    [ProtoMember(1)] public byte msgtype = (byte)QuestMsg.MSGS2C_QUEST_DEL;
    [ProtoMember(2)] public int nQuestID;
    [ProtoMember(3)] public int nGroupID;
    [ProtoMember(4)] public bool bFinish;
}

/// <summary>
/// byState is an EQuestState; szVarName names the target whose count is now nValue (empty: only
/// the state changed).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_quest)]
public class MSGS2C_QUEST_UPDATE
{
    [ProtoMember(1)] public byte msgtype = (byte)QuestMsg.MSGS2C_QUEST_UPDATE;
    [ProtoMember(2)] public int nQuestID;
    [ProtoMember(3)] public int nGroupID;
    [ProtoMember(4)] public byte byState;
    [ProtoMember(5)] public string szVarName = string.Empty;
    [ProtoMember(6)] public int nValue;
}
