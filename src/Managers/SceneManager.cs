using UnityEngine;

/// <summary>
/// 场景管理: the current scene and map, the map table (Resources/MapInfo.xml), and loading a scene
/// with its UI: the login scene is the view UILogin, a map's scene shows the HUD through UIManager.
/// </summary>
public class SceneManager : UnitySingleton<SceneManager>, IManager
{
    public const string LoginScene = "Login";
    public const string LoginView = "UILogin";

    public SCENETYPE CurSceneType = SCENETYPE.ROOM_USAGE_NORMAL;
    public uint CurMapID;
    public string CurrentScene = string.Empty;
    public bool bLightOn;                       //光圈开关 (SysSetting.OffLight)

    private MapConfig mapConfig;

    void Awake()
    {
        mapConfig = MyXML.LoadXml<MapConfig>(Resources.Load("MapInfo") as TextAsset);
    }

    public MapInfo GetMapInfoByID(int id)
    {
        return mapConfig.MapList.Find(m => m.MapID == id);
    }

    public MapInfo GetCurMapInfo()
    {
        return GetMapInfoByID((int)CurMapID);
    }

    public string GetMapName(int id)
    {
        MapInfo info = GetMapInfoByID(id);
        return info == null ? string.Empty : info.MapName;
    }

    public string GetMapTipName(int id)
    {
        MapInfo info = GetMapInfoByID(id);
        return info == null ? string.Empty : info.TipName;
    }

    public void SetLightOff(bool bOn)
    {
        bLightOn = bOn;
    }

    /// <summary>
    /// Enters a map: its scene and type come from the map table.
    /// </summary>
    public void EnterMap(uint mapID)
    {
        MapInfo info = GetMapInfoByID((int)mapID);
        if (info == null)
        {
            Helper.LogError("No map " + mapID);
            return;
        }
        CurMapID = mapID;
        CurSceneType = info.SceneType;
        LoadScene(info.SceneName);
    }

    public void LoadScene(string name)
    {
        CurrentScene = name;
        Application.LoadLevel(name);
        if (name == LoginScene)
        {
            ShowLoginScene();
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowMainUI();
        }
    }

    private void ShowLoginScene()
    {
        CurMapID = 0;
        CurSceneType = SCENETYPE.ROOM_USAGE_NORMAL;
        GameObject obj = (GameObject)Instantiate(Resources.Load(LoginView));
        obj.name = LoginView;
    }
}
