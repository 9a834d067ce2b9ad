using ProtoBuf;

public static class Config
{
    /// <summary>
    /// Treasure family (CMDLocalClientParam.ns_sysbox, NetManager.OnTreasureMsg).
    /// </summary>
    public enum TreasureMsgType
    {
        res_CallMonsterNotify = 1,
    }
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_sysbox)]
public class MSGS2C_TREASURE
{
    [ProtoMember(1)] public byte msgtype;
}

/// <summary>
/// Handed whole to UIManager.TreasureInfo.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_sysbox)]
public class MSGS2C_TREASURE_CALLMONSTERNOTIFY
{
    [ProtoMember(1)] public byte msgtype = (byte)Config.TreasureMsgType.res_CallMonsterNotify;
}
