using ProtoBuf;

/// <summary>
/// City war family (CMDLocalClientParam.ns_country111, NetManager.OnTradeWar).
/// </summary>
public enum TradeWarMsg
{
    MSGC2S_FVF_QUERYINFO = 1,
    MSGS2C_FVF_QUERYINFO,
    MSGC2S_FVF_QUERYMEMBERLIST,
    MSGC2S_FVF_REWARDGIFT,
    MSGC2S_FVF_WORSHIP,
    MSGC2S_FVF_LEFTTIME,
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_country111)]
public class MSGC2S_FVF_QUERYINFO
{
    [ProtoMember(1)] public byte msgtype = (byte)TradeWarMsg.MSGC2S_FVF_QUERYINFO;
}

/// <summary>
/// The city posts: data[i].pos is a TradesJobPos slot (0 governor); myJob is the player's own post.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_country111)]
public class MSGS2C_FVF_QUERYINFO
{
    [ProtoMember(1)] public byte msgtype = (byte)TradeWarMsg.MSGS2C_FVF_QUERYINFO;
    [ProtoMember(2)] public byte myJob;
    [ProtoMember(3)] public int num;
    [ProtoMember(4)] public JobInfo[] data;
    [ProtoMember(5)] public uint worshipNum;
    [ProtoMember(6)] public string familyName;
    [ProtoMember(7)] public uint familyRank;
    [ProtoMember(8)] public uint winTimes;

    [ProtoContract]
    public class JobInfo
    {
        [ProtoMember(1)] public byte pos;
        [ProtoMember(2)] public uint playerID;
        [ProtoMember(3)] public string name;
    }
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_country111)]
public class MSGC2S_FVF_QUERYMEMBERLIST
{
    [ProtoMember(1)] public byte msgtype = (byte)TradeWarMsg.MSGC2S_FVF_QUERYMEMBERLIST;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_country111)]
public class MSGC2S_FVF_REWARDGIFT
{
    [ProtoMember(1)] public byte msgtype = (byte)TradeWarMsg.MSGC2S_FVF_REWARDGIFT;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_country111)]
public class MSGC2S_FVF_WORSHIP
{
    [ProtoMember(1)] public byte msgtype = (byte)TradeWarMsg.MSGC2S_FVF_WORSHIP;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_country111)]
public class MSGC2S_FVF_LEFTTIME
{
    [ProtoMember(1)] public byte msgtype = (byte)TradeWarMsg.MSGC2S_FVF_LEFTTIME;
}

/// <summary>
/// One family member of the city war member list (UITradeWar.AppointSuccess).
/// </summary>
[ProtoContract]
public class MemberListInfo
{
    [ProtoMember(1)] public uint playerID;
    [ProtoMember(2)] public string name;
}
