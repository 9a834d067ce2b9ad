using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// Issues 6 and 7: from the start to the login window (SDK, asset update, remembered accounts) and
/// from the login window into the game and back (SDK login, server, roles, HUD, ReturnLogin).
/// </summary>
public class EntryTests
{
    const string LoginPath = "Camera/Anchor/Panel/LoginPanel/Login";

    /// <summary>The login window once the login scene has started (its Start hides the other
    /// sub-windows of the view).</summary>
    static GameObject LoginWindow()
    {
        return Shown("LoginPanel/ServerUI") ? null : GameObject.Find(LoginPath);
    }

    static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    /// <summary>Writes PlayerPrefs.json into a data folder before the start.</summary>
    static void WritePrefs(string data, Dictionary<string, string> prefs)
    {
        File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"), JsonSerializer.Serialize(prefs));
    }

    /// <summary>The server stand-in names itself after its address.</summary>
    static string GameServerName()
    {
        return "127.0.0.1:" + UnitySingleton<GameApp>.Instance.Gameconfigure.GameServer.Port;
    }

    static void LoginAsAlice(string answer = "alice|secret")
    {
        TestGame.Do("click btn_GameLogin2", "android Android_login " + answer);
    }

    [Fact]
    public void StartShowsLoginWithRememberedAccounts()
    {
        RemberK remembered = new RemberK();
        remembered.keyList.Add(new RKeyList { name = "bob", key = "b1" });
        remembered.keyList.Add(new RKeyList { name = "alice", key = "a1", Last = true, ServerName = Helper.EncryptDES("S1") });
        TestGame.Start(prepare: d => WritePrefs(d, new Dictionary<string, string>
        {
            { "FRIST_INGAME", "1" },
            { LocalSetting.KEY_SDKLoginKey, MyXML.GetData(remembered) },
        }));

        Assert.True(TestGame.WaitFor(() => LoginWindow() != null));
        UIPopupList popup = TestGame.Find<UIPopupList>("Pop_CheckID");
        Assert.Equal("alice", popup.selection);
        Assert.Equal(new[] { "bob", "alice" }, popup.items.ToArray());
        Assert.Equal("alice", UnitySingleton<GameApp>.Instance.CurUseAcc);
        Assert.Equal("V1.0.0", TestGame.Find<UILabel>("VLabel").text);
        // The platform build hides the manual fields and the last server.
        Assert.False(Shown("Center/Input_ID"));
        Assert.False(Shown("Center/Input_Key"));
        Assert.False(Shown("Center/LastZone"));
        Assert.True(Shown("btn_GameLogin2"));
    }

    [Fact]
    public void AssetUpdateDownloadsOnlyNewerAssetsOnce()
    {
        string first = TestGame.Start();
        Assert.True(Shown("DownTip/Btn_SureDown"));

        TestGame.Do("click Btn_SureDown");

        Assert.Equal("100%", TestGame.Find<UILabel>("ObjProcess/Label_process").text);
        Assert.Equal(1f, TestGame.Find<UISlider>("ObjProcess/Slider_Plan").sliderValue);
        Assert.True(TestGame.WaitFor(() => LoginWindow() != null));
        string saved = AssetManager.SaveRootPath;
        Assert.Equal(new[] { "Map101.unity3d", "win_pic.unity3d" }, Names(saved));
        Assert.Equal("Map101 minimap, version 2\n", File.ReadAllText(saved + "Map101.unity3d"));
        AssetsXml pas = MyXML.LoadData<AssetsXml>(LocalSetting.GetString(LocalSetting.KEY_PersistentAssetsSetting));
        Assert.Equal("2", pas.GetVesion("Map101"));
        Assert.Equal("2", pas.GetVesion("win_pic"));
        Assert.Equal(1, pas.GetData("win_pic", AssetType.Texture).Pos);
        Assert.Equal(string.Empty, pas.GetVesion("Map102"));

        // The second start keeps the saved list: nothing is downloaded, no tip is asked.
        string prefs = File.ReadAllText(Path.Combine(first, "PlayerPrefs.json"));
        TestGame.Start(prepare: d => File.WriteAllText(Path.Combine(d, "PlayerPrefs.json"), prefs));
        Assert.True(TestGame.WaitFor(() => LoginWindow() != null));
        Assert.Empty(Names(AssetManager.SaveRootPath));
    }

    static string[] Names(string folder)
    {
        string[] names = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
        for (int i = 0; i < names.Length; i++)
        {
            names[i] = Path.GetFileName(names[i]);
        }
        System.Array.Sort(names, System.StringComparer.Ordinal);
        return names;
    }

    [Fact]
    public void StartReachesLoginWhenUpdateServerIsDown()
    {
        TestGame.Start(configure: config => config.RUrl.Url = "file://NoUpdateServer/");
        Assert.True(TestGame.WaitFor(() => LoginWindow() != null));
        Assert.False(Directory.Exists(AssetManager.SaveRootPath));
    }

    [Fact]
    public void SdkLoginOpensServerListAndRemembersAccount()
    {
        TestGame.Start();
        TestGame.Do("click Btn_SureDown");
        Assert.True(TestGame.WaitFor(() => LoginWindow() != null));

        LoginAsAlice();

        Assert.True(TestGame.WaitFor(() => Shown("ServerUI/Grid/Server000")));
        Assert.False(Shown(LoginPath));
        Assert.Equal(GameServerName(), TestGame.Find<UILabel>("Server000/Name").text);
        RKeyList saved = LocalSetting.GetSDKKey("alice");
        Assert.NotNull(saved);
        Assert.True(saved.Last);
    }

    [Fact]
    public void KakaoLoginWaitsForPopViewAndPopNotice()
    {
        TestGame.Start();
        TestGame.Do("click Btn_SureDown");
        Assert.True(TestGame.WaitFor(() => LoginWindow() != null));
        SDKManager sdk = SDKManager.Instance;

        LoginAsAlice("alice|secret|1");
        TestGame.Do("android popView cancel", "wait 1");
        Assert.Equal(1, sdk.kakao_register);
        Assert.Equal(KAKAO_LOGIN_STATE.Succeed, sdk.kakao_state);
        TestGame.Do("android popView succeed", "android popNotice cancel", "wait 1");
        Assert.Equal(KAKAO_LOGIN_STATE.PopNotice, sdk.kakao_state);
        Assert.Empty(PlayerMain.server.LoginReceived());

        TestGame.Do("android popNotice succeed");

        Assert.True(TestGame.WaitFor(() => Shown("Server000")));
        Assert.Equal(KAKAO_LOGIN_STATE.Succeed, sdk.kakao_state);
        Assert.Single(PlayerMain.server.LoginReceived());
    }

    [Fact]
    public void WrongPasswordIsRefusedOnLoginWindow()
    {
        TestGame.Start();
        TestGame.Do("click Btn_SureDown");
        LoginAsAlice();
        Assert.True(TestGame.WaitFor(() => Shown("Server000")));
        TestGame.Do("click Btn_Return");
        Assert.True(TestGame.WaitFor(() => LoginWindow() != null));

        LoginAsAlice("alice|wrong");

        Assert.True(TestGame.WaitFor(() => Shown("UIMessageBox")));
        Assert.Equal(UnitySingleton<DataManager>.Instance.GetString(110401), TestGame.Find<UILabel>("UIMessageBox/Label_Text").text);
        Assert.NotNull(LoginWindow());
        Assert.False(Shown("ServerUI"));
        Assert.False(Shown("UIServerWait"));
    }

    [Fact]
    public void NewRoleEntersGameWithHud()
    {
        TestGame.EnterGame();

        Assert.True(Shown("UITopRight"));
        Assert.True(Shown("UITopInfo"));
        Assert.True(Shown("UIQuestTrack"));
        Assert.Null(Object.FindObjectOfType<UILoginController>());
        Assert.Equal(GameServer.StartMapID, UnitySingleton<SceneManager>.Instance.CurMapID);
        Assert.Equal("Alice", UnitySingleton<PlayerManager>.Instance.GetMainPlayer().OrgName);
    }

    /// <summary>From the game through the settings window back to the login window, where the
    /// account that went in is preselected.</summary>
    static void ReturnToLogin()
    {
        TextWriter console = System.Console.Out;
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        try
        {
            TestGame.Do("click Btn_Function", "click Btn_Setting", "click BtnToLogin", "click Btn_OK");
            Assert.True(TestGame.WaitFor(() => LoginWindow() != null));
        }
        finally
        {
            System.Console.SetOut(console);
        }
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void ReturnLoginShowsLoginWithAccountPreselected()
    {
        TestGame.EnterGame();

        ReturnToLogin();

        Assert.False(Shown("UITopRight"));
        Assert.Equal("alice", TestGame.Find<UIPopupList>("Pop_CheckID").selection);
        Assert.Equal("alice", UnitySingleton<GameApp>.Instance.CurUseAcc);
        Assert.Equal(GameServerName(), LocalSetting.GetSDKKey("alice").ShowServerName);
    }

    [Fact]
    public void DeleteRoleAfterConfirmation()
    {
        TestGame.EnterGame();
        ReturnToLogin();
        LoginAsAlice();
        Assert.True(TestGame.WaitFor(() => Shown("Server000")));
        TestGame.Do("click Server000");
        Assert.True(TestGame.WaitFor(() => Shown("EnterGameUI/Grid/Role000")));
        Assert.Equal("Alice", TestGame.Find<UILabel>("Role000/Name").text);

        TestGame.Do("click Btn_DeltRole", "click Btn_Cancel", "wait 1");
        Assert.True(Shown("Role000"));
        TestGame.Do("click Btn_DeltRole", "click Btn_OK");

        Assert.True(TestGame.WaitFor(() => Shown("CreatRoleUI")));
        Assert.False(Shown("Role000"));
        Assert.Equal(0u, UnitySingleton<PlayerManager>.Instance.GetMainUserID());
    }
}
