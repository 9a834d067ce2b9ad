using ProtoBuf;

/// <summary>
/// Package family (CMDLocalClientParam.ns_package), with the shops. UITempleStorage.OnMsg switches on
/// the numbers 14 (open), 5 and 122, so those values are fixed.
/// </summary>
public enum PackageMsg
{
    MSGS2C_ADDGOOD = 4,
    MSGS2C_REMOVEGOOD = 5,
    MSGS2C_TEMPLESTORAGE_OPEN = 14,
    MSGS2C_CLEARUPPACKET = 122,
    MSGC2S_CLEARUPPACKET = 123,
    MSGC2S_LOTTERYPACK_GETALL,
    MSGC2S_SHOPOPEN,
    MSGC2S_SHOPBUY,
    MSGC2S_INCREMENTSHOPOPEN,
    MSGC2S_INCREMENTSHOPBUY,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_package)]
public class MSGS2C_BACKPACK
{
    [ProtoMember(1)] public byte msgtype;
}

/// <summary>
/// Opens the temple storage (UITempleStorage).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_package)]
public class MSGS2C_TEMPLESTORAGE_OPEN
{
    [ProtoMember(1)] public byte msgtype = (byte)PackageMsg.MSGS2C_TEMPLESTORAGE_OPEN;
}

/// <summary>
/// Goods come into container nContainerType (an EClientContainer); data is the goods record
/// Goods.GoodsUpdate reads.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_package)]
public class MSGS2C_ADDGOOD
{
    [ProtoMember(1)] public byte msgtype = (byte)PackageMsg.MSGS2C_ADDGOOD;
    [ProtoMember(2)] public uint nContainerType;
    [ProtoMember(3)] public byte[] data;
}

/// <summary>
/// nContainerType is an EClientContainer.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_package)]
public class MSGS2C_REMOVEGOOD
{
    [ProtoMember(1)] public byte msgtype = (byte)PackageMsg.MSGS2C_REMOVEGOOD;
    [ProtoMember(2)] public uint nContainerType;
    [ProtoMember(3)] public uint nID;
}

/// <summary>
/// data: an int count, then per goods its id (uint) and new position (byte).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_package)]
public class MSGS2C_CLEARUPPACKET
{
    [ProtoMember(1)] public byte msgtype = (byte)PackageMsg.MSGS2C_CLEARUPPACKET;
    [ProtoMember(2)] public byte[] data;
}

/// <summary>
/// nType is the EClientContainer to sort.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_package)]
public class MSGC2S_CLEARUPPACKET
{
    [ProtoMember(1)] public byte msgtype = (byte)PackageMsg.MSGC2S_CLEARUPPACKET;
    [ProtoMember(2)] public uint nType;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_package)]
public class MSGC2S_LOTTERYPACK_GETALL
{
    [ProtoMember(1)] public byte msgtype = (byte)PackageMsg.MSGC2S_LOTTERYPACK_GETALL;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_package)]
public class MSGC2S_SHOPOPEN
{
    [ProtoMember(1)] public byte msgtype = (byte)PackageMsg.MSGC2S_SHOPOPEN;
    [ProtoMember(2)] public int nNpcID;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_package)]
public class MSGC2S_SHOPBUY
{
    [ProtoMember(1)] public byte msgtype = (byte)PackageMsg.MSGC2S_SHOPBUY;
    [ProtoMember(2)] public int posindex;
    [ProtoMember(3)] public uint dwIdx;
    [ProtoMember(4)] public int nNpcID;
    [ProtoMember(5)] public uint unAmount;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_package)]
public class MSGC2S_INCREMENTSHOPOPEN
{
    [ProtoMember(1)] public byte msgtype = (byte)PackageMsg.MSGC2S_INCREMENTSHOPOPEN;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_package)]
public class MSGC2S_INCREMENTSHOPBUY
{
    [ProtoMember(1)] public byte msgtype = (byte)PackageMsg.MSGC2S_INCREMENTSHOPBUY;
    [ProtoMember(2)] public int nType;
    [ProtoMember(3)] public int posindex;
    [ProtoMember(4)] public uint unAmount;
    [ProtoMember(5)] public uint dwIndex;
}
