/*
 * Arena messages of both directions under the ns_aeenalevel family, all numbered in one
 * LevelArenaMsg sequence. The client asks with QUESTARENALIST and gets RETURNLARENALIST.
 * CHALLENGE, BUYCOUNT and CLEARTIME requests go out, and the BUYCOUNT and CLEARTIME replies come
 * back under their own msgtype values. Every body starts with field 1, the byte msgtype, which a
 * reader gets through MSGS2C_LEVELARENA before choosing the class.
 */
using ProtoBuf;

/// <summary>
/// Arena family (CMDLocalClientParam.ns_aeenalevel).
/// </summary>
public enum LevelArenaMsg
{
    /// <summary>
    /// Requests and replies share this numbering: QUESTARENALIST is 1 and the S2C replies BUYCOUNT
    /// and CLEARTIME are 5 and 6, while the C2S requests with the same names are 8 and 9, so a
    /// matching name alone does not pick the right value.
    /// </summary>
    MSGC2S_QUESTARENALIST = 1,
    MSGS2C_RETURNLARENALIST,
    MSGS2C_LEVELARENA_PLAYER_LIST,
    MSGS2C_LEVELARENA_GET_REWARD,
    MSGS2C_LEVELARENA_BUYCOUNT,
    MSGS2C_LEVELARENA_CLEARTIME,
    MSGC2S_LEVELARENA_CHALLENGE,
    MSGC2S_LEVELARENA_BUYCOUNT,
    MSGC2S_LEVELARENA_CLEARTIME,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_aeenalevel)]
public class MSGS2C_LEVELARENA
{
    [ProtoMember(1)] public byte msgtype;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_aeenalevel)]
public class MSGC2S_QUESTARENALIST
{
    [ProtoMember(1)] public byte msgtype = (byte)LevelArenaMsg.MSGC2S_QUESTARENALIST;
}

/// <summary>
/// The player's arena state; data holds the last nHistoryNum fights (ucWin 2: won).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_aeenalevel)]
public class MSGS2C_RETURNLARENALIST
{
    [ProtoMember(1)] public byte msgtype = (byte)LevelArenaMsg.MSGS2C_RETURNLARENALIST;
    [ProtoMember(2)] public uint nCurRank;
    [ProtoMember(3)] public uint nHighRank;
    [ProtoMember(4)] public int nPerDayMaxAttackCount;
    [ProtoMember(5)] public int nPerDayMaxBuyCount;
    [ProtoMember(6)] public uint nHistoryNum;
    /// <summary>
    /// data is a repeated field, and nHistoryNum travels separately as field 6; nothing here
    /// derives one from the other.
    /// </summary>
    [ProtoMember(7)] public History[] data;
    [ProtoMember(8)] public uint nNextCanAttackTime;
    [ProtoMember(9)] public uint nRewardRank;
    [ProtoMember(10)] public uint nNextGetRewardTime;

    /// <summary>
    /// History is nested and has no Cmd attribute, so it is only ever encoded inside field 7 of
    /// this message.
    /// </summary>
    [ProtoContract]
    public class History
    {
        [ProtoMember(1)] public byte ucIsAttack;
        [ProtoMember(2)] public byte ucWin;
        [ProtoMember(3)] public string Playername;
    }
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_aeenalevel)]
public class MSGS2C_LEVELARENA_PLAYER_LIST
{
    [ProtoMember(1)] public byte msgtype = (byte)LevelArenaMsg.MSGS2C_LEVELARENA_PLAYER_LIST;
    [ProtoMember(2)] public uint nSelfRank;
    [ProtoMember(3)] public uint nRanksNum;
    /// <summary>
    /// Each ArenaRank carries an nRank and an nPlayerID, the same pair of values that
    /// MSGC2S_LEVELARENA_CHALLENGE has fields for.
    /// </summary>
    [ProtoMember(4)] public ArenaRank[] data;

    [ProtoContract]
    public class ArenaRank
    {
        [ProtoMember(1)] public uint nRank;
        [ProtoMember(2)] public uint nPlayerID;
        [ProtoMember(3)] public string sPlayerName;
        [ProtoMember(4)] public uint nFightPower;
        [ProtoMember(5)] public byte nLevel;
        /// <summary>
        /// nLevel, Occ, nHeadPic and sex are single bytes, so each holds 0 to 255.
        /// </summary>
        [ProtoMember(6)] public byte Occ;
        [ProtoMember(7)] public byte nHeadPic;
        [ProtoMember(8)] public byte sex;
    }
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_aeenalevel)]
public class MSGS2C_LEVELARENA_GET_REWARD
{
    [ProtoMember(1)] public byte msgtype = (byte)LevelArenaMsg.MSGS2C_LEVELARENA_GET_REWARD;
    [ProtoMember(2)] public uint nGetWeiwang;
    [ProtoMember(3)] public uint nGetGold;
    /// <summary>
    /// nNextGetRewardTime also appears as field 10 of MSGS2C_RETURNLARENALIST, in the same uint
    /// form.
    /// </summary>
    [ProtoMember(4)] public uint nNextGetRewardTime;
}

/// <summary>
/// nBuyCount: the fights bought today (UICenter.ChangeCount).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_aeenalevel)]
public class MSGS2C_LEVELARENA_BUYCOUNT
{
    [ProtoMember(1)] public byte msgtype = (byte)LevelArenaMsg.MSGS2C_LEVELARENA_BUYCOUNT;
    [ProtoMember(2)] public int nBuyCount;
}

/// <summary>
/// The fight cooldown was cleared (UICenter.ClearNextTime).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_aeenalevel)]
public class MSGS2C_LEVELARENA_CLEARTIME
{
    /// <summary>
    /// The reply carries only its msgtype (6), so the whole message is its arrival.
    /// </summary>
    [ProtoMember(1)] public byte msgtype = (byte)LevelArenaMsg.MSGS2C_LEVELARENA_CLEARTIME;
}

/// <summary>
/// Challenges the opponent nPlayerID at rank nRank (UIArean).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_aeenalevel)]
public class MSGC2S_LEVELARENA_CHALLENGE
{
    [ProtoMember(1)] public byte msgtype = (byte)LevelArenaMsg.MSGC2S_LEVELARENA_CHALLENGE;
    [ProtoMember(2)] public uint nPlayerID;
    [ProtoMember(3)] public uint nRank;
}

/// <summary>
/// Buys one more fight for today (UIArean); answered by MSGS2C_LEVELARENA_BUYCOUNT.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_aeenalevel)]
public class MSGC2S_LEVELARENA_BUYCOUNT
{
    [ProtoMember(1)] public byte msgtype = (byte)LevelArenaMsg.MSGC2S_LEVELARENA_BUYCOUNT;
}

/// <summary>
/// Pays to clear the fight cooldown (UIArean); answered by MSGS2C_LEVELARENA_CLEARTIME.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_aeenalevel)]
public class MSGC2S_LEVELARENA_CLEARTIME
{
    [ProtoMember(1)] public byte msgtype = (byte)LevelArenaMsg.MSGC2S_LEVELARENA_CLEARTIME;
}
