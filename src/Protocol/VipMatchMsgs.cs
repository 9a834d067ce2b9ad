using ProtoBuf;

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsvipmatch)]
public class MSGS2C_VIPMATCH
{
    [ProtoMember(1)] public byte msgtype;
}

/// <summary>
/// VIP family (CMDLocalClientParam.nsvipmatch, NetManager.OnVIPMessage), which takes its msgtype
/// from CopyRoomMsg.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsvipmatch)]
public class MSGS2C_UPDATEVIPVALUE
{
    [ProtoMember(1)] public byte msgtype = (byte)CopyRoomMsg.MSG_COPYROOM_ENTER;
    [ProtoMember(2)] public uint value;
}
