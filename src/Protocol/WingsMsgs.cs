/*
 * Protobuf contracts for the wings message family. Every class carries the same Cmd pair
 * (LocalClient, ns_wings), so the byte in field 1, defaulted from WingsMsg, is the only thing that
 * tells the bodies apart. The remaining fields differ per message and start at field 2.
 */
using ProtoBuf;

/// <summary>
/// Wings family (CMDLocalClientParam.ns_wings, NetManager.OnMsgWing).
/// </summary>
public enum WingsMsg
{
    WingsExpUp = 1,
    /// <summary>
    /// Members after the first count up by one, so WingsStep is 2 and MSGC2S_CHANGEWINGSTATE is 7;
    /// reordering or inserting a member shifts the msgtype byte every later class sends.
    /// </summary>
    WingsStep,
    WingsStateChange,
    WingIllsuionReBuy,
    msg_changeillusion,
    WingIllusionUnlock,
    MSGC2S_CHANGEWINGSTATE,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_wings)]
public class MSGS2C_WINGS
{
    /// <summary>
    /// Must stay field 1 with the same type as each member's msgtype, or reading a body as the
    /// header would not yield it.
    /// </summary>
    [ProtoMember(1)] public byte msgtype;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_wings)]
public class MSGS2C_WINGS_UPGRADE
{
    [ProtoMember(1)] public byte msgtype = (byte)WingsMsg.WingsExpUp;
    [ProtoMember(2)] public uint nWingsExp;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_wings)]
public class MSGS2C_WINGS_UPGRADE_STAR
{
    [ProtoMember(1)] public byte msgtype = (byte)WingsMsg.WingsStep;
    [ProtoMember(2)] public uint nPlayerID;
    [ProtoMember(3)] public uint nWings;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_wings)]
public class MSGS2C_WINGS_CHANGE_STATE
{
    [ProtoMember(1)] public byte msgtype = (byte)WingsMsg.WingsStateChange;
    [ProtoMember(2)] public uint nPlayerID;
    [ProtoMember(3)] public byte nWingsState;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_wings)]
public class MSGS2C_WINGS_ILLUSION_REBUY
{
    [ProtoMember(1)] public byte msgtype = (byte)WingsMsg.WingIllsuionReBuy;
    /// <summary>
    /// Like the unlock message below, it pairs an illusion id with a count of seconds.
    /// </summary>
    [ProtoMember(2)] public uint nIllusionID;
    [ProtoMember(3)] public uint nSecond;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_wings)]
public class MSGS2C_WINGS_ILLUSION
{
    [ProtoMember(1)] public byte msgtype = (byte)WingsMsg.msg_changeillusion;
    [ProtoMember(2)] public uint nPlayerID;
    [ProtoMember(3)] public uint nIllusionID;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_wings)]
public class MSGS2C_WINGS_ILLUSION_UNLOCK
{
    [ProtoMember(1)] public byte msgtype = (byte)WingsMsg.WingIllusionUnlock;
    [ProtoMember(2)] public uint nIllusionID;
    [ProtoMember(3)] public uint nSecond;
    /// <summary>
    /// Field 4 appears only in the unlock message.
    /// </summary>
    [ProtoMember(4)] public uint nLinkID;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_wings)]
public class MSGC2S_CHANGEWINGSTATE
{
    /// <summary>
    /// Carries nothing but its msgtype, 7.
    /// </summary>
    [ProtoMember(1)] public byte msgtype = (byte)WingsMsg.MSGC2S_CHANGEWINGSTATE;
}
