using ProtoBuf;

namespace Protocol
{
    /// <summary>
    /// The handshake messages (CMDType.Login): a payload's Param names the message.
    /// </summary>
    public enum LoginCmdParam
    {
        LoginSelectUserCmd = 1,
        stLabelDeleteCharSelectUserCmd,
        LoginUserCmd,
        LoginUserResultCmd,
        LoginGameUserCmd,
        LoginQueueUserCmd,
        CharListSelectUserCmd,
        CreateCharSelectUserCmd,
        CreateCharResultSelectUserCmd,
        DeleteCharResultSelectUserCmd,
        ChangeNameSelectUserCmd,
        EnterGameSelectUserCmd,
    }

    /// <summary>
    /// The result codes of the handshake answers.
    /// </summary>
    public enum LoginResult
    {
        Success = 0,
        PasswordError,
        AccountExist,
        NameExist,
        NoRole,
    }

    /// <summary>
    /// Enters the game with the chosen role.
    /// </summary>
    [ProtoContract]
    [Cmd(CMDType.Login, (int)LoginCmdParam.LoginSelectUserCmd)]
    public class LoginSelectUserCmd
    {
        [ProtoMember(1)] public uint charNo;
    }

    /// <summary>
    /// Deletes the chosen role.
    /// </summary>
    [ProtoContract]
    [Cmd(CMDType.Login, (int)LoginCmdParam.stLabelDeleteCharSelectUserCmd)]
    public class stLabelDeleteCharSelectUserCmd
    {
        [ProtoMember(1)] public uint charid;
    }

    /// <summary>
    /// To the login server. Quick login (bFast) sends the device MAC string as the account and no
    /// password; bReg registers the account instead of logging in to it.
    /// </summary>
    [ProtoContract]
    [Cmd(CMDType.Login, (int)LoginCmdParam.LoginUserCmd)]
    public class LoginUserCmd
    {
        [ProtoMember(1)] public string account = string.Empty;
        [ProtoMember(2)] public string password = string.Empty;
        [ProtoMember(3)] public int type;
        [ProtoMember(4)] public bool bFast;
        [ProtoMember(5)] public bool bReg;
    }

    /// <summary>
    /// One game server of the server list.
    /// </summary>
    [ProtoContract]
    public class ZoneInfo
    {
        [ProtoMember(1)] public int id;
        [ProtoMember(2)] public int maxid;
        [ProtoMember(3)] public string name = string.Empty;
        [ProtoMember(4)] public string ip = string.Empty;
        [ProtoMember(5)] public int port;
    }

    /// <summary>
    /// The login server's answer (a LoginResult); on success accid names the session to the game
    /// server and zones is the server list.
    /// </summary>
    [ProtoContract]
    [Cmd(CMDType.Login, (int)LoginCmdParam.LoginUserResultCmd)]
    public class LoginUserResultCmd
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public uint accid;
        [ProtoMember(3)] public ZoneInfo[] zones = new ZoneInfo[0];
    }

    /// <summary>
    /// To the chosen game server, right after connecting.
    /// </summary>
    [ProtoContract]
    [Cmd(CMDType.Login, (int)LoginCmdParam.LoginGameUserCmd)]
    public class LoginGameUserCmd
    {
        [ProtoMember(1)] public uint accid;
        [ProtoMember(2)] public int zoneid;
    }

    /// <summary>
    /// The place in the game server's queue; 0 when the place is not known.
    /// </summary>
    [ProtoContract]
    [Cmd(CMDType.Login, (int)LoginCmdParam.LoginQueueUserCmd)]
    public class LoginQueueUserCmd
    {
        [ProtoMember(1)] public uint num;
    }

    [ProtoContract]
    public class CharInfo
    {
        [ProtoMember(1)] public uint id;
        [ProtoMember(2)] public string name = string.Empty;
        [ProtoMember(3)] public byte occ;
        [ProtoMember(4)] public byte level;
    }

    /// <summary>
    /// The account's roles on this game server.
    /// </summary>
    [ProtoContract]
    [Cmd(CMDType.Login, (int)LoginCmdParam.CharListSelectUserCmd)]
    public class CharListSelectUserCmd
    {
        [ProtoMember(1)] public CharInfo[] chars = new CharInfo[0];
    }

    [ProtoContract]
    [Cmd(CMDType.Login, (int)LoginCmdParam.CreateCharSelectUserCmd)]
    public class CreateCharSelectUserCmd
    {
        [ProtoMember(1)] public string name = string.Empty;
        [ProtoMember(2)] public byte occ;
    }

    [ProtoContract]
    [Cmd(CMDType.Login, (int)LoginCmdParam.CreateCharResultSelectUserCmd)]
    public class CreateCharResultSelectUserCmd
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public CharInfo info = new CharInfo();
    }

    [ProtoContract]
    [Cmd(CMDType.Login, (int)LoginCmdParam.DeleteCharResultSelectUserCmd)]
    public class DeleteCharResultSelectUserCmd
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public uint charid;
    }

    /// <summary>
    /// Both ways. From the server with an empty name: the role must get a new name; with a name:
    /// the role was renamed (result). From the client: the new name asked for.
    /// </summary>
    [ProtoContract]
    [Cmd(CMDType.Login, (int)LoginCmdParam.ChangeNameSelectUserCmd)]
    public class ChangeNameSelectUserCmd
    {
        [ProtoMember(1)] public uint charid;
        [ProtoMember(2)] public string name = string.Empty;
        [ProtoMember(3)] public int result;
    }

    /// <summary>
    /// The answer to LoginSelectUserCmd (a LoginResult): the main player's data, the map to enter
    /// and the server time in milliseconds.
    /// </summary>
    [ProtoContract]
    [Cmd(CMDType.Login, (int)LoginCmdParam.EnterGameSelectUserCmd)]
    public class EnterGameSelectUserCmd
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public CharInfo info = new CharInfo();
        [ProtoMember(3)] public uint mapid;
        [ProtoMember(4)] public ulong servertime;
    }
}
