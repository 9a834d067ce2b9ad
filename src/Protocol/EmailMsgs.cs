using ProtoBuf;

/// <summary>
/// Mail family (CMDLocalClientParam.ns_email, NetManager.OnEmail): the main player's mails, by id,
/// as DataManager.emailList keeps them.
/// </summary>
public enum EmailMsg
{
    MSGS2C_EMAIL_NEW = 1,
    MSGS2C_EMAIL_READ,
    MSGS2C_EMAIL_DEL,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_email)]
public class MSGS2C_EMAIL
{
    [ProtoMember(1)] public byte msgtype;
}

/// <summary>
/// A mail not read yet.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_email)]
public class MSGS2C_EMAIL_NEW
{
    [ProtoMember(1)] public byte msgtype = (byte)EmailMsg.MSGS2C_EMAIL_NEW;
    [ProtoMember(2)] public uint id;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_email)]
public class MSGS2C_EMAIL_READ
{
    [ProtoMember(1)] public byte msgtype = (byte)EmailMsg.MSGS2C_EMAIL_READ;
    [ProtoMember(2)] public uint id;
}

[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_email)]
public class MSGS2C_EMAIL_DEL
{
    [ProtoMember(1)] public byte msgtype = (byte)EmailMsg.MSGS2C_EMAIL_DEL;
    [ProtoMember(2)] public uint id;
}
