using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start class: the host adds it to the GameObject "GameApp". It stays for the whole run, loads
/// the game config, creates the persistent objects and shows UIGameStart; it holds the login state.
/// </summary>
public class GameApp : UnitySingleton<GameApp>
{
    public Gameconfigure Gameconfigure;

    public string UserID = string.Empty;
    public string PassWord = string.Empty;
    public string CurUseAcc = string.Empty;
    public string regAcc = string.Empty;
    public string regPW = string.Empty;
    public bool nowIsReg;
    public bool bFastLogin;
    public bool bSavePassword = true;
    public int CurLoginType;
    public int CurNetType;

    public string CurChoseServerName = string.Empty;
    public int CurChoseServerId;
    public int CurChoseMaxServerID;

    public int AssetLevel;
    public bool bHaveUp;                    //本次启动更新了资源
    public bool needUpdateProgram;          //需要安装新的安装包
    public bool NeedPlayMovie;
    public bool bFirstShowSignInUI = true;

    private ulong serverTime;
    private float serverTimeAt;

    /// <summary>
    /// The feature switches of the game config.
    /// </summary>
    public static Gameconfigure.ShowInfo gameShows
    {
        get { return UnitySingleton<GameApp>.Instance.Gameconfigure.gameShowInfo; }
    }

    /// <summary>
    /// The server's time in milliseconds: set from the server, it runs on with the game's time.
    /// </summary>
    public ulong ServerTime
    {
        get { return serverTime + (ulong)Math.Round((Time.realtimeSinceStartup - serverTimeAt) * 1000.0); }
        set
        {
            serverTime = value;
            serverTimeAt = Time.realtimeSinceStartup;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        LoadConfigure();
    }

    void Start()
    {
        new GameObject("SDKManager").AddComponent<SDKManager>();
        new GameObject("IADDomobUnity").AddComponent<IADDomobUnity>();
        UnitySingleton<DataManager>.GetInstance();
        UnitySingleton<NetManager>.GetInstance();
        UnitySingleton<PlayerManager>.GetInstance();
        UnitySingleton<GoodsManager>.GetInstance();
        UnitySingleton<QuestManager>.GetInstance();
        UnitySingleton<UIManager>.GetInstance();
        UnitySingleton<SceneManager>.GetInstance();
        UnitySingleton<SoundManager>.GetInstance();
        UnitySingleton<AssetManager>.GetInstance();
        UnitySingleton<PoolManager>.GetInstance();
        LocalSetting.InitSysSetting();
        Instantiate(Resources.Load("UIGameStart")).name = "UIGameStart";
    }

    /// <summary>
    /// Back from the game to the login window: the connections close and the login scene loads.
    /// </summary>
    public void ReturnLogin()
    {
        UnitySingleton<NetManager>.Instance.Quit();
        UnitySingleton<SceneManager>.Instance.LoadScene(SceneManager.LoginScene);
    }

    private void LoadConfigure()
    {
        string path = Path.Combine(Application.streamingAssetsPath, "GameConfigure.xml");
        Gameconfigure = MyXML.LoadData<Gameconfigure>(File.ReadAllText(path));
    }
}
