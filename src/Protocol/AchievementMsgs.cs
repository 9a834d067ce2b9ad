using ProtoBuf;

/// <summary>
/// Achievement family (CMDLocalClientParam.nsachievement): CD keys and vitality rewards.
/// </summary>
public enum AchievementMsg
{
    MSGC2S_CDKEYACHIEVEMENT = 1,
    MSGS2C_ACHIEVEMENT_CDKEY,
    MSGC2S_REWARDVITALITY,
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
