using ProtoBuf;

/// <summary>
/// Script family (CMDLocalClientParam.ns_usescript): script message boxes and dialogs.
/// </summary>
public enum ScriptMsg
{
    MSGC2S_SCRIPT_MSGBOX = 1,
    MSGS2C_SHOWREGIONRECOUNTDIALOG,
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
