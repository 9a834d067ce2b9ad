using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The message format: a message's [Cmd] header, its protobuf-net body, and the family header
/// that reads a member's msgtype from the same body, as NetManager's handlers do.
/// </summary>
public class ProtocolTests
{
    public ProtocolTests()
    {
        EngineHost.ClearWorld();
        EngineHost.SetPersistentDataPath(Directory.CreateTempSubdirectory("protocol").FullName);
    }

    [Fact]
    public void MessageRoundTrips_ItsFamilyHeaderGivesItsMsgtype_AnEmptyListStaysAnArray()
    {
        MSGS2C_MISC_LOTTERY sent = new MSGS2C_MISC_LOTTERY();
        sent.type = 1;
        sent.result = 0;
        sent.id = 70012;

        byte[] payload = MySerializer.Serialize(sent);
        Assert.Equal(new byte[] { (byte)CMDType.LocalClient, 0, (byte)CMDLocalClientParam.nsmisc, 0 }, payload[0..4]);

        CmdInfo cmd = MySerializer.Parse(payload);
        Assert.Equal((int)CMDType.LocalClient, cmd.Cmd);
        Assert.Equal((int)CMDLocalClientParam.nsmisc, cmd.Param);
        Assert.Equal((byte)MiscMsg.MSGS2C_MISC_LOTTERY, MySerializer.Deserialize<MSGS2C_MISC>(cmd.body).msgtype);

        MSGS2C_MISC_LOTTERY got = MySerializer.Deserialize<MSGS2C_MISC_LOTTERY>(cmd.body);
        Assert.Equal(1, got.type);
        Assert.Equal(0, got.result);
        Assert.Equal(70012u, got.id);

        // NetManager.OnEventLogList reads data.Length; protobuf sends no entries for an empty list.
        cmd = MySerializer.Parse(MySerializer.Serialize(new MSGS2C_EVENTLOG_LIST()));
        Assert.Empty(MySerializer.Deserialize<MSGS2C_EVENTLOG_LIST>(cmd.body).data);
    }
}
