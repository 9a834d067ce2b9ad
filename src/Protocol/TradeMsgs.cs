using ProtoBuf;

/// <summary>
/// Family (guild) family (CMDLocalClientParam.ns_trade).
/// </summary>
public enum TradeMsg
{
    MSGC2S_FAMILY_INVITE = 1,
    MSGS2C_FAMILY_INFO,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_trade)]
public class MSGS2C_FAMILY
{
    [ProtoMember(1)] public byte msgtype;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_trade)]
public class MSGC2S_FAMILY_INVITE
{
    [ProtoMember(1)] public byte msgtype = (byte)TradeMsg.MSGC2S_FAMILY_INVITE;
    [ProtoMember(2)] public string szName;
}

/// <summary>
/// The main player's family: unFamilyID 0 none; szFamilyJob 1 head, 2 deputy.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_trade)]
public class MSGS2C_FAMILY_INFO
{
    [ProtoMember(1)] public byte msgtype = (byte)TradeMsg.MSGS2C_FAMILY_INFO;
    [ProtoMember(2)] public uint unFamilyID;
    [ProtoMember(3)] public byte szFamilyJob;
}
