using ProtoBuf;

/// <summary>
/// Duplicate re-entry family (CMDLocalClientParam.nsrecopyroom, NetManager.OnReCopyRoomMsg).
/// </summary>
public enum ReCopyRoomMsg
{
    inDuplicate = 1,
    inLifeTime,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsrecopyroom)]
public class MSGS2C_COPYROOM
{
    [ProtoMember(1)] public byte msgtype;
}

/// <summary>
/// endtime: the duplicate's end, in server seconds.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsrecopyroom)]
public class MSGS2C_COPYROOM_INFO
{
    [ProtoMember(1)] public byte msgtype = (byte)ReCopyRoomMsg.inLifeTime;
    [ProtoMember(2)] public long endtime;
}
