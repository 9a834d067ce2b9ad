/*
 * Declares the team message family, keyed by byType rather than msgtype. The TeamMsg enum numbers
 * both directions in one sequence, and each class writes its value as a byte at field 1, so
 * reading a body as MSGS2C_TEAM gives the type that picks the class to read it as. Server messages
 * about one member carry that member's uint id or a TeamMemberInfo, while client requests name
 * their target by name or by user id.
 */
using ProtoBuf;

/// <summary>
/// Team family (CMDLocalClientParam.nsteam, NetManager.OnMsgTeam); its type field is byType.
/// </summary>
public enum TeamMsg
{
    /// <summary>
    /// Numbering runs from 1 in declaration order, so msg_QIYL is 9 and MSGC2S_INVITE2TEAM is 10.
    /// Inserting a member in the middle changes every later wire value on both sides.
    /// </summary>
    msg_eInvitJoinTeam = 1,
    msg_sTeamList,
    msg_sUpdateMemberInfo,
    msg_sReOnline,
    msg_sOffline,
    msg_sNewTeamLeader,
    msg_sdeletemember,
    msg_steamdestory,
    msg_QIYL,
    MSGC2S_INVITE2TEAM,
    MSGC2S_REQUESTJOINTEAM,
    MSGC2S_LEAVETEAM,
    MSGC2S_KICKFROMTEAM,
    MSGC2S_CHANGELEADER,
}

/// <summary>
/// The family header: any member's body read as this gives its byType.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsteam)]
public class MSGS2C_TEAM
{
    [ProtoMember(1)] public byte byType;
}

/// <summary>
/// The delete, online, offline and new-leader messages share one shape: the type byte and a uint id
/// at field 2.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsteam)]
public class MSGS2C_DELETETEAMMEMBER
{
    [ProtoMember(1)] public byte byType = (byte)TeamMsg.msg_sdeletemember;
    [ProtoMember(2)] public uint id;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsteam)]
public class MSGS2C_USERONLINE
{
    [ProtoMember(1)] public byte byType = (byte)TeamMsg.msg_sReOnline;
    [ProtoMember(2)] public uint id;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsteam)]
public class MSGS2C_USEROFFLINE
{
    [ProtoMember(1)] public byte byType = (byte)TeamMsg.msg_sOffline;
    [ProtoMember(2)] public uint id;
}

/// <summary>
/// A member joined the team on an invitation.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsteam)]
public class MSGS2C_INVITJOINTEAM
{
    [ProtoMember(1)] public byte byType = (byte)TeamMsg.msg_eInvitJoinTeam;
    [ProtoMember(2)] public TeamMemberInfo data;
}

/// <summary>
/// The whole team: its leader and members.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsteam)]
public class MSGS2C_TEAMLIST
{
    [ProtoMember(1)] public byte byType = (byte)TeamMsg.msg_sTeamList;
    [ProtoMember(2)] public uint dwLeaderID;
    [ProtoMember(3)] public int num;
    /// <summary>
    /// Starts as an empty array, so it is not null when the list arrives with no members. num
    /// travels as its own field.
    /// </summary>
    [ProtoMember(4)] public TeamMemberInfo[] data = new TeamMemberInfo[0];
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsteam)]
public class MSGS2C_UPDATEMEMBERINFO
{
    [ProtoMember(1)] public byte byType = (byte)TeamMsg.msg_sUpdateMemberInfo;
    [ProtoMember(2)] public TeamMemberInfo data;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsteam)]
public class MSGS2C_NEWTEAMLEADER
{
    [ProtoMember(1)] public byte byType = (byte)TeamMsg.msg_sNewTeamLeader;
    [ProtoMember(2)] public uint id;
}

/// <summary>
/// A request to join the team; DataManager.teamquest keeps it.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsteam)]
public class MSGS2C_QUESTIFAGREED2LETMEIN
{
    /// <summary>
    /// Carries nothing beyond the type byte.
    /// </summary>
    [ProtoMember(1)] public byte byType = (byte)TeamMsg.msg_QIYL;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsteam)]
public class MSGC2S_INVITE2TEAM
{
    [ProtoMember(1)] public byte byType = (byte)TeamMsg.MSGC2S_INVITE2TEAM;
    [ProtoMember(2)] public string szName;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsteam)]
public class MSGC2S_REQUESTJOINTEAM
{
    [ProtoMember(1)] public byte byType = (byte)TeamMsg.MSGC2S_REQUESTJOINTEAM;
    [ProtoMember(2)] public uint dwBeReqUserID;
    [ProtoMember(3)] public string szName;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsteam)]
public class MSGC2S_LEAVETEAM
{
    /// <summary>
    /// Leaving carries only the type byte, while the kick and leader-change requests below add the
    /// target's dwUserID.
    /// </summary>
    [ProtoMember(1)] public byte byType = (byte)TeamMsg.MSGC2S_LEAVETEAM;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsteam)]
public class MSGC2S_KICKFROMTEAM
{
    [ProtoMember(1)] public byte byType = (byte)TeamMsg.MSGC2S_KICKFROMTEAM;
    [ProtoMember(2)] public uint dwUserID;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nsteam)]
public class MSGC2S_CHANGELEADER
{
    [ProtoMember(1)] public byte byType = (byte)TeamMsg.MSGC2S_CHANGELEADER;
    [ProtoMember(2)] public uint dwUserID;
}

/// <summary>
/// One team member as the team messages carry it (DataManager.teamMember); byOnline is 1 online, 0 offline.
/// </summary>
[ProtoContract]
public class TeamMemberInfo
{
    /// <summary>
    /// With no Cmd attribute this type is no message of its own. In this file it travels inside
    /// MSGS2C_INVITJOINTEAM, MSGS2C_TEAMLIST and MSGS2C_UPDATEMEMBERINFO, and byOnline holds its 1
    /// or 0 flag as a single byte.
    /// </summary>
    [ProtoMember(1)] public uint dwUserID;
    [ProtoMember(2)] public string szName;
    [ProtoMember(3)] public byte byOnline;
}
