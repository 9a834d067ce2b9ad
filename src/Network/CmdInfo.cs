/// <summary>
/// One received message: Cmd is a CMDType, Param names the message (for LocalClient messages a
/// CMDLocalClientParam family), body is the protobuf-net body without the header.
/// </summary>
public class CmdInfo
{
    public int Cmd;
    public int Param;
    public byte[] body;
}
