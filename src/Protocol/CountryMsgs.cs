using ProtoBuf;

/// <summary>
/// Country family (CMDLocalClientParam.ns_country, NetManager.OnActiveCountry).
/// </summary>
public enum CountryVarMsg
{
    msg_getvar = 1,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_country)]
public class MSGS2C_COUNTRY
{
    [ProtoMember(1)] public byte msgtype;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_country)]
public class MSGS2C_COUNTRY_GETVAR
{
    [ProtoMember(1)] public byte msgtype = (byte)CountryVarMsg.msg_getvar;
    [ProtoMember(2)] public string szVarName;
    [ProtoMember(3)] public int nValue;
}
