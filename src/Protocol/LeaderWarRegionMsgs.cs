using ProtoBuf;

/// <summary>
/// World boss family (CMDLocalClientParam.nsleaderwarregion, NetManager.WorldBossMsg).
/// </summary>
public enum LeaderRegionMsg
{
    msg_end = 1,
    msg_update,
    enterinfo,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsleaderwarregion)]
public class MSGS2C_LEADERWARREGION
{
    [ProtoMember(1)] public byte msgtype;
}

/// <summary>
/// Handed whole to UIManager.ShowBossResult.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsleaderwarregion)]
public class MSGS2C_RANKLEADERWARREGION
{
    [ProtoMember(1)] public byte msgtype = (byte)LeaderRegionMsg.msg_end;
}

/// <summary>
/// Handed whole to UIManager.UpdateBossShow.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsleaderwarregion)]
public class MSGS2C_UPDATELEADERWARREGION
{
    [ProtoMember(1)] public byte msgtype = (byte)LeaderRegionMsg.msg_update;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsleaderwarregion)]
public class MSGS2C_ENTERLEADERWARREGION
{
    [ProtoMember(1)] public byte msgtype = (byte)LeaderRegionMsg.enterinfo;
    [ProtoMember(2)] public int num;
    [ProtoMember(3)] public PlayerInfo[] data;

    [ProtoContract]
    public class PlayerInfo
    {
        [ProtoMember(1)] public uint uid;
        [ProtoMember(2)] public string szName;
    }
}
