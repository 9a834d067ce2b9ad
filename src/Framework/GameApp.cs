using System.IO;
using UnityEngine;

/// <summary>
/// The start class: the host adds it to the GameObject "GameApp". It stays for the whole run and
/// loads the game config.
/// </summary>
public class GameApp : UnitySingleton<GameApp>
{
    public Gameconfigure Gameconfigure;

    /// <summary>
    /// The feature switches of the game config.
    /// </summary>
    public static Gameconfigure.ShowInfo gameShows
    {
        get { return UnitySingleton<GameApp>.Instance.Gameconfigure.gameShowInfo; }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        LoadConfigure();
    }

    private void LoadConfigure()
    {
        string path = Path.Combine(Application.streamingAssetsPath, "GameConfigure.xml");
        Gameconfigure = MyXML.LoadData<Gameconfigure>(File.ReadAllText(path));
    }
}
