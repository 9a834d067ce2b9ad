using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The game as the Player runs it: a fresh world and data folder, the server stand-in on the tests'
/// own ports, and the Player's commands for the user's hands. An exception the engine caught and
/// logged (as Unity does) fails the test at the next command or wait.
/// </summary>
static class TestGame
{
    const int Port = 17400;
    static readonly ExceptionWatch watch = new ExceptionWatch(Console.Out);

    static TestGame()
    {
        Console.SetOut(watch);
    }

    /// <summary>
    /// Starts GameApp; prepare may write files into the data folder first, configure may change the
    /// game config.
    /// </summary>
    public static string Start(bool serve = true, Action<string> prepare = null, Action<Gameconfigure> configure = null)
    {
        if (PlayerMain.server != null)
        {
            PlayerMain.server.Stop();
            PlayerMain.server = null;
        }
        watch.caught = null;
        string data = Directory.CreateTempSubdirectory("game").FullName;
        if (prepare != null)
        {
            prepare(data);
        }
        // Another test run on this machine may hold the ports: the next pair is taken then.
        for (int port = Port; ; port += 2)
        {
            EngineHost.ClearWorld();
            try
            {
                PlayerMain.Start(data, serve, port, configure);
                return data;
            }
            catch (SocketException) when (port < Port + 40)
            {
            }
        }
    }

    /// <summary>
    /// Starts the game and goes in as a user does: the first-run download, the SDK login as "alice",
    /// the server, a new role "Alice"; returns the data folder once the HUD (UITopRight) is shown.
    /// </summary>
    public static string EnterGame()
    {
        string data = Start();
        Do("click Btn_SureDown");
        Assert.True(WaitFor(() => Shown("btn_GameLogin2") && !Shown("LoginPanel/ServerUI")), "the login window");
        Do("click btn_GameLogin2", "android Android_login alice|secret");
        Assert.True(WaitFor(() => Shown("Server000")), "the server list");
        Do("click Server000");
        Assert.True(WaitFor(() => Shown("CreatRoleUI/Input_Name")), "the role creation");
        Do("type CreatRoleUI/Input_Name Alice", "click Btn_Creat");
        Assert.True(WaitFor(() => Shown("UITopRight")), "the HUD");
        return data;
    }

    /// <summary>Plays Player command lines, one frame after each.</summary>
    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            PlayerMain.Run(line);
            PlayerMain.Frames(1);
            Assert.True(watch.caught == null, line + ": " + watch.caught);
        }
    }

    /// <summary>The game server stand-in sends a message (the Player's `server` line); with until,
    /// frames run until its effect shows.</summary>
    public static void Server(string message, Func<bool> until = null)
    {
        Do("server " + message);
        Assert.True(until == null || WaitFor(until, 2f), "not handled: " + message);
    }

    /// <summary>Runs frames until done holds; false when the simulated seconds run out.</summary>
    public static bool WaitFor(Func<bool> done, float seconds = 10f)
    {
        for (int i = 0; i < seconds / Time.fixedDeltaTime && !done(); i++)
        {
            PlayerMain.Frames(1);
        }
        Assert.True(watch.caught == null, watch.caught);
        return done();
    }

    /// <summary>The messages like T (its family and msgtype) the game sent to the game server, oldest first.</summary>
    public static List<T> Sent<T>() where T : new()
    {
        CmdInfo like = MySerializer.Parse(MySerializer.Serialize(new T()));
        return PlayerMain.server.GameReceived()
            .Where(c => c.Cmd == like.Cmd && c.Param == like.Param && MsgType(c.body) == MsgType(like.body))
            .Select(c => MySerializer.Deserialize<T>(c.body)).ToList();
    }

    // msgtype is field 1 of every message: tag byte 8, then its value; 0 is left out.
    static int MsgType(byte[] body)
    {
        return body.Length > 1 && body[0] == 8 ? body[1] : 0;
    }

    /// <summary>Waits until the game has sent count messages like T; returns the last.</summary>
    public static T WaitSent<T>(int count = 1) where T : new()
    {
        Assert.True(WaitFor(() => Sent<T>().Count >= count, 2f), typeof(T).Name + " not sent");
        Assert.Equal(count, Sent<T>().Count);
        return Sent<T>().Last();
    }

    public static T Find<T>(string path) where T : Component
    {
        GameObject go = GameObject.Find(path);
        return go == null ? null : go.GetComponent<T>();
    }

    public static string Label(string path)
    {
        return Find<UILabel>(path).text;
    }

    public static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    public static string Str(int id, params string[] args)
    {
        return UnitySingleton<DataManager>.Instance.GetString(id, args);
    }

    /// <summary>Passes the console through and keeps the first exception line the engine logs.</summary>
    sealed class ExceptionWatch : TextWriter
    {
        readonly TextWriter inner;
        public string caught;

        public ExceptionWatch(TextWriter inner)
        {
            this.inner = inner;
        }

        public override Encoding Encoding
        {
            get { return inner.Encoding; }
        }

        public override void Write(char value)
        {
            inner.Write(value);
        }

        public override void WriteLine(string value)
        {
            if (caught == null && value != null && value.StartsWith("Exception: "))
            {
                caught = value;
            }
            inner.WriteLine(value);
        }
    }
}
