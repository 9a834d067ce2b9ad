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
}
