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
    MSGS2C_FVF_WORSHIP,
    MSGS2C_FVF_QUERYMEMBERLIST,
    MSGS2C_FVF_APPOINT,
    MSGS2C_FVF_LEFTTIME,
    MSGS2C_FVF_MONSTERNUM,
    MSGS2C_FVF_OCCUPY,
    MSGC2S_FVF_APPOINT,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_country111)]
public class MSGS2C_FVF
{
    [ProtoMember(1)] public byte msgtype;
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

/// <summary>
/// The governor's worship count after a worship (UITradeWar.UpdateWorsh).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_country111)]
public class MSGS2C_FVF_WORSHIP
{
    [ProtoMember(1)] public byte msgtype = (byte)TradeWarMsg.MSGS2C_FVF_WORSHIP;
    [ProtoMember(2)] public uint worshipNum;
}

/// <summary>
/// The governor's family members, whom a post can be given to (UITradeWarList).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_country111)]
public class MSGS2C_FVF_QUERYMEMBERLIST
{
    [ProtoMember(1)] public byte msgtype = (byte)TradeWarMsg.MSGS2C_FVF_QUERYMEMBERLIST;
    [ProtoMember(2)] public int num;
    [ProtoMember(3)] public MemberListInfo[] data = new MemberListInfo[0];
}

/// <summary>
/// The chosen member now holds the post picked last (UITradeWar.AppointSuccess).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_country111)]
public class MSGS2C_FVF_APPOINT
{
    [ProtoMember(1)] public byte msgtype = (byte)TradeWarMsg.MSGS2C_FVF_APPOINT;
    [ProtoMember(2)] public MemberListInfo info;
}

/// <summary>
/// Seconds left in the war (UITradeWarInfo.TradeWarLifeTime).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_country111)]
public class MSGS2C_FVF_LEFTTIME
{
    [ProtoMember(1)] public byte msgtype = (byte)TradeWarMsg.MSGS2C_FVF_LEFTTIME;
    [ProtoMember(2)] public long lefttime;
}

/// <summary>
/// Enemies left on the war map (UITradeWarInfo.GetMonsterNum).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_country111)]
public class MSGS2C_FVF_MONSTERNUM
{
    [ProtoMember(1)] public byte msgtype = (byte)TradeWarMsg.MSGS2C_FVF_MONSTERNUM;
    [ProtoMember(2)] public uint count;
}

/// <summary>
/// The family now holding the city (UITradeWarInfo.GetNewTradeOccupy).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_country111)]
public class MSGS2C_FVF_OCCUPY
{
    [ProtoMember(1)] public byte msgtype = (byte)TradeWarMsg.MSGS2C_FVF_OCCUPY;
    [ProtoMember(2)] public string name;
}

/// <summary>
/// The governor gives post pos (a TradesJobPos) to the family member playerID (UITradeWarList).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_country111)]
public class MSGC2S_FVF_APPOINT
{
    [ProtoMember(1)] public byte msgtype = (byte)TradeWarMsg.MSGC2S_FVF_APPOINT;
    [ProtoMember(2)] public uint playerID;
    [ProtoMember(3)] public byte pos;
}
