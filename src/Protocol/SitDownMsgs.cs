/*
 * Declares the meditation message family. Each class writes its SitMsg value as a byte at field 1,
 * so MSGS2C_SITDOWN can read any body's type first.
 */
using ProtoBuf;

/// <summary>
/// Meditation family (CMDLocalClientParam.nssitdown, NetManager.SitDownMsg).
/// </summary>
public enum SitMsg
{
    sit_info = 1,
    sit_time,
    sit_switchzone,
    sit_end,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nssitdown)]
public class MSGS2C_SITDOWN
{
    [ProtoMember(1)] public byte msgtype;
}

/// <summary>
/// This message and MSGS2C_SITDOWN_TOTAL_TIME carry only the type byte, so the type alone is the
/// whole message.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nssitdown)]
public class MSGS2C_SITDOWN_VALUE
{
    [ProtoMember(1)] public byte msgtype = (byte)SitMsg.sit_info;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nssitdown)]
public class MSGS2C_SITDOWN_TOTAL_TIME
{
    [ProtoMember(1)] public byte msgtype = (byte)SitMsg.sit_time;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nssitdown)]
public class MSGS2C_SITDOWN_ACTIVITYEND
{
    [ProtoMember(1)] public byte msgtype = (byte)SitMsg.sit_end;
    /// <summary>
    /// Both amounts are unsigned 32-bit, so they range from 0 to 4294967295.
    /// </summary>
    [ProtoMember(2)] public uint nActivityExp;
    [ProtoMember(3)] public uint nActivityLilian;
}
