using System;
using System.IO;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// The game as the Player runs it: a fresh world and data folder, the server stand-in on the tests'
/// own ports, and the Player's commands for the user's hands.
/// </summary>
static class TestGame
{
    const int Port = 17400;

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
        Require(WaitFor(() => GameObject.Find("btn_GameLogin2") != null && GameObject.Find("LoginPanel/ServerUI") == null), "the login window");
        Do("click btn_GameLogin2", "android Android_login alice|secret");
        Require(WaitFor(() => GameObject.Find("Server000") != null), "the server list");
        Do("click Server000");
        Require(WaitFor(() => GameObject.Find("CreatRoleUI/Input_Name") != null), "the role creation");
        Do("type CreatRoleUI/Input_Name Alice", "click Btn_Creat");
        Require(WaitFor(() => GameObject.Find("UITopRight") != null), "the HUD");
        return data;
    }

    static void Require(bool done, string what)
    {
        if (!done)
        {
            throw new InvalidOperationException("EnterGame did not reach " + what);
        }
    }

    /// <summary>Plays Player command lines, one frame after each.</summary>
    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            PlayerMain.Run(line);
            PlayerMain.Frames(1);
        }
    }

    /// <summary>Runs frames until done holds; false when the simulated seconds run out.</summary>
    public static bool WaitFor(Func<bool> done, float seconds = 10f)
    {
        for (int i = 0; i < seconds / Time.fixedDeltaTime; i++)
        {
            if (done())
            {
                return true;
            }
            PlayerMain.Frames(1);
        }
        return done();
    }

    public static T Find<T>(string path) where T : Component
    {
        GameObject go = GameObject.Find(path);
        return go == null ? null : go.GetComponent<T>();
    }
}
