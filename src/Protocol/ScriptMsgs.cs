using ProtoBuf;

/// <summary>
/// Script family (CMDLocalClientParam.ns_usescript): script message boxes and dialogs.
/// </summary>
public enum ScriptMsg
{
    MSGC2S_SCRIPT_MSGBOX = 1,
    MSGS2C_SHOWREGIONRECOUNTDIALOG,
    MSGS2C_SCRIPT_MSGBOX,
    MSGS2C_SCRIPT_SETVAR,
}

/// <summary>
/// The window a script message box asks through (MSGS2C_SCRIPT_MSGBOX.nBoxType); each answers
/// with MSGC2S_SCRIPT_MSGBOX.
/// </summary>
public enum ScriptBoxType
{
    GodsCemtery = 1,
    GodsReward,
    GodsEnd,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_usescript)]
public class MSGS2C_SCRIPT
{
    [ProtoMember(1)] public byte msgtype;
}

/// <summary>
/// The answer to a script message box: nReturn 1 accepts, 0 declines.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_usescript)]
public class MSGC2S_SCRIPT_MSGBOX
{
    [ProtoMember(1)] public byte msgtype = (byte)ScriptMsg.MSGC2S_SCRIPT_MSGBOX;
    [ProtoMember(2)] public int nScriptID;
    [ProtoMember(3)] public int nReturn;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_usescript)]
public class MSGS2C_SHOWREGIONRECOUNTDIALOG
{
    [ProtoMember(1)] public byte msgtype = (byte)ScriptMsg.MSGS2C_SHOWREGIONRECOUNTDIALOG;
    [ProtoMember(2)] public int internalid;
    [ProtoMember(3)] public string strParams;
}

/// <summary>
/// A script asks the player through the window of nBoxType (a ScriptBoxType); nTime is the
/// reward box's countdown in seconds.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_usescript)]
public class MSGS2C_SCRIPT_MSGBOX
{
    [ProtoMember(1)] public byte msgtype = (byte)ScriptMsg.MSGS2C_SCRIPT_MSGBOX;
    [ProtoMember(2)] public int nScriptID;
    [ProtoMember(3)] public int nBoxType;
    [ProtoMember(4)] public int nTime;
}

/// <summary>
/// A script variable of the main player (read through Player.GetIntData / GetScriptDataValue).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_usescript)]
public class MSGS2C_SCRIPT_SETVAR
{
    [ProtoMember(1)] public byte msgtype = (byte)ScriptMsg.MSGS2C_SCRIPT_SETVAR;
    [ProtoMember(2)] public string szVarName;
    [ProtoMember(3)] public int nValue;
}
