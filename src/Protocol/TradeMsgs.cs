using ProtoBuf;

/// <summary>
/// Family (guild) family (CMDLocalClientParam.ns_trade).
/// </summary>
public enum TradeMsg
{
    MSGC2S_FAMILY_INVITE = 1,
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_trade)]
public class MSGC2S_FAMILY_INVITE
{
    [ProtoMember(1)] public byte msgtype = (byte)TradeMsg.MSGC2S_FAMILY_INVITE;
    [ProtoMember(2)] public string szName;
}
