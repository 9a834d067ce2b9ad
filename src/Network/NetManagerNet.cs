using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Network;
using Protocol;

/// <summary>
/// NetManager's transport half: the login and game server connections, the login request flag,
/// the main-thread drain that hands received frames to the handlers, and the login handshake.
/// </summary>
public partial class NetManager : UnitySingleton<NetManager>, IManager
{
    private NetConnection loginNet = new NetConnection();
    private NetConnection gameNet = new NetConnection();
    // A login request is on its way and its answer has not come yet.
    private bool bSendState = false;
    // The login server's answer to the last login request, taken by LoginLoginServer.
    private LoginUserResultCmd loginResult;
    // The session the login server gave and its server list.
    private uint accid;
    private ZoneInfo[] zones = new ZoneInfo[0];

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
    /// 登录: account login (type is GameApp.CurNetType), quick login with the device MAC string
    /// (GameApp.bFastLogin) or registration (GameApp.nowIsReg, regAcc, regPW). Waits about 10 s
    /// for the answer; on success the account is remembered and the server list opens, on a
    /// refusal a tip shows and the login window stays.
    /// </summary>
    public IEnumerator LoginLoginServer(string id, string key, int type)
    {
        GameApp app = UnitySingleton<GameApp>.Instance;
        UnitySingleton<UIManager>.Instance.ShowServerWait();
        loginResult = null;
        if (!loginNet.Connect(app.Gameconfigure.LoginServer.Ip, app.Gameconfigure.LoginServer.Port))
        {
            bSendState = false;
            LoginRefused(app, 110400);
            yield break;
        }
        bSendState = true;
        loginNet.Send(MySerializer.Serialize(NewLoginCmd(app, id, key, type)));
        int i = 0;
        while (loginResult == null && i < 100)
        {
            yield return new WaitForSeconds(0.1f);
            ++i;
        }
        LoginUserResultCmd result = loginResult;
        loginResult = null;
        bSendState = false;
        if (result == null)
        {
            LoginRefused(app, 110403);
            yield break;
        }
        if (result.result != (int)LoginResult.Success)
        {
            LoginRefused(app, GetResultTip(result.result));
            yield break;
        }
        accid = result.accid;
        zones = result.zones;
        UnitySingleton<UIManager>.Instance.ShowServerWait(false);
        UILoginController login = FindObjectOfType<UILoginController>();
        if (app.nowIsReg)
            login.uiLogin.SetLoginOnRegister();
        else
            login.uiLogin.AddGameKey(true);
        app.nowIsReg = false;
        login.ShowByType(1);
    }

    LoginUserCmd NewLoginCmd(GameApp app, string id, string key, int type)
    {
        LoginUserCmd cmd = new LoginUserCmd();
        cmd.type = type;
        if (app.nowIsReg)
        {
            cmd.bReg = true;
            cmd.account = app.regAcc;
            cmd.password = app.regPW;
        }
        else if (app.bFastLogin)
        {
            cmd.bFast = true;
            cmd.account = Helper.GetMacStr();
        }
        else
        {
            cmd.account = id;
            cmd.password = key;
        }
        return cmd;
    }

    void LoginRefused(GameApp app, int tip)
    {
        app.nowIsReg = false;
        UnitySingleton<UIManager>.Instance.ShowServerWait(false);
        UnitySingleton<UIManager>.Instance.CreateTip(true, tip);
    }

    int GetResultTip(int result)
    {
        switch ((LoginResult)result)
        {
            case LoginResult.PasswordError:
                return 110401;
            case LoginResult.AccountExist:
                return 110402;
            case LoginResult.NameExist:
                return 110405;
            default:
                return 110406;
        }
    }

    /// <summary>
    /// The server list of the last login.
    /// </summary>
    public ZoneInfo[] GetZones()
    {
        return zones;
    }

    /// <summary>
    /// Connects to the chosen game server and asks for the account's roles with the session of
    /// the login.
    /// </summary>
    public void LoginGameServer(ZoneInfo zone)
    {
        if (!gameNet.Connect(zone.ip, zone.port))
        {
            UnitySingleton<UIManager>.Instance.CreateTip(true, 110404);
            return;
        }
        UnitySingleton<UIManager>.Instance.ShowServerWait();
        LoginGameUserCmd cmd = new LoginGameUserCmd();
        cmd.accid = accid;
        cmd.zoneid = zone.id;
        gameNet.SendNoCRC(MySerializer.Serialize(cmd));
    }

    /// <summary>
    /// 查看: asks the game server for another player's info; the answer comes to OnCheckInfo.
    /// </summary>
    public void CheckRoleInfo(uint id)
    {
        MSGC2S_CHECKINFO cmd = new MSGC2S_CHECKINFO();
        cmd.nPlayerID = id;
        gameNet.Send(MySerializer.Serialize(cmd));
    }

    /// <summary>
    /// Answers of the login handshake (login and game server).
    /// </summary>
    void OnLoginMsg(CmdInfo cmd)
    {
        UILoginController login = FindObjectOfType<UILoginController>();
        switch ((LoginCmdParam)cmd.Param)
        {
            case LoginCmdParam.LoginUserResultCmd:
                loginResult = MySerializer.Deserialize<LoginUserResultCmd>(cmd.body);
                break;
            case LoginCmdParam.LoginQueueUserCmd:
                login.ShowEnqueueNum(MySerializer.Deserialize<LoginQueueUserCmd>(cmd.body).num);
                break;
            case LoginCmdParam.CharListSelectUserCmd:
                OnCharList(login, MySerializer.Deserialize<CharListSelectUserCmd>(cmd.body));
                break;
            case LoginCmdParam.CreateCharResultSelectUserCmd:
                OnCreateChar(login, MySerializer.Deserialize<CreateCharResultSelectUserCmd>(cmd.body));
                break;
            case LoginCmdParam.DeleteCharResultSelectUserCmd:
                OnDeleteChar(login, MySerializer.Deserialize<DeleteCharResultSelectUserCmd>(cmd.body));
                break;
            case LoginCmdParam.ChangeNameSelectUserCmd:
                OnChangeName(login, MySerializer.Deserialize<ChangeNameSelectUserCmd>(cmd.body));
                break;
            case LoginCmdParam.EnterGameSelectUserCmd:
                OnEnterGame(login, MySerializer.Deserialize<EnterGameSelectUserCmd>(cmd.body));
                break;
            default:
                LogMsg(cmd);
                break;
        }
    }

    /// <summary>
    /// The role list, or role creation when the account has no role on this server.
    /// </summary>
    void OnCharList(UILoginController login, CharListSelectUserCmd msg)
    {
        UnitySingleton<UIManager>.Instance.ShowServerWait(false);
        login.uiEnterGame.SetCharList(msg.chars);
        login.ShowByType(msg.chars.Length > 0 ? 2 : 3);
    }

    /// <summary>
    /// A new role is entered at once: from create role (3), ShowByType(2) sends the selection.
    /// </summary>
    void OnCreateChar(UILoginController login, CreateCharResultSelectUserCmd msg)
    {
        if (msg.result != (int)LoginResult.Success)
        {
            UnitySingleton<UIManager>.Instance.ShowServerWait(false);
            UnitySingleton<UIManager>.Instance.CreateTip(true, GetResultTip(msg.result));
            return;
        }
        login.uiEnterGame.AddChar(msg.info);
        login.ShowByType(2);
    }

    void OnDeleteChar(UILoginController login, DeleteCharResultSelectUserCmd msg)
    {
        if (msg.result != (int)LoginResult.Success)
        {
            UnitySingleton<UIManager>.Instance.CreateTip(true, GetResultTip(msg.result));
            return;
        }
        login.uiEnterGame.DeleteChar(msg.charid);
        if (login.uiEnterGame.GetCharCount() == 0)
            login.ShowByType(3);
    }

    /// <summary>
    /// An empty name asks for a new one; otherwise the rename is done or refused.
    /// </summary>
    void OnChangeName(UILoginController login, ChangeNameSelectUserCmd msg)
    {
        if (string.IsNullOrEmpty(msg.name))
            login.ShowChangeName(msg.charid);
        else if (msg.result == (int)LoginResult.Success)
            login.UpDateUserInfo(msg.charid, msg.name);
        else
            UnitySingleton<UIManager>.Instance.CreateTip(true, GetResultTip(msg.result));
    }

    /// <summary>
    /// 进入游戏: makes the main player, remembers the chosen server with the account and enters the
    /// map (SceneManager loads its scene with the HUD).
    /// </summary>
    void OnEnterGame(UILoginController login, EnterGameSelectUserCmd msg)
    {
        UnitySingleton<UIManager>.Instance.ShowServerWait(false);
        if (msg.result != (int)LoginResult.Success)
        {
            UnitySingleton<UIManager>.Instance.CreateTip(true, GetResultTip(msg.result));
            return;
        }
        UnitySingleton<GameApp>.Instance.ServerTime = msg.servertime;
        Player player = UnitySingleton<PlayerManager>.Instance.AddPlayer(msg.info.id);
        player.OrgName = msg.info.name;
        player.DisName = msg.info.name;
        player.byLevel = msg.info.level;
        UnitySingleton<PlayerManager>.Instance.SetMainPlayer(player);
        login.uiLogin.AddGameKey(false);
        UnitySingleton<SceneManager>.Instance.EnterMap(msg.mapid);
    }
}
