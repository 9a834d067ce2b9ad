using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The game as the Player runs it: a fresh world and data folder, the server stand-in on the tests'
/// own ports, and the Player's commands for the user's hands.
/// </summary>
static class TestGame
{
    const int Port = 17400;

    /// <summary>Starts GameApp; prepare may write files into the data folder first.</summary>
    public static string Start(bool serve = true, Action<string> prepare = null)
    {
        if (PlayerMain.server != null)
        {
            PlayerMain.server.Stop();
            PlayerMain.server = null;
        }
        EngineHost.ClearWorld();
        string data = Directory.CreateTempSubdirectory("game").FullName;
        if (prepare != null)
        {
            prepare(data);
        }
        PlayerMain.Start(data, serve, Port);
        return data;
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
