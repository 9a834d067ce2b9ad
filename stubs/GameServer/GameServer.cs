// Stand-in for the game's login server and game server: two TCP listeners on 127.0.0.1 speaking the
// game's frame format (Network.NetConnection) with messages built from the game's own classes and
// MySerializer. It records every frame a client sends, answers the login handshake from an in-memory
// account and role table (itself is the one game server in the server list), and pushes messages on
// request (the Player's `server` command, or a test). No game logic.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Network;
using Protocol;

public class GameServer
{
    const int Login = 0;
    const int Game = 1;

    private readonly TcpListener[] listeners = new TcpListener[2];
    private readonly TcpClient[] clients = new TcpClient[2];
    private readonly List<CmdInfo>[] frames = { new List<CmdInfo>(), new List<CmdInfo>() };

    // The map a role enters the game in (the main city of Resources/MapInfo.xml).
    public const uint StartMapID = 101;
    const int ZoneID = 1;

    /// <summary>
    /// A login server account: its password, session id and its roles on the game server.
    /// </summary>
    class Account
    {
        public string password;
        public uint accid;
        public List<CharInfo> chars = new List<CharInfo>();
    }

    // Guards the tables and counters.
    private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
    private readonly Dictionary<uint, Account> sessions = new Dictionary<uint, Account>();
    private uint lastAccID = 0;
    private uint lastCharID = 1000;
    private int gamePort;

    /// <summary>
    /// Listens at the login and game server ports (the game config's, as the Player passes them).
    /// </summary>
    public static GameServer Start(int loginPort, int gamePort)
    {
        GameServer server = new GameServer();
        server.gamePort = gamePort;
        server.Listen(Login, loginPort);
        server.Listen(Game, gamePort);
        return server;
    }

    public void Stop()
    {
        lock (frames)
        {
            for (int i = 0; i < 2; i++)
            {
                listeners[i].Stop();
                if (clients[i] != null)
                    clients[i].Close();
                clients[i] = null;
            }
        }
    }

    /// <summary>
    /// What the login client sent, oldest first.
    /// </summary>
    public CmdInfo[] LoginReceived()
    {
        lock (frames)
            return frames[Login].ToArray();
    }

    /// <summary>
    /// What the game client sent, oldest first.
    /// </summary>
    public CmdInfo[] GameReceived()
    {
        lock (frames)
            return frames[Game].ToArray();
    }

    /// <summary>
    /// Sends a message to the connected game client, or to the login client when no game client
    /// is connected. Returns false when neither is.
    /// </summary>
    public bool Push(object message)
    {
        TcpClient tcp;
        lock (frames)
            tcp = clients[Game] ?? clients[Login];
        return tcp != null && SendTo(tcp, message);
    }

    bool SendTo(TcpClient tcp, object message)
    {
        try
        {
            lock (tcp)
                NetConnection.WriteFrame(tcp.GetStream(), MySerializer.Serialize(message), true);
            return true;
        }
        catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
        {
            return false;
        }
    }

    void Listen(int side, int port)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        listeners[side] = listener;
        Run(() => AcceptLoop(side, listener));
    }

    void AcceptLoop(int side, TcpListener listener)
    {
        try
        {
            while (true)
            {
                TcpClient tcp = listener.AcceptTcpClient();
                lock (frames)
                    clients[side] = tcp;
                Run(() => ReadLoop(side, tcp));
            }
        }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
    }

    void ReadLoop(int side, TcpClient tcp)
    {
        byte[] payload;
        // The account a game client logged in with (LoginGameUserCmd).
        Account session = null;
        try
        {
            while (NetConnection.ReadFrame(tcp.GetStream(), out payload))
            {
                if (payload == null)
                    continue;
                CmdInfo cmd = MySerializer.Parse(payload);
                lock (frames)
                    frames[side].Add(cmd);
                if (cmd.Cmd == (int)CMDType.Login)
                {
                    object answer;
                    lock (accounts)
                        answer = Answer(cmd, ref session);
                    if (answer == null)
                        break;
                    SendTo(tcp, answer);
                }
            }
        }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
        catch (InvalidOperationException) { }
        lock (frames)
        {
            if (clients[side] == tcp)
                clients[side] = null;
        }
        tcp.Close();
    }

    /// <summary>
    /// The answer to a handshake message; null closes the connection (a game login with an unknown
    /// session, or a role message before it).
    /// </summary>
    object Answer(CmdInfo cmd, ref Account session)
    {
        switch ((LoginCmdParam)cmd.Param)
        {
            case LoginCmdParam.LoginUserCmd:
                return AnswerLogin(MySerializer.Deserialize<LoginUserCmd>(cmd.body));
            case LoginCmdParam.LoginGameUserCmd:
                sessions.TryGetValue(MySerializer.Deserialize<LoginGameUserCmd>(cmd.body).accid, out session);
                if (session == null)
                    return null;
                CharListSelectUserCmd list = new CharListSelectUserCmd();
                list.chars = session.chars.ToArray();
                return list;
        }
        if (session == null)
            return null;
        switch ((LoginCmdParam)cmd.Param)
        {
            case LoginCmdParam.CreateCharSelectUserCmd:
                return AnswerCreate(session, MySerializer.Deserialize<CreateCharSelectUserCmd>(cmd.body));
            case LoginCmdParam.LoginSelectUserCmd:
                return AnswerSelect(session, MySerializer.Deserialize<LoginSelectUserCmd>(cmd.body).charNo);
            case LoginCmdParam.stLabelDeleteCharSelectUserCmd:
                return AnswerDelete(session, MySerializer.Deserialize<stLabelDeleteCharSelectUserCmd>(cmd.body).charid);
            case LoginCmdParam.ChangeNameSelectUserCmd:
                return AnswerRename(session, MySerializer.Deserialize<ChangeNameSelectUserCmd>(cmd.body));
        }
        return null;
    }

    /// <summary>
    /// A new account is registered on its first login or by a registration; a registration of a
    /// known account and a wrong password are refused.
    /// </summary>
    LoginUserResultCmd AnswerLogin(LoginUserCmd msg)
    {
        LoginUserResultCmd result = new LoginUserResultCmd();
        Account account;
        if (accounts.TryGetValue(msg.account, out account))
        {
            if (msg.bReg)
                result.result = (int)LoginResult.AccountExist;
            else if (account.password != msg.password)
                result.result = (int)LoginResult.PasswordError;
        }
        else
        {
            account = new Account();
            account.password = msg.password;
            account.accid = ++lastAccID;
            accounts[msg.account] = account;
            sessions[account.accid] = account;
        }
        if (result.result != (int)LoginResult.Success)
            return result;
        ZoneInfo zone = new ZoneInfo();
        zone.id = ZoneID;
        zone.maxid = ZoneID;
        zone.name = "127.0.0.1:" + gamePort;
        zone.ip = "127.0.0.1";
        zone.port = gamePort;
        result.accid = account.accid;
        result.zones = new ZoneInfo[] { zone };
        return result;
    }

    CreateCharResultSelectUserCmd AnswerCreate(Account session, CreateCharSelectUserCmd msg)
    {
        CreateCharResultSelectUserCmd result = new CreateCharResultSelectUserCmd();
        if (msg.name.Length == 0 || FindChar(msg.name) != null)
        {
            result.result = (int)LoginResult.NameExist;
            return result;
        }
        result.info.id = ++lastCharID;
        result.info.name = msg.name;
        result.info.occ = msg.occ;
        result.info.level = 1;
        session.chars.Add(result.info);
        return result;
    }

    EnterGameSelectUserCmd AnswerSelect(Account session, uint charid)
    {
        EnterGameSelectUserCmd result = new EnterGameSelectUserCmd();
        CharInfo info = session.chars.Find(c => c.id == charid);
        if (info == null)
        {
            result.result = (int)LoginResult.NoRole;
            return result;
        }
        result.info = info;
        result.mapid = StartMapID;
        result.servertime = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        return result;
    }

    DeleteCharResultSelectUserCmd AnswerDelete(Account session, uint charid)
    {
        DeleteCharResultSelectUserCmd result = new DeleteCharResultSelectUserCmd();
        result.charid = charid;
        if (session.chars.RemoveAll(c => c.id == charid) == 0)
            result.result = (int)LoginResult.NoRole;
        return result;
    }

    ChangeNameSelectUserCmd AnswerRename(Account session, ChangeNameSelectUserCmd msg)
    {
        CharInfo info = session.chars.Find(c => c.id == msg.charid);
        if (info == null)
            msg.result = (int)LoginResult.NoRole;
        else if (msg.name.Length == 0 || FindChar(msg.name) != null)
            msg.result = (int)LoginResult.NameExist;
        else
            info.name = msg.name;
        return msg;
    }

    CharInfo FindChar(string name)
    {
        foreach (Account account in accounts.Values)
        {
            CharInfo info = account.chars.Find(c => c.name == name);
            if (info != null)
                return info;
        }
        return null;
    }

    static void Run(ThreadStart work)
    {
        Thread t = new Thread(work);
        t.IsBackground = true;
        t.Start();
    }

    /// <summary>
    /// Builds a message for the Player's `server MessageClass field=value ...` command: the class is
    /// found by simple name in the game (global or Protocol namespace); each assignment sets a field
    /// by path (`nValue=3`, `szName=abc`, `list=1,2,3`, `pInfo[0].uid=5`), creating array elements
    /// as needed.
    /// </summary>
    public static object BuildMessage(string className, IEnumerable<string> assignments)
    {
        Type type = null;
        foreach (Type t in typeof(CmdInfo).Assembly.GetTypes())
        {
            if (t.Name == className && (t.Namespace == null || t.Namespace == "Protocol"))
                type = t;
        }
        if (type == null)
            throw new ArgumentException("no message class " + className);
        object msg = Activator.CreateInstance(type);
        foreach (string a in assignments)
        {
            int eq = a.IndexOf('=');
            if (eq <= 0)
                throw new ArgumentException("expected field=value: " + a);
            Assign(msg, a.Substring(0, eq).Split('.'), 0, a.Substring(eq + 1));
        }
        return msg;
    }

    static void Assign(object target, string[] path, int step, string text)
    {
        string name = path[step];
        int index = -1;
        int br = name.IndexOf('[');
        if (br >= 0)
        {
            index = int.Parse(name.Substring(br + 1, name.Length - br - 2));
            name = name.Substring(0, br);
        }
        FieldInfo field = target.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
        if (field == null)
            throw new ArgumentException(target.GetType().Name + " has no field " + name);
        bool last = step == path.Length - 1;
        if (index < 0)
        {
            if (last)
            {
                field.SetValue(target, Parse(text, field.FieldType));
                return;
            }
            object child = field.GetValue(target) ?? Activator.CreateInstance(field.FieldType);
            field.SetValue(target, child);
            Assign(child, path, step + 1, text);
            return;
        }
        Array array = Grow((Array)field.GetValue(target), field.FieldType.GetElementType(), index + 1);
        field.SetValue(target, array);
        Type element = array.GetType().GetElementType();
        if (last)
        {
            array.SetValue(Parse(text, element), index);
            return;
        }
        if (array.GetValue(index) == null)
            array.SetValue(Activator.CreateInstance(element), index);
        Assign(array.GetValue(index), path, step + 1, text);
    }

    /// <summary>
    /// Returns the array with at least `length` elements; new record and string elements are
    /// created (a serializer does not take null elements).
    /// </summary>
    static Array Grow(Array array, Type element, int length)
    {
        if (array != null && array.Length >= length)
            return array;
        Array bigger = Array.CreateInstance(element, length);
        int old = 0;
        if (array != null)
        {
            Array.Copy(array, bigger, array.Length);
            old = array.Length;
        }
        for (int i = old; i < length; i++)
        {
            if (element == typeof(string))
                bigger.SetValue(string.Empty, i);
            else if (!element.IsValueType)
                bigger.SetValue(Activator.CreateInstance(element), i);
        }
        return bigger;
    }

    static object Parse(string text, Type type)
    {
        if (type.IsArray)
        {
            string[] parts = text.Length == 0 ? new string[0] : text.Split(',');
            Array array = Array.CreateInstance(type.GetElementType(), parts.Length);
            for (int i = 0; i < parts.Length; i++)
                array.SetValue(Parse(parts[i], type.GetElementType()), i);
            return array;
        }
        if (type == typeof(string))
            return text;
        if (type.IsEnum)
            return Enum.Parse(type, text);
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
}
