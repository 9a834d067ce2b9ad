using ProtoBuf;

/// <summary>
/// Achievement family (CMDLocalClientParam.nsachievement): CD keys and vitality rewards.
/// </summary>
public enum AchievementMsg
{
    MSGC2S_CDKEYACHIEVEMENT = 1,
    MSGS2C_ACHIEVEMENT_CDKEY,
    MSGC2S_REWARDVITALITY,
    MSGC2S_REWARDACHIEVEMENT,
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
