/*
 * Declares the duel message family. One enum numbers every message type, server-to-client and
 * client-to-server alike, and each class is a protobuf contract that writes its type as a byte at
 * field 1. Reading any body as MSGS2C_PUBLICWAR gives that byte, which picks the class to read the
 * body again as.
 */
using ProtoBuf;

/// <summary>
/// Duel family (CMDLocalClientParam.nspublicwar, NetManager.DuelMsg).
/// </summary>
public enum DuelMatchMsg
{
    /// <summary>
    /// Values count up from 1 in declaration order, so MSGC2S_PUBLICWAR_MATCH is 5. Inserting or
    /// reordering a member shifts every later wire value on both sides.
    /// </summary>
    pubwartimeover = 1,
    pubwarinfo,
    pubwarresult,
    Msg_LimitCancel,
    MSGC2S_PUBLICWAR_MATCH,
    MSGC2S_PUBLICWAR_REMOVE,
    MSGC2S_PUBLICWAR_LEAVE,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nspublicwar)]
public class MSGS2C_PUBLICWAR
{
    [ProtoMember(1)] public byte msgtype;
}

/// <summary>
/// A match was found (nType 0) or is about to start (nType 1); data holds both teams.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nspublicwar)]
public class MSGS2C_PUBLICWAR_SUCCES
{
    [ProtoMember(1)] public byte msgtype = (byte)DuelMatchMsg.pubwarinfo;
    [ProtoMember(2)] public int lefttime;
    [ProtoMember(3)] public int nType;
    [ProtoMember(4)] public int num;
    /// <summary>
    /// Has no initializer, so data stays null when the body carries no members. num travels as its
    /// own field, separate from the array.
    /// </summary>
    [ProtoMember(5)] public DuelTeamMember[] data;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nspublicwar)]
public class MSGS2C_PUBLICWAR_RESULT
{
    [ProtoMember(1)] public byte msgtype = (byte)DuelMatchMsg.pubwarresult;
    [ProtoMember(2)] public int nResult;
    [ProtoMember(3)] public int exhonour;
    [ProtoMember(4)] public int basehonour;
}

/// <summary>
/// This request and the REMOVE and LEAVE requests below carry only their type byte.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nspublicwar)]
public class MSGC2S_PUBLICWAR_MATCH
{
    [ProtoMember(1)] public byte msgtype = (byte)DuelMatchMsg.MSGC2S_PUBLICWAR_MATCH;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nspublicwar)]
public class MSGC2S_PUBLICWAR_REMOVE
{
    [ProtoMember(1)] public byte msgtype = (byte)DuelMatchMsg.MSGC2S_PUBLICWAR_REMOVE;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nspublicwar)]
public class MSGC2S_PUBLICWAR_LEAVE
{
    [ProtoMember(1)] public byte msgtype = (byte)DuelMatchMsg.MSGC2S_PUBLICWAR_LEAVE;
}

/// <summary>
/// Has no Cmd attribute, so it is no message of its own. Here it appears only as the element type
/// of MSGS2C_PUBLICWAR_SUCCES.data.
/// </summary>
[ProtoContract]
public class DuelTeamMember
{
    [ProtoMember(1)] public int teamid;
    [ProtoMember(2)] public uint uid;
    [ProtoMember(3)] public string szUserName;
    [ProtoMember(4)] public string szServerName;
    [ProtoMember(5)] public byte headid;
    [ProtoMember(6)] public byte camp;
    [ProtoMember(7)] public byte level;
    [ProtoMember(8)] public int winvalue;
    [ProtoMember(9)] public int failvalue;
    [ProtoMember(10)] public int honour;
}
