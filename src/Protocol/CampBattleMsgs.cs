using ProtoBuf;

/// <summary>
/// Camp battle family (CMDLocalClientParam.nscampbattle, NetManager.FightInfoMsg).
/// </summary>
public enum CampFightMsg
{
    Campenter = 1,
    MSGS2C_RESULTCAMPBATTLE,
    MSGS2C_PERSONALREWARDCAMPBATTLE,
    MSGC2S_LEAVECAMPBATTLE,
    MSGS2C_CAMPBATTLE_LEFTTIME,
    MSGS2C_CAMPBATTLE_MORALE,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nscampbattle)]
public class MSGS2C_CAMPBATTLE
{
    [ProtoMember(1)] public byte msgtype;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nscampbattle)]
public class MSGS2C_ENTERCAMPBATTLE
{
    [ProtoMember(1)] public byte msgtype = (byte)CampFightMsg.Campenter;
    [ProtoMember(2)] public int num;
    [ProtoMember(3)] public PlayerInfo[] pInfo;

    [ProtoContract]
    public class PlayerInfo
    {
        [ProtoMember(1)] public uint uid;
        [ProtoMember(2)] public string szName;
    }
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nscampbattle)]
public class MSGS2C_RESULTCAMPBATTLE
{
    [ProtoMember(1)] public byte msgtype = (byte)CampFightMsg.MSGS2C_RESULTCAMPBATTLE;
    [ProtoMember(2)] public int num;
    [ProtoMember(3)] public CampPlayer[] playerlist;
    [ProtoMember(4)] public int selfExploit;
    [ProtoMember(5)] public int nScore;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nscampbattle)]
public class MSGS2C_PERSONALREWARDCAMPBATTLE
{
    [ProtoMember(1)] public byte msgtype = (byte)CampFightMsg.MSGS2C_PERSONALREWARDCAMPBATTLE;
    [ProtoMember(2)] public int nKills;
    [ProtoMember(3)] public int nAssists;
    [ProtoMember(4)] public int nDies;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nscampbattle)]
public class MSGC2S_LEAVECAMPBATTLE
{
    [ProtoMember(1)] public byte msgtype = (byte)CampFightMsg.MSGC2S_LEAVECAMPBATTLE;
}

/// <summary>
/// One player of a camp battle result; camp is an ECampWarTeam.
/// </summary>
[ProtoContract]
public class CampPlayer
{
    [ProtoMember(1)] public string szName;
    [ProtoMember(2)] public byte headid;
    [ProtoMember(3)] public byte camp;
    [ProtoMember(4)] public int kills;
    [ProtoMember(5)] public int dies;
    [ProtoMember(6)] public int assists;
}

/// <summary>
/// Seconds left in the camp battle (the HUD's camp war timer).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nscampbattle)]
public class MSGS2C_CAMPBATTLE_LEFTTIME
{
    [ProtoMember(1)] public byte msgtype = (byte)CampFightMsg.MSGS2C_CAMPBATTLE_LEFTTIME;
    [ProtoMember(2)] public uint nLeftTime;
}

/// <summary>
/// The main player's morale in the camp battle (UIMorale).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nscampbattle)]
public class MSGS2C_CAMPBATTLE_MORALE
{
    [ProtoMember(1)] public byte msgtype = (byte)CampFightMsg.MSGS2C_CAMPBATTLE_MORALE;
    [ProtoMember(2)] public int nMorale;
}
