/*
 * Companion messages the server pushes under the nsdaimon family. Each body is a protobuf message
 * whose field 1 is a byte msgtype from DaimonMsg, so a receiver first reads the bytes as
 * MSGS2C_DAIMON to learn the type, then decodes the same bytes as the matching class. Companions
 * are keyed by the uint id that ADD introduces and that MOD, DEL and the position list refer back
 * to.
 */
using ProtoBuf;

/// <summary>
/// Companion family (CMDLocalClientParam.nsdaimon, NetManager.OnDaiMon).
/// </summary>
public enum DaimonMsg
{
    /// <summary>
    /// Values count up from 1 (ADD 1, MOD 2, up to EQUIPUPDATELIST 8), so inserting or reordering a
    /// value shifts every later number and the peer's types no longer match.
    /// </summary>
    MSGS2C_DAIMON_ADD = 1,
    MSGS2C_DAIMON_MOD,
    MSGS2C_DAIMON_DEL,
    MSGS2C_DAIMON_LIST,
    MSGS2C_DAIMON_UPDATEUNLOCKNUM,
    MSGS2C_DAIMON_UPDATESPACENUM,
    MSGS2C_DAIMON_UPDATEBATTLEDAIMON,
    MSGS2C_DAIMON_EQUIPUPDATELIST,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsdaimon)]
public class MSGS2C_DAIMON
{
    [ProtoMember(1)] public byte msgtype;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsdaimon)]
public class MSGS2C_DAIMON_ADD
{
    /// <summary>
    /// The wire carries the ProtoMember numbers, not the field names, so renaming a field keeps
    /// decoding intact while renumbering one breaks it; baseIndex is signed while id is unsigned.
    /// </summary>
    [ProtoMember(1)] public byte msgtype = (byte)DaimonMsg.MSGS2C_DAIMON_ADD;
    [ProtoMember(2)] public int baseIndex;
    [ProtoMember(3)] public uint id;
    [ProtoMember(4)] public uint curexp;
    [ProtoMember(5)] public byte level;
    [ProtoMember(6)] public byte pos;
    [ProtoMember(7)] public byte procState;
}

/// <summary>
/// Handed whole to Player.ChangeDaimonProp: the new values of companion id.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsdaimon)]
public class MSGS2C_DAIMON_MOD
{
    [ProtoMember(1)] public byte msgtype = (byte)DaimonMsg.MSGS2C_DAIMON_MOD;
    [ProtoMember(2)] public uint id;
    [ProtoMember(3)] public uint curexp;
    [ProtoMember(4)] public byte level;
    [ProtoMember(5)] public byte procState;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsdaimon)]
public class MSGS2C_DAIMON_DEL
{
    [ProtoMember(1)] public byte msgtype = (byte)DaimonMsg.MSGS2C_DAIMON_DEL;
    [ProtoMember(2)] public uint id;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsdaimon)]
public class MSGS2C_DAIMON_UPDATEUNLOCKNUM
{
    [ProtoMember(1)] public byte msgtype = (byte)DaimonMsg.MSGS2C_DAIMON_UPDATEUNLOCKNUM;
    [ProtoMember(2)] public int nUnlockNum;
    [ProtoMember(3)] public int nNextUnLockLevel;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsdaimon)]
public class MSGS2C_DAIMON_UPDATESPACENUM
{
    [ProtoMember(1)] public byte msgtype = (byte)DaimonMsg.MSGS2C_DAIMON_UPDATESPACENUM;
    [ProtoMember(2)] public int nSpaceNum;
}

/// <summary>
/// Handed whole to Player.UpDaimonPos: the new position of each listed companion.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsdaimon)]
public class MSGS2C_DAIMON_EQUIPUPDATELIST
{
    [ProtoMember(1)] public byte msgtype = (byte)DaimonMsg.MSGS2C_DAIMON_EQUIPUPDATELIST;
    [ProtoMember(2)] public int num;
    [ProtoMember(3)] public DaimonPos[] data;

    /// <summary>
    /// DaimonPos has no Cmd attribute: it only travels inside the repeated field 3 of the list, one
    /// embedded message per companion.
    /// </summary>
    [ProtoContract]
    public class DaimonPos
    {
        [ProtoMember(1)] public uint id;
        [ProtoMember(2)] public byte pos;
    }
}
