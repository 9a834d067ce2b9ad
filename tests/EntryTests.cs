/*
 * Runs the client from a fresh start to the login window, and from there into the game and back,
 * using simulated clicks and scripted Android SDK callbacks. StartToLogin and EnterGame give the
 * tests their starting points. Prepare callbacks write PlayerPrefs.json before start so that saved
 * accounts or a saved asset list are already in place. AtLogin is the shared wait condition, and
 * the checks read popup selections, saved SDK keys, the asset save folder and the logins the
 * server has received.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// Issues 6 and 7: from the start to the login window (SDK, asset update, remembered accounts) and
/// from the login window into the game and back (SDK login, server, roles, HUD, ReturnLogin).
/// </summary>
public class EntryTests
{
    /// <summary>
    /// Path of the login sub-window. AtLogin also requires ServerUI to be hidden, because the
    /// server list is a separate state.
    /// </summary>
    const string LoginPath = "Camera/Anchor/Panel/LoginPanel/Login";

    /// <summary>The login window is up once the login scene has started (its Start hides the other
    /// sub-windows of the view).</summary>
    static bool AtLogin()
    {
        return Shown(LoginPath) && !Shown("LoginPanel/ServerUI");
    }

    /// <summary>The server stand-in names itself after its address.</summary>
    static string GameServerName()
    {
        // The port is read from the game configuration, so the expected name follows whichever
        // port the server uses.
        return "127.0.0.1:" + UnitySingleton<GameApp>.Instance.Gameconfigure.GameServer.Port;
    }

    static void Login(string answer = "alice|secret")
    {
        // The answer is passed to the Android_login callback with its parts separated by |. The
        // Kakao test adds a third part, 1.
        Do("click btn_GameLogin2", "android Android_login " + answer);
    }

    /// <summary>Starts and takes the first-run download to the login window.</summary>
    static void StartToLogin()
    {
        Start();
        // Accepts the download tip shown on the first start, then waits for the login window.
        Do("click Btn_SureDown");
        Assert.True(WaitFor(AtLogin));
    }

    [Fact]
    public void StartShowsLoginWithRememberedAccounts()
    {
        RemberK remembered = new RemberK();
        remembered.keyList.Add(new RKeyList { name = "bob", key = "b1" });
        // Only alice is marked Last, and its server name is stored through Helper.EncryptDES.
        remembered.keyList.Add(new RKeyList { name = "alice", key = "a1", Last = true, ServerName = Helper.EncryptDES("S1") });
        // PlayerPrefs.json is written into the data folder before start. It sets FRIST_INGAME and
        // stores the accounts, serialized with MyXML, under the SDK login key.
        Start(prepare: d => File.WriteAllText(Path.Combine(d, "PlayerPrefs.json"), JsonSerializer.Serialize(new Dictionary<string, string>
        {
            { "FRIST_INGAME", "1" },
            { LocalSetting.KEY_SDKLoginKey, MyXML.GetData(remembered) },
        })));

        Assert.True(WaitFor(AtLogin));
        UIPopupList popup = Find<UIPopupList>("Pop_CheckID");
        Assert.Equal("alice", popup.selection);
        // The popup keeps the saved order, bob then alice, and selects the account marked Last.
        Assert.Equal(new[] { "bob", "alice" }, popup.items.ToArray());
        Assert.Equal("V1.0.0", Label("VLabel"));
        // The platform build hides the manual fields and the last server.
        Assert.False(Shown("Center/Input_ID") || Shown("Center/Input_Key") || Shown("Center/LastZone"));
        Assert.True(Shown("btn_GameLogin2"));
    }

    [Fact]
    public void AssetUpdateDownloadsOnlyNewerAssetsOnce()
    {
        // Start returns the data folder, which is used later to copy this run's PlayerPrefs.json.
        string first = Start();
        Assert.True(Shown("DownTip/Btn_SureDown"));

        Do("click Btn_SureDown");

        Assert.Equal("100%", Label("ObjProcess/Label_process"));
        Assert.Equal(1f, Find<UISlider>("ObjProcess/Slider_Plan").sliderValue);
        Assert.True(WaitFor(AtLogin));
        string saved = AssetManager.SaveRootPath;
        // Only Map101 and win_pic are saved, sorted by Names. Map102 gets no file and an empty
        // version in the saved asset list.
        Assert.Equal(new[] { "Map101.unity3d", "win_pic.unity3d" }, Names(saved));
        Assert.Equal("Map101 minimap, version 2\n", File.ReadAllText(saved + "Map101.unity3d"));
        AssetsXml pas = MyXML.LoadData<AssetsXml>(LocalSetting.GetString(LocalSetting.KEY_PersistentAssetsSetting));
        Assert.Equal("2", pas.GetVesion("Map101"));
        Assert.Equal("2", pas.GetVesion("win_pic"));
        Assert.Equal(1, pas.GetData("win_pic", AssetType.Texture).Pos);
        Assert.Equal(string.Empty, pas.GetVesion("Map102"));

        // The second start keeps the saved list: nothing is downloaded, no tip is asked.
        string prefs = File.ReadAllText(Path.Combine(first, "PlayerPrefs.json"));
        // Copying the first run's prefs carries the saved asset list into a new data folder. That
        // folder stays empty because nothing newer is found.
        Start(prepare: d => File.WriteAllText(Path.Combine(d, "PlayerPrefs.json"), prefs));
        Assert.True(WaitFor(AtLogin));
        Assert.Empty(Names(AssetManager.SaveRootPath));
    }

    static string[] Names(string folder)
    {
        // A missing folder gives an empty array, so an update that wrote nothing can be asserted
        // as empty.
        string[] names = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
        for (int i = 0; i < names.Length; i++)
        {
            names[i] = Path.GetFileName(names[i]);
        }
        // The ordinal sort makes the compared order independent of culture and of the file
        // system's listing order.
        System.Array.Sort(names, System.StringComparer.Ordinal);
        return names;
    }

    [Fact]
    public void StartReachesLoginWhenUpdateServerIsDown()
    {
        // With an unreachable update URL the start still reaches login, and no save folder is
        // created.
        Start(configure: config => config.RUrl.Url = "file://NoUpdateServer/");
        Assert.True(WaitFor(AtLogin));
        Assert.False(Directory.Exists(AssetManager.SaveRootPath));
    }

    [Fact]
    public void SdkLoginOpensServerListAndRemembersAccount()
    {
        StartToLogin();

        Login();

        Assert.True(WaitFor(() => Shown("ServerUI/Grid/Server000")));
        Assert.False(Shown(LoginPath));
        Assert.Equal(GameServerName(), Label("Server000/Name"));
        Assert.True(LocalSetting.GetSDKKey("alice").Last);
    }

    [Fact]
    public void KakaoLoginWaitsForPopViewAndPopNotice()
    {
        StartToLogin();
        SDKManager sdk = SDKManager.Instance;

        Login("alice|secret|1");
        // Cancelling popView does not stop the login. Succeeding it moves the state to PopNotice,
        // and the server receives nothing until popNotice succeeds too.
        Do("android popView cancel", "wait 1");
        Assert.Equal(1, sdk.kakao_register);
        Assert.Equal(KAKAO_LOGIN_STATE.Succeed, sdk.kakao_state);
        Do("android popView succeed", "android popNotice cancel", "wait 1");
        Assert.Equal(KAKAO_LOGIN_STATE.PopNotice, sdk.kakao_state);
        Assert.Empty(PlayerMain.server.LoginReceived());

        Do("android popNotice succeed");

        Assert.True(WaitFor(() => Shown("Server000")));
        Assert.Equal(KAKAO_LOGIN_STATE.Succeed, sdk.kakao_state);
        // Exactly one login request reaches the server.
        Assert.Single(PlayerMain.server.LoginReceived());
    }

    [Fact]
    public void WrongPasswordIsRefusedOnLoginWindow()
    {
        StartToLogin();
        Login();
        Assert.True(WaitFor(() => Shown("Server000")));
        // Btn_Return goes from the server list back to login for the second attempt.
        Do("click Btn_Return");
        Assert.True(WaitFor(AtLogin));

        Login("alice|wrong");

        Assert.True(WaitFor(() => Shown("UIMessageBox")));
        // The expected text is string-table entry 110401, read through Str, so the check follows
        // the table.
        Assert.Equal(Str(110401), Label("UIMessageBox/Label_Text"));
        Assert.True(AtLogin());
        Assert.False(Shown("ServerUI") || Shown("UIServerWait"));
    }

    [Fact]
    public void NewRoleEntersGameWithHud()
    {
        EnterGame();

        Assert.True(Shown("UITopInfo") && Shown("UIQuestTrack"));
        // The login controller object is gone once the game is entered.
        Assert.Null(Object.FindObjectOfType<UILoginController>());
        Assert.Equal(GameServer.StartMapID, UnitySingleton<SceneManager>.Instance.CurMapID);
        Assert.Equal("Alice", UnitySingleton<PlayerManager>.Instance.GetMainPlayer().OrgName);
    }

    /// <summary>From the game through the settings window back to the login window.</summary>
    static void ReturnToLogin()
    {
        // Btn_OK confirms the prompt that BtnToLogin raises.
        Do("click Btn_Function", "click Btn_Setting", "click BtnToLogin", "click Btn_OK");
        Assert.True(WaitFor(AtLogin));
    }

    [Fact]
    public void ReturnLoginShowsLoginWithAccountPreselected()
    {
        EnterGame();

        ReturnToLogin();

        Assert.False(Shown("UITopRight"));
        Assert.Equal("alice", Find<UIPopupList>("Pop_CheckID").selection);
        // Returning to login stores the game server's name on the saved key as ShowServerName.
        Assert.Equal(GameServerName(), LocalSetting.GetSDKKey("alice").ShowServerName);
    }

    [Fact]
    public void DeleteRoleAfterConfirmation()
    {
        EnterGame();
        ReturnToLogin();
        Login();
        Assert.True(WaitFor(() => Shown("Server000")));
        Do("click Server000");
        Assert.True(WaitFor(() => Shown("EnterGameUI/Grid/Role000")));
        Assert.Equal("Alice", Label("Role000/Name"));

        // Cancel keeps the role. OK deletes it, leaves role creation as the next screen, and
        // resets the main user ID to 0.
        Do("click Btn_DeltRole", "click Btn_Cancel", "wait 1");
        Assert.True(Shown("Role000"));
        Do("click Btn_DeltRole", "click Btn_OK");

        Assert.True(WaitFor(() => Shown("CreatRoleUI")));
        Assert.False(Shown("Role000"));
        Assert.Equal(0u, UnitySingleton<PlayerManager>.Instance.GetMainUserID());
    }
}
