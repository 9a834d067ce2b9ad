using System.Collections;
using UnityEngine;

public enum UpdateState
{
    CheckVersion,
    DownAsset,
    UpdateProgram,
}

/// <summary>
/// 启动界面: starts the SDK, runs the resource update (the view UIDownloadAndDepression with
/// AssetUpdate) and then goes on to the login scene, unless a new program must be installed.
/// </summary>
public class UIGameStart : UIWindow
{
    private static UIGameStart instance;

    private Language lan;
    private UILabel labState;
    private AssetUpdate assetUpdate;
    private bool bEnter = false;
    private bool bOver = false;

    public static UIGameStart Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
        lan = new Language();
        labState = transform.FindChild("Label_State").GetComponent<UILabel>();
        SetVersionState(UpdateState.CheckVersion);
    }

    void Start()
    {
        SDKManager.Instance.InitSDK();
    }

    /// <summary>
    /// Called by the SDK once it is started (possibly more than once): the update runs once.
    /// </summary>
    public void EnterGame()
    {
        if (bEnter)
        {
            return;
        }
        bEnter = true;
        GameObject obj = (GameObject)Instantiate(Resources.Load("UIDownloadAndDepression"));
        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        assetUpdate = obj.GetComponent<AssetUpdate>();
        assetUpdate.Init(lan);
        assetUpdate.OnServerVersion();
        StartCoroutine(CheckAsstes());
    }

    /// <summary>
    /// The update ends in OverStart, or returns early (updates off, server unreachable, no list,
    /// new program needed).
    /// </summary>
    private IEnumerator CheckAsstes()
    {
        yield return StartCoroutine(assetUpdate.CheckAsstes());
        if (UnitySingleton<GameApp>.Instance.needUpdateProgram)
        {
            SetVersionState(UpdateState.UpdateProgram);
        }
        else
        {
            OverStart();
        }
    }

    public void SetVersionState(UpdateState state)
    {
        switch (state)
        {
            case UpdateState.CheckVersion:
                labState.text = lan.tiplist[0].str;
                break;
            case UpdateState.DownAsset:
                labState.text = lan.tiplist[4].str;
                break;
            case UpdateState.UpdateProgram:
                labState.text = lan.tiplist[3].str;
                break;
        }
    }

    public void OverStart()
    {
        if (bOver)
        {
            return;
        }
        bOver = true;
        StartCoroutine(LoadLogin());
    }

    /// <summary>
    /// The login scene loads after this frame, as Unity's LoadLevel does, so the finished progress
    /// is drawn once.
    /// </summary>
    private IEnumerator LoadLogin()
    {
        yield return null;
        UnitySingleton<SceneManager>.Instance.LoadScene(SceneManager.LoginScene);
    }
}
