using ProtoBuf;

/// <summary>
/// Setting family (CMDLocalClientParam.ns_sound, NetManager.OnSetting): system settings, hotkeys and
/// the answer to the feedback form.
/// </summary>
public enum SettingMsg
{
    MSGC2S_ESCAPESYSSETTING = 1,
    MSGC2S_SETHOTKEY,
    MSGS2C_ESCAPESYSSETTING,
    MSGS2C_SUGGESTRESULT,
    MSGS2C_SETHOTKEY,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_sound)]
public class MSGS2C_SETTING
{
    [ProtoMember(1)] public byte msgtype;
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

/// <summary>
/// The main player's hotkey slot ucIndex now holds unKeyVal (the answer to MSGC2S_SETHOTKEY).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_sound)]
public class MSGS2C_SETHOTKEY
{
    [ProtoMember(1)] public byte msgtype = (byte)SettingMsg.MSGS2C_SETHOTKEY;
    [ProtoMember(2)] public byte ucIndex;
    [ProtoMember(3)] public uint unKeyVal;
}

/// <summary>
/// The settings were saved; data starts with the uint time (server seconds) before the next save
/// (LocalSetting.SetSettingCD).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_sound)]
public class MSGS2C_ESCAPESYSSETTING
{
    [ProtoMember(1)] public byte msgtype = (byte)SettingMsg.MSGS2C_ESCAPESYSSETTING;
    [ProtoMember(2)] public byte[] data;
}

/// <summary>
/// The answer to EventLogSuggest; result 0: the feedback was taken.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_sound)]
public class EventLogSuggestResult
{
    [ProtoMember(1)] public byte msgtype = (byte)SettingMsg.MSGS2C_SUGGESTRESULT;
    [ProtoMember(2)] public int result;
}
