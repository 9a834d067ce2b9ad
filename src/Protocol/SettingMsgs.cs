using ProtoBuf;

/// <summary>
/// Setting family (CMDLocalClientParam.ns_sound): system settings and hotkeys.
/// </summary>
public enum SettingMsg
{
    MSGC2S_ESCAPESYSSETTING = 1,
    MSGC2S_SETHOTKEY,
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_sound)]
public class MSGC2S_ESCAPESYSSETTING
{
    [ProtoMember(1)] public byte msgtype = (byte)SettingMsg.MSGC2S_ESCAPESYSSETTING;
}

/// <summary>
/// Sets hotkey slot ucIndex (17 the flux switch, 18 the drug) to unKeyVal.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_sound)]
public class MSGC2S_SETHOTKEY
{
    [ProtoMember(1)] public byte msgtype = (byte)SettingMsg.MSGC2S_SETHOTKEY;
    [ProtoMember(2)] public byte ucIndex;
    [ProtoMember(3)] public uint unKeyVal;
}
