using ProtoBuf;

/// <summary>
/// Move family (CMDLocalClientParam.ns_move_new, NetManager.OnMsgNewMove).
/// </summary>
public enum MoveMsg
{
    MSGS2C_CHANGEMAP = 1,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_move_new)]
public class MSGS2C_MOVE
{
    [ProtoMember(1)] public byte msgtype;
}

/// <summary>
/// The main player is moved to map mapid (a teleport, a copy, a war map).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_move_new)]
public class MSGS2C_CHANGEMAP
{
    [ProtoMember(1)] public byte msgtype = (byte)MoveMsg.MSGS2C_CHANGEMAP;
    [ProtoMember(2)] public uint mapid;
}
