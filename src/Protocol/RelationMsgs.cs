using ProtoBuf;

/// <summary>
/// Relation family (CMDLocalClientParam.nsrelation): friends, enemies and ranking lists.
/// </summary>
public enum RelationMsg
{
    MSGC2S_NRELATION_ADD = 1,
    RelationUserListCmd,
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
