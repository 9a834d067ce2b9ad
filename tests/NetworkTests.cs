using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Network;
using Protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The transport: frames between the game's NetConnection and the server stand-in, on free ports
/// (other test runs on this machine may hold fixed ones).
/// </summary>
public class NetworkTests : IDisposable
{
    private readonly GameServer server;
    private readonly NetConnection net = new NetConnection();

    public NetworkTests()
    {
        EngineHost.ClearWorld();
        EngineHost.SetPersistentDataPath(Directory.CreateTempSubdirectory("net").FullName);
        // Port 0 lets the system choose a free port; Port reads it and then releases it for the
        // server.
        int gamePort = Port(Listen());
        server = GameServer.Start(Port(Listen()), gamePort);
        Assert.True(net.Connect("127.0.0.1", gamePort));
    }

    static TcpListener Listen()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        return listener;
    }

    // A port the system just gave out, freed again for the server to take.
    static int Port(TcpListener listener)
    {
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose()
    {
        net.Quit();
        server.Stop();
    }

    static void WaitFor(Func<bool> done)
    {
        for (int i = 0; i < 200; i++)
        {
            if (done())
                return;
            Thread.Sleep(10);
        }
        Assert.Fail("timed out");
    }

    [Fact]
    public void SendAndSendNoCRC_ReachTheServerAsTheirCmdInfo()
    {
        MSGC2S_CHECKCARD card = new MSGC2S_CHECKCARD();
        card.szCard = "ABC";
        byte[] payload = MySerializer.Serialize(card);
        // Send and SendNoCRC are both used, and the server must parse each into the same CmdInfo
        // form.
        net.Send(payload);
        MSGC2S_CDKEYACHIEVEMENT key = new MSGC2S_CDKEYACHIEVEMENT();
        key.szCDKey = "XYZ";
        net.SendNoCRC(MySerializer.Serialize(key));

        // The two messages arrive in the order they were sent, and the check-card one carries the
        // LocalClient/nsmisc header.
        WaitFor(() => server.GameReceived().Length == 2);
        CmdInfo first = server.GameReceived()[0];
        Assert.Equal((int)CMDType.LocalClient, first.Cmd);
        Assert.Equal((int)CMDLocalClientParam.nsmisc, first.Param);
        Assert.Equal("ABC", MySerializer.Deserialize<MSGC2S_CHECKCARD>(first.body).szCard);
        Assert.Equal("XYZ", MySerializer.Deserialize<MSGC2S_CDKEYACHIEVEMENT>(server.GameReceived()[1].body).szCDKey);
    }

    [Fact]
    public void FrameWithBadCRC_IsDropped_TheNextIsReceived()
    {
        // A raw listener lets the test write bytes to the client itself; Connect switches the
        // client to it.
        TcpListener raw = Listen();
        Assert.True(net.Connect("127.0.0.1", ((IPEndPoint)raw.LocalEndpoint).Port));
        using (TcpClient peer = raw.AcceptTcpClient())
        {
            byte[] bad = Frame(MySerializer.Serialize(new MSGS2C_COPYROOM_INFO()));
            // Flipping every bit of the last byte spoils the frame's check, so the client drops
            // it.
            bad[bad.Length - 1] ^= 0xFF;
            peer.GetStream().Write(bad, 0, bad.Length);
            MSGS2C_COPYROOM_INFO good = new MSGS2C_COPYROOM_INFO();
            good.endtime = 5;
            // Written the same way Frame writes, but straight onto the socket.
            NetConnection.WriteFrame(peer.GetStream(), MySerializer.Serialize(good), true);

            CmdInfo cmd = null;
            WaitFor(() => net.TryReceive(out cmd));
            Assert.Equal(5L, MySerializer.Deserialize<MSGS2C_COPYROOM_INFO>(cmd.body).endtime);
            // Only the good frame was received, so a second read finds nothing.
            Assert.False(net.TryReceive(out cmd));
        }
        raw.Stop();
    }

    [Fact]
    public void Quit_ClosesTheConnection_AndLaterSendsDoNotThrow()
    {
        // Push reports whether a client is connected; the wait makes sure the server has accepted
        // the connection before Quit.
        WaitFor(() => server.Push(new MSGS2C_COPYROOM_INFO()));
        net.Quit();

        // The server sees the client gone: nothing is left to push to.
        WaitFor(() => !server.Push(new MSGS2C_COPYROOM_INFO()));
        // Sends after Quit must not throw, and nothing can be received any more.
        net.Send(MySerializer.Serialize(new stLabelDeleteCharSelectUserCmd()));
        net.SendNoCRC(MySerializer.Serialize(new stLabelDeleteCharSelectUserCmd()));
        CmdInfo cmd;
        Assert.False(net.TryReceive(out cmd));
    }

    static byte[] Frame(byte[] payload)
    {
        MemoryStream s = new MemoryStream();
        NetConnection.WriteFrame(s, payload, true);
        return s.ToArray();
    }
}
