/*
 * Misc messages of both directions under the nsmisc family, all numbered in one MiscMsg sequence
 * from 1 to 24. Many server replies carry a single int such as nRet, while most client requests
 * carry only their msgtype and are told apart by that byte alone. A reader takes field 1 through
 * MSGS2C_MISC, then decodes the same bytes as the class whose msgtype default matches. The class
 * name need not match the enum name.
 */
using ProtoBuf;

/// <summary>
/// Misc family (CMDLocalClientParam.nsmisc, NetManager.OnMiSCMsg). Values named MSGC2S_* are the
/// client requests of the family.
/// </summary>
public enum MiscMsg
{
    /// <summary>
    /// MISC_NO is 1, server values run 2 to 16 and client requests run 17 (CHUANSONG) to 24
    /// (CHECKCARD); adding a value anywhere before the end renumbers everything after it.
    /// </summary>
    MISC_NO = 1,
    MSGS2C_MISCGODCENETERYREWARD,
    MSGS2C_MISCGODCENETERYBUFFBUY,
    MSGS2C_MISC_DOTABUFFBUY,
    MSGS2C_MISCLEADERWARREGIONREWARD,
    MSGS2C_MISC_LIMIT_CANCEL,
    MSGS2C_MISC_SIGNDAYREWARD,
    MSGS2C_MISC_LEVELCHANGE,
    MSGS2C_MISC_REFRESHCONVOY,
    MSGS2C_MISC_WORLDTREEWARRESULT,
    MSGS2C_MISC_YUNBIAOID,
    MSGS2C_MISC_FASHION,
    MSGS2C_MISC_LOCKED,
    MSGS2C_MISC_SIGNDAYUPDATE,
    MSGS2C_MISC_ADDLOTTERYLOG,
    MSGS2C_MISC_LOTTERY,
    MSGC2S_MISC_CHUANSONG,
    MSGC2S_MISC_GODCENETERYBUFFBUY,
    MSGC2S_MISC_GODCENETERYREWARD,
    MSGC2S_MISC_LEADERWARREGIONRANK,
    MSGC2S_MISC_SIGNDAYREWARD,
    MSGC2S_MISC_WORLDTREEWARRESULT,
    MSGC2S_GETFIGHTPOWER,
    MSGC2S_CHECKCARD,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGS2C_MISC
{
    [ProtoMember(1)] public byte msgtype;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGS2C_MISCGODCENETERYREWARD
{
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGS2C_MISCGODCENETERYREWARD;
    [ProtoMember(2)] public int nRet;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGS2C_MISCGODCENETERYBUFFBUY
{
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGS2C_MISCGODCENETERYBUFFBUY;
    [ProtoMember(2)] public int nRet;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGS2C_MISC_DOTABUFFBUY
{
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGS2C_MISC_DOTABUFFBUY;
    [ProtoMember(2)] public int nRet;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGS2C_MISCLEADERWARREGIONREWARD
{
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGS2C_MISCLEADERWARREGIONREWARD;
    [ProtoMember(2)] public int nRet;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGS2C_MISCSIGNDAYREWARD
{
    /// <summary>
    /// The class name lacks the underscore of MiscMsg.MSGS2C_MISC_SIGNDAYREWARD; the msgtype value
    /// 7 is what ties them.
    /// </summary>
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGS2C_MISC_SIGNDAYREWARD;
    [ProtoMember(2)] public int nContinuousNewSign;
}

/// <summary>
/// Read by NetManager.OnGetBossKill for MSGS2C_MISC_LEVELCHANGE.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGS2C_MISCLEADERWARREGIONSTATUS
{
    /// <summary>
    /// msgtype is MSGS2C_MISC_LEVELCHANGE (8), so this class decodes that type despite its name,
    /// and it has no field beyond the header.
    /// </summary>
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGS2C_MISC_LEVELCHANGE;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGS2C_MISC_REFRESHCONVOY
{
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGS2C_MISC_REFRESHCONVOY;
    [ProtoMember(2)] public int nConvoyID;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGS2C_MISC_WORLDTREEWARRESULT
{
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGS2C_MISC_WORLDTREEWARRESULT;
    /// <summary>
    /// One signed int per camp, in fields 2 and 3.
    /// </summary>
    [ProtoMember(2)] public int nCamp1HpFactor;
    [ProtoMember(3)] public int nCamp2HpFactor;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGS2C_MISC_YUNBIAOID
{
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGS2C_MISC_YUNBIAOID;
    /// <summary>
    /// Both ids are uint, unlike the signed nConvoyID of MSGS2C_MISC_REFRESHCONVOY.
    /// </summary>
    [ProtoMember(2)] public uint nTargetID;
    [ProtoMember(3)] public uint nBiaocheID;
}

/// <summary>
/// nPlace is an ItemMoveType; data is the goods record read by Goods.GoodsUpdate.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGS2C_MISC_FASHION
{
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGS2C_MISC_FASHION;
    [ProtoMember(2)] public int nPlace;
    /// <summary>
    /// nGoodID is a 64-bit long, wider than the uint ids of the other misc messages.
    /// </summary>
    [ProtoMember(3)] public long nGoodID;
    [ProtoMember(4)] public byte[] data;
}

/// <summary>
/// The account's payment is locked; nTipID is the string id of the notice shown.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGS2C_MISC_LOCKED
{
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGS2C_MISC_LOCKED;
    [ProtoMember(2)] public int nTipID;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGS2C_MISCSIGNDAYUPDATE
{
    /// <summary>
    /// This has the same field layout as MSGS2C_MISCSIGNDAYREWARD but msgtype 14 instead of 7, so a
    /// reader tells them apart only by that byte.
    /// </summary>
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGS2C_MISC_SIGNDAYUPDATE;
    [ProtoMember(2)] public int nContinuousNewSign;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGS2C_MISC_ADDLOTTERYLOG
{
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGS2C_MISC_ADDLOTTERYLOG;
    [ProtoMember(2)] public int index;
    [ProtoMember(3)] public int count;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGS2C_MISC_LOTTERY
{
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGS2C_MISC_LOTTERY;
    /// <summary>
    /// type, result and id are fields 2 to 4; protobuf-net by default does not write a zero value,
    /// and a missing field decodes back as zero.
    /// </summary>
    [ProtoMember(2)] public int type;
    [ProtoMember(3)] public int result;
    [ProtoMember(4)] public uint id;
}

/// <summary>
/// Teleport request; type is a TELETYPE.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGC2S_MISC_CHUANSONG
{
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGC2S_MISC_CHUANSONG;
    /// <summary>
    /// type is a single byte, so a TELETYPE sent here must fit in 0 to 255.
    /// </summary>
    [ProtoMember(2)] public byte type;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGC2S_MISC_GODCENETERYBUFFBUY
{
    /// <summary>
    /// Like the five requests that follow it, this body holds only msgtype: 18 here, then 19 to 23
    /// in turn.
    /// </summary>
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGC2S_MISC_GODCENETERYBUFFBUY;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGC2S_MISC_GODCENETERYREWARD
{
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGC2S_MISC_GODCENETERYREWARD;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGC2S_MISC_LEADERWARREGIONRANK
{
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGC2S_MISC_LEADERWARREGIONRANK;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGC2S_MISC_SIGNDAYREWARD
{
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGC2S_MISC_SIGNDAYREWARD;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGC2S_MISC_WORLDTREEWARRESULT
{
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGC2S_MISC_WORLDTREEWARRESULT;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGC2S_GETFIGHTPOWER
{
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGC2S_GETFIGHTPOWER;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsmisc)]
public class MSGC2S_CHECKCARD
{
    [ProtoMember(1)] public byte msgtype = (byte)MiscMsg.MSGC2S_CHECKCARD;
    /// <summary>
    /// szCard is a protobuf string, encoded as UTF-8, and protobuf-net leaves a null string out of
    /// the body.
    /// </summary>
    [ProtoMember(2)] public string szCard;
}
