using ProtoBuf;

/// <summary>
/// Achievement family (CMDLocalClientParam.nsachievement): CD keys, achievements, vitality and the
/// reached notices.
/// </summary>
public enum AchievementMsg
{
    MSGC2S_CDKEYACHIEVEMENT = 1,
    MSGS2C_ACHIEVEMENT_CDKEY,
    MSGC2S_REWARDVITALITY,
    MSGC2S_REWARDACHIEVEMENT,
    MSGS2C_ACHIEVEMENT_UPDATE,
    MSGS2C_ACHIEVEMENT_REWARDNUM,
    MSGS2C_ACHIEVEMENT_VITALITY,
    MSGS2C_ACHIEVEMENT_REACH,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsachievement)]
public class MSGS2C_ACHIEVEMENT
{
    [ProtoMember(1)] public byte msgtype;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsachievement)]
public class MSGC2S_CDKEYACHIEVEMENT
{
    [ProtoMember(1)] public byte msgtype = (byte)AchievementMsg.MSGC2S_CDKEYACHIEVEMENT;
    [ProtoMember(2)] public string szCDKey;
}

/// <summary>
/// nErrorID: the string id of the answer shown.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsachievement)]
public class MSGS2C_ACHIEVEMENT_CDKEY
{
    [ProtoMember(1)] public byte msgtype = (byte)AchievementMsg.MSGS2C_ACHIEVEMENT_CDKEY;
    [ProtoMember(2)] public int nErrorID;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsachievement)]
public class MSGC2S_REWARDVITALITY
{
    [ProtoMember(1)] public byte msgtype = (byte)AchievementMsg.MSGC2S_REWARDVITALITY;
    [ProtoMember(2)] public int nScriptIdx;
}

/// <summary>
/// Claims the reward of an achievement (Item_Task): category nType, chain nScriptIdx (type 1: the
/// goal's position), step nIdx (type 1: the goal's Index).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsachievement)]
public class MSGC2S_REWARDACHIEVEMENT
{
    [ProtoMember(1)] public byte msgtype = (byte)AchievementMsg.MSGC2S_REWARDACHIEVEMENT;
    [ProtoMember(2)] public int nType;
    [ProtoMember(3)] public int nScriptIdx;
    [ProtoMember(4)] public int nIdx;
}

/// <summary>
/// The player's state of an achievement: type 1 (新手) a goal of the first category by its position
/// nScriptIdx (nIdx its Index), other types chain nScriptIdx at step nIdx. nReward: 0 not claimed.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsachievement)]
public class MSGS2C_ACHIEVEMENT_UPDATE
{
    [ProtoMember(1)] public byte msgtype = (byte)AchievementMsg.MSGS2C_ACHIEVEMENT_UPDATE;
    [ProtoMember(2)] public int nType;
    [ProtoMember(3)] public int nScriptIdx;
    [ProtoMember(4)] public int nIdx;
    [ProtoMember(5)] public int nReward;
}

/// <summary>
/// nNum achievements of category nType (1-4) are done and not claimed.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsachievement)]
public class MSGS2C_ACHIEVEMENT_REWARDNUM
{
    [ProtoMember(1)] public byte msgtype = (byte)AchievementMsg.MSGS2C_ACHIEVEMENT_REWARDNUM;
    [ProtoMember(2)] public int nType;
    [ProtoMember(3)] public int nNum;
}

/// <summary>
/// The vitality goal nScriptIdx (an EVTLLST) is done: nState 0 to claim, else claimed.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsachievement)]
public class MSGS2C_ACHIEVEMENT_VITALITY
{
    [ProtoMember(1)] public byte msgtype = (byte)AchievementMsg.MSGS2C_ACHIEVEMENT_VITALITY;
    [ProtoMember(2)] public int nScriptIdx;
    [ProtoMember(3)] public int nState;
}

/// <summary>
/// A reached notice (UIReach): nType 1 an achievement, else wealth; nStringID the name shown.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsachievement)]
public class MSGS2C_ACHIEVEMENT_REACH
{
    [ProtoMember(1)] public byte msgtype = (byte)AchievementMsg.MSGS2C_ACHIEVEMENT_REACH;
    [ProtoMember(2)] public int nType;
    [ProtoMember(3)] public int nStringID;
}
