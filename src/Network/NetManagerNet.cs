using UnityEngine;
using Network;

/// <summary>
/// NetManager's transport half: the login and game server connections, the login request flag,
/// and the main-thread drain that hands received frames to the handlers.
/// </summary>
public partial class NetManager : UnitySingleton<NetManager>, IManager
{
    private NetConnection loginNet = new NetConnection();
    private NetConnection gameNet = new NetConnection();
    // A login request is on its way and its answer has not come yet.
    private bool bSendState = false;

    public NetConnection GetGameNet()
    {
        return gameNet;
    }

    public NetConnection GetLoginNet()
    {
        return loginNet;
    }

    public bool GetSendState()
    {
        return bSendState;
    }

    public void SetSendState()
    {
        bSendState = true;
    }

    /// <summary>
    /// Connects to the login server of the game config. When it cannot be reached no answer will
    /// come, so the request flag is cleared.
    /// </summary>
    public bool ConnectLoginServer()
    {
        Gameconfigure config = UnitySingleton<GameApp>.Instance.Gameconfigure;
        bool ok = loginNet.Connect(config.LoginServer.Ip, config.LoginServer.Port);
        if (!ok)
            bSendState = false;
        return ok;
    }

    public bool ConnectGameServer(string ip, int port)
    {
        return gameNet.Connect(ip, port);
    }

    public void Quit()
    {
        gameNet.Quit();
        loginNet.Quit();
    }

    public void SendMsg<T>() where T : new()
    {
        gameNet.Send(MySerializer.Serialize(new T()));
    }

    void Update()
    {
        CmdInfo cmd;
        while (loginNet.TryReceive(out cmd))
            OnServerMsg(cmd);
        while (gameNet.TryReceive(out cmd))
            OnServerMsg(cmd);
    }

    void OnServerMsg(CmdInfo cmd)
    {
        if (cmd.Cmd == (int)CMDType.Login)
            OnLoginMsg(cmd);
        else
            OnLogicToClient(cmd);
    }

    /// <summary>
    /// Answers of the login handshake (login and game server). The answer to a login request has
    /// come, so the request flag is cleared here. The handshake answers themselves are handled by
    /// the login task.
    /// </summary>
    void OnLoginMsg(CmdInfo cmd)
    {
        bSendState = false;
        Helper.Log.Invoke("未处理消息, msg.Param:" + cmd.Param);
    }
}
