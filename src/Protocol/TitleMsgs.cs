using ProtoBuf;

/// <summary>
/// Title family (CMDLocalClientParam.ns_title, NetManager.OnTitle).
/// </summary>
public enum TitleMsg
{
    MSGS2C_TITLE_USE = 1,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_title)]
public class MSGS2C_TITLE
{
    [ProtoMember(1)] public byte msgtype;
}

/// <summary>
/// A player now wears title nTitleID (0: none).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_title)]
public class MSGS2C_TITLE_USE
{
    [ProtoMember(1)] public byte msgtype = (byte)TitleMsg.MSGS2C_TITLE_USE;
    [ProtoMember(2)] public uint nPlayerID;
    [ProtoMember(3)] public uint nTitleID;
}
