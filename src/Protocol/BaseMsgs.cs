using ProtoBuf;

/// <summary>
/// Base family (CMDLocalClientParam.no): screen effects (NetManager.OnBlackScreen, OnPlayAEffect).
/// </summary>
public enum BaseMsg
{
    MSGS2C_WINDOWSEFFECT = 1,
    MSGS2C_PLAYAEFFECT,
    MSGS2C_PROGRESSBAR,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.no)]
public class MSGS2C_BASE
{
    [ProtoMember(1)] public byte msgtype;
}

/// <summary>
/// nTime in milliseconds.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.no)]
public class MSGS2C_WINDOWSEFFECT
{
    [ProtoMember(1)] public byte msgtype = (byte)BaseMsg.MSGS2C_WINDOWSEFFECT;
    [ProtoMember(2)] public int nTime;
    [ProtoMember(3)] public int nType;
}

/// <summary>
/// nAEid is an AEffect.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.no)]
public class MSGS2C_PLAYAEFFECT
{
    [ProtoMember(1)] public byte msgtype = (byte)BaseMsg.MSGS2C_PLAYAEFFECT;
    [ProtoMember(2)] public int nAEid;
}

/// <summary>
/// A progress bar (gathering, casting): nTimes passes of nTime milliseconds under the text nStrID.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.no)]
public class MSGS2C_PROGRESSBAR
{
    [ProtoMember(1)] public byte msgtype = (byte)BaseMsg.MSGS2C_PROGRESSBAR;
    [ProtoMember(2)] public int nTime;
    [ProtoMember(3)] public int nStrID;
    [ProtoMember(4)] public int nTimes;
    [ProtoMember(5)] public bool bShowArms;
}
