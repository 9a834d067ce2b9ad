using ProtoBuf;

/// <summary>
/// Social info family (CMDLocalClientParam.nssocialinfo): the player's own profile (UISocialInfo).
/// </summary>
public enum SocialInfoMsg
{
    MSGC2S_SOCIAL_MOD = 1,
    MSGS2C_SOCIAL_MOD,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nssocialinfo)]
public class MSGS2C_SOCIALINFO
{
    [ProtoMember(1)] public byte msgtype;
}

/// <summary>
/// spGender 1 male, 2 female.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nssocialinfo)]
public class MSGC2S_SOCIAL_MOD
{
    [ProtoMember(1)] public byte msgtype = (byte)SocialInfoMsg.MSGC2S_SOCIAL_MOD;
    [ProtoMember(2)] public string spName;
    [ProtoMember(3)] public byte spGender;
    [ProtoMember(4)] public byte spAge;
    [ProtoMember(5)] public string spAddress;
    [ProtoMember(6)] public string spWeChat;
    [ProtoMember(7)] public string spQQ;
    [ProtoMember(8)] public string spSinaWeido;
    [ProtoMember(9)] public byte spConstellation;
}

/// <summary>
/// nResult 1: the profile was saved.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.nssocialinfo)]
public class MSGS2C_SOCIAL_MOD
{
    [ProtoMember(1)] public byte msgtype = (byte)SocialInfoMsg.MSGS2C_SOCIAL_MOD;
    [ProtoMember(2)] public int nResult;
}
