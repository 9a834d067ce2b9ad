using ProtoBuf;

/// <summary>
/// Check-info family (CMDLocalClientParam.ns_checkinfo): looking at another player's info
/// (NetManager.CheckRoleInfo); the answers come to NetManager.OnCheckInfo.
/// </summary>
public enum CheckInfoMsg
{
    MSGC2S_CHECKINFO = 1,
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_checkinfo)]
public class MSGC2S_CHECKINFO
{
    [ProtoMember(1)] public byte msgtype = (byte)CheckInfoMsg.MSGC2S_CHECKINFO;
    [ProtoMember(2)] public uint nPlayerID;
}
