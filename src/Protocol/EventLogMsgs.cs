using ProtoBuf;

/// <summary>
/// Event log family (CMDLocalClientParam.nseventlog, NetManager.OnEventLog), with the feedback form
/// (UIFeedBack); its answer, EventLogSuggestResult, comes in the setting family (SettingMsgs.cs),
/// which reaches UISystemSetting.
/// </summary>
public enum EventLogMsg
{
    list = 1,
    add,
    suggest,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nseventlog)]
public class MSGS2C_EVENTLOG
{
    [ProtoMember(1)] public byte msgtype;
}

/// <summary>
/// The whole log; an empty log arrives with no entries, so data starts empty rather than null.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nseventlog)]
public class MSGS2C_EVENTLOG_LIST
{
    [ProtoMember(1)] public byte msgtype = (byte)EventLogMsg.list;
    [ProtoMember(2)] public stEventLog[] data = new stEventLog[0];
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nseventlog)]
public class MSGS2C_EVENTLOG_ADD
{
    [ProtoMember(1)] public byte msgtype = (byte)EventLogMsg.add;
    [ProtoMember(2)] public stEventLog data;
}

/// <summary>
/// Feedback text, one character per entry.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nseventlog)]
public class EventLogSuggest
{
    [ProtoMember(1)] public byte msgtype = (byte)EventLogMsg.suggest;
    [ProtoMember(2)] public uint uid;
    [ProtoMember(3)] public int num;
    [ProtoMember(4)] public string[] data;
}

[ProtoContract]
public class stEventLog
{
    [ProtoMember(1)] public uint nEventTime;
}
