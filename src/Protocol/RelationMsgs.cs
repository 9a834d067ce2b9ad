using ProtoBuf;

/// <summary>
/// Relation family (CMDLocalClientParam.nsrelation): friends, enemies and ranking lists.
/// </summary>
public enum RelationMsg
{
    MSGC2S_NRELATION_ADD = 1,
    RelationUserListCmd,
    MSGS2C_RELATION_LIST,
    MSGS2C_NRELATION_ADD,
    MSGS2C_NRELATION_DEL,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsrelation)]
public class MSGS2C_RELATION
{
    [ProtoMember(1)] public byte msgtype;
}

/// <summary>
/// nType 1 adds a friend, 3 adds to the blacklist.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsrelation)]
public class MSGC2S_NRELATION_ADD
{
    [ProtoMember(1)] public byte msgtype = (byte)RelationMsg.MSGC2S_NRELATION_ADD;
    [ProtoMember(2)] public int nType;
    [ProtoMember(3)] public string szName;
}

/// <summary>
/// Asks for a ranking list of nType (3 gods cemetery, 10 arena).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsrelation)]
public class RelationUserListCmd
{
    [ProtoMember(1)] public byte msgtype = (byte)RelationMsg.RelationUserListCmd;
    [ProtoMember(2)] public int nType;
}

/// <summary>
/// The main player's friends (DataManager.friendList).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsrelation)]
public class MSGS2C_RELATION_LIST
{
    [ProtoMember(1)] public byte msgtype = (byte)RelationMsg.MSGS2C_RELATION_LIST;
    [ProtoMember(2)] public int num;
    [ProtoMember(3)] public FriendInfo[] data = new FriendInfo[0];
}

/// <summary>
/// Someone was added to a relation list: nType 1 friends, 3 blacklist (as MSGC2S_NRELATION_ADD).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsrelation)]
public class MSGS2C_NRELATION_ADD
{
    [ProtoMember(1)] public byte msgtype = (byte)RelationMsg.MSGS2C_NRELATION_ADD;
    [ProtoMember(2)] public int nType;
    [ProtoMember(3)] public FriendInfo data;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsrelation)]
public class MSGS2C_NRELATION_DEL
{
    [ProtoMember(1)] public byte msgtype = (byte)RelationMsg.MSGS2C_NRELATION_DEL;
    [ProtoMember(2)] public int nType;
    [ProtoMember(3)] public uint dwUserID;
}
