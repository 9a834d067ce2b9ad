/*
 * Drives the account login panel: it fills the account and password fields and a popup of recent
 * accounts from a remembered-key list, starts a login when a button is clicked, and writes the
 * account used back to local storage. LoadKey must run after InitCompnent, since it uses the
 * widgets that method looks up. LoadKey also rebuilds the remenberKey dictionary (account name to
 * password) that GetGameKey, OnPopChange and InputEnd read. Clicks arrive through OnUIEvent and
 * set GameApp flags such as bFastLogin and CurLoginType before LoginServer or the SDK login
 * starts. After a login, AddGameKey records the account either in the SDK store keyed by UserID or
 * in the rKey list, which it then saves.
 */
using SDK;
using Network;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILogin : UIWindow
{
    private UIInput inputID;
    private UIInput inputKey;
    private UILabel labReg;
    private UILabel labLogin;
    private UIPopupList popMyIDs;
    private GameObject objTip;
    /// <summary>
    /// Set once the widget lookups and notice creation have run, so later InitCompnent calls only
    /// reassert IsLoginUI.
    /// </summary>
    private bool bInit = false;
    private String CurUseAcc;
    /// <summary>
    /// Account name to stored password, rebuilt by LoadKey from rKey and extended by AddGameKey; a
    /// name that is not present reads as an empty password in GetGameKey.
    /// </summary>
    private Dictionary<String, String> remenberKey;
    /// <summary>
    /// Remembered account list handed in by LoadKey; AddGameKey edits it in place and saves it
    /// through LocalSetting.
    /// </summary>
    private RemberK rKey;
    private UINotice uinotice;
    private GameObject LastZone;
    private UILabel LastName;
    private UILabel VLabel;
    private UICheckbox checkbox;
    private GameObject FreamObj;
    private GameObject sp_btn;
    private GameObject FastBtn;
    private GameObject RegBtn;
    public void InitCompnent()
    {
        // Runs on every call, before the init guard, so each Show marks the login UI as current
        // again.
        UnitySingleton<UIManager>.Instance.IsLoginUI = true;
        if (bInit)
            return;
        inputID = transform.FindChild("Center/Input_ID").GetComponent<UIInput>();
        inputKey = transform.FindChild("Center/Input_Key").GetComponent<UIInput>();
        popMyIDs = transform.FindChild("Center/Pop_CheckID").GetComponent<UIPopupList>();
        LastZone = transform.FindChild("Center/LastZone").gameObject;
        LastName = LastZone.transform.FindChild("LabelName").GetComponent<UILabel>();
        checkbox = transform.FindChild("Center/Checkbox").GetComponent<UICheckbox>();
        LastZone.SetActive(false);
        objTip = transform.FindChild("Center/Label_Tip").gameObject;
        VLabel = transform.FindChild("TopLeft/VLabel").GetComponent<UILabel>();
        FastBtn = transform.Find("BottomLeft/btn_FastLogin").gameObject;
        RegBtn = transform.Find("BottomLeft/btn_Account_Reg").gameObject;
        FreamObj = transform.FindChild("Center/Fream").gameObject;
        sp_btn = transform.FindChild("Center/spr_bg").gameObject;
        labLogin = transform.FindChild("Center/btn_GameLogin2/Label_GameLogin").GetComponent<UILabel>();
        labReg = transform.FindChild("BottomLeft/btn_Account_Reg/Label_Account_Reg").GetComponent<UILabel>();
        bInit = true;
        // The notice panel is built from a resource prefab under Center, placed at z -600 and kept
        // hidden unless GameApp reports bHaveUp; if the prefab is not found, uinotice stays null
        // and the notice button does nothing.
        GameObject nextOBB = (GameObject)Resources.Load("UINotice");
        if (nextOBB != null)
        {
            GameObject go = (GameObject)GameObject.Instantiate(nextOBB);
            go.transform.parent =transform.FindChild("Center");
            go.transform.localPosition = new Vector3(0, 0, -600);
            go.transform.localScale = Vector3.one;
            go.SetActive(false);
            uinotice = go.GetComponent<UINotice>();
            if (UnitySingleton<GameApp>.Instance.bHaveUp&&uinotice!=null)
                uinotice.Show();
        }
        VLabel.text ="V"+ UnitySingleton<GameApp>.Instance.Gameconfigure.Ver.Number;
        // The save-password box starts checked here; the Checkbox case in OnClick copies its state
        // into GameApp.bSavePassword.
        checkbox.isChecked = true;
        // Of the three login buttons only btn_GameLogin2 is shown; its OnClick case chooses
        // between account login and the SDK login by platform.
        transform.FindChild("Center/btn_GameLogin").gameObject.SetActive(false);
        transform.FindChild("Center/btn_GameLogin1").gameObject.SetActive(false);
        transform.FindChild("Center/btn_GameLogin2").gameObject.SetActive(true);
        objTip.SetActive(!GameApp.gameShows.LoginTipOff);

    }

    /// <summary>
    /// With fasetLogin fixed at false, the test reduces to a non-zero PlatformID; the account
    /// fields, checkbox, fast and register buttons, frame, background and last-server banner are
    /// then hidden.
    /// </summary>
    void InitPlatformUI()
    {
        bool fasetLogin = false;
        if (SDKManager.PlatformID != 0 &&!fasetLogin)
        {
            inputID.gameObject.SetActive(false);
            inputKey.gameObject.SetActive(false);
            checkbox.gameObject.SetActive(false);
            FastBtn.SetActive(false);
            RegBtn.SetActive(false);
            FreamObj.SetActive(false);
            sp_btn.SetActive(false);
            LastZone.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the popup, dictionary and fields, then walks the entries in order, so a later
    /// duplicate of a name overwrites the earlier one in remenberKey.
    /// </summary>
    public void LoadKey(RemberK rkey)
    {
        popMyIDs.items.Clear();
        rKey = rkey;
        remenberKey = new Dictionary<string, string>();
        LastZone.SetActive(false);
        inputID.text = String.Empty;
        inputKey.text = String.Empty;
        for (int i = 0; i < rKey.keyList.Count; i++)
        {
            string id = rKey.keyList[i].name;
            string key = rKey.keyList[i].key;

            // The entry marked Last restores the previous session: a normal account fills the
            // fields and GameApp.CurUseAcc, while an entry named with the MAC string marks a
            // previous fast login, so bFastLogin is set instead.
            if (rKey.keyList[i].Last)
            {
                if (!rKey.keyList[i].name.Equals(Helper.GetMacStr()))
                {

                    popMyIDs.selection = id ;

                    inputID.text = id ;
                    UnitySingleton<GameApp>.Instance.CurUseAcc = id ;
                    inputKey.text = key ;
                    inputID.SetDefaultText(string.Empty);

                    CurUseAcc= rKey.keyList[i].name ;
                }
                else
                {
                    UnitySingleton<GameApp>.Instance.bFastLogin = true;
                }
                // LoadKey does not save the list, so clearing Last here changes only the in-memory
                // copy.
                rKey.keyList[i].Last = false;
                LastZone.SetActive(true);
                // Banner text is the server name followed by localized string 100395 inside
                // [00ff00]…[-] colour markup.
                LastName.text = rKey.keyList[i].ShowServerName + "[00ff00]" + UnitySingleton<DataManager>.Instance.GetString(100395) + "[-]";
             
            }
            // Only the last five list positions can enter the popup, and only with a non-empty
            // password; with 8 entries, indices 3 to 7 qualify. AddGameKey moves the account just
            // used to the end, so these are the most recent.
            if (i >= rKey.keyList.Count - 5 && popMyIDs.items.Count <= 5 && rKey.keyList[i].key != string.Empty)
            {
                popMyIDs.items.Add(id);
            }

            remenberKey[id] = key;
        }
        // Runs after the loop because the loop may have shown LastZone, which SDK platforms hide
        // again.
        InitPlatformUI();
    }

    /// <summary>
    /// Only clicks and popup selections are handled; other event types are ignored.
    /// </summary>
    public override void OnUIEvent(String name, EUIEvent envent)
    {
        switch (envent)
        {
            case EUIEvent.OnClick:
                OnClick(name);
                break;
            case EUIEvent.OnPopSelect:
                OnPopChange(name);
                break;
        }
    }
    /// <summary>
    /// Instantiates the UIDownloadAndDepression prefab as a sibling of this window, at unit scale
    /// and z -500.
    /// </summary>
    void StartDownAsset()
    {
        AssetUpdate up = ((GameObject)(GameObject.Instantiate(Resources.Load("UIDownloadAndDepression")))).GetComponent<AssetUpdate>();
        up.transform.parent = transform.parent;
        up.transform.localScale = Vector3.one;
        up.transform.localPosition = new Vector3(0, 0, -500);
    }

    /// <summary>
    /// Only the OK answer to message 110346 has an effect: it opens the asset download panel.
    /// </summary>
    public override void OnMessageBox(int index, EBtnType btnType)
    {
        switch (btnType)
        {
            case EBtnType.OK:
                {
                    switch (index)
                    {
                        case 110346:
                            {
                                StartDownAsset();
                            }
                            break;
                    }

                }
                break;
            default:
                break;
        }
    }

    void OnClick(String name)
    {

        // Each click first sets CurLoginType to 1; the LastZone case overrides it with 2 after
        // starting the login.
        UnitySingleton<GameApp>.Instance.CurLoginType = 1;
        switch (name)
        {
            case "btn_GameLogin":
                UnitySingleton<GameApp>.Instance.bFastLogin = false;
                LoginServer(0);
                break;
            case "btn_GameLogin1":
                UnitySingleton<GameApp>.Instance.bFastLogin = false;
                LoginServer(1);
                break;
            // Without a platform SDK this is an account login of type 1; otherwise the SDK login
            // screen opens, the server-wait indicator is shown and a login message with "end" is
            // passed to the Android side.
            case "btn_GameLogin2":
                if (SDKManager.NoPlatform())
                {
                    UnitySingleton<GameApp>.Instance.bFastLogin = false;
                    LoginServer(1);
                }
                else
                {
                    SDKManager.ShowLoginUI();
                    UnitySingleton<UIManager>.Instance.ShowServerWait();
                    SDKManager.UnityToAndroid(U2SMESSAGE.login.ToString(), "end");
                }
                break;
            case "btn_Notice":
                if (uinotice != null)
                    uinotice.Show();
                break;
            case "LastZone":
                // With lastLoginSDK fixed at false, the banner logs in through LoginServer(1)
                // using the fields as filled. bFastLogin is cleared only when an account name is
                // present; with an empty field it keeps the value LoadKey set for a previous fast
                // login.
                bool lastLoginSDK = false;
                if (inputID.text != String.Empty)
                {
                    UnitySingleton<GameApp>.Instance.bFastLogin = false;
                }
                if (lastLoginSDK)
                {
                    SDKManager.Instance.LoginDK(inputID.text, inputKey.text, false);
                }
                else
                {
                    LoginServer(1);
                }
                UnitySingleton<GameApp>.Instance.CurLoginType = 2;
                break;
            // Fast login calls the NetManager coroutine directly with empty credentials, so it
            // bypasses both the field check and the send-state check in LoginServer.
            case "btn_FastLogin":
                UnitySingleton<GameApp>.Instance.bFastLogin = true;
                UnitySingleton<GameApp>.Instance.CurNetType = 1;
                StartCoroutine(UnitySingleton<NetManager>.Instance.LoginLoginServer(string.Empty, string.Empty ,1));
                break;
            case "Checkbox":
                if (checkbox.isChecked == true)
                {
                    UnitySingleton<GameApp>.Instance.bSavePassword = true;
                }
                else
                {
                    UnitySingleton<GameApp>.Instance.bSavePassword = false; ;
                }
                break;
        }

    }
    /// <summary>
    /// name is the picked popup item, an account name; the password comes from remenberKey and
    /// InputEnd then updates the last-server banner.
    /// </summary>
    void OnPopChange(String name)
    {

        inputID.text = name ;
        inputKey.text = GetGameKey(name);
        InputEnd();
    }

    string GetGameKey(string key)
    {
        if (!remenberKey.ContainsKey(key))
            return String.Empty;
        return remenberKey[key];
    }

    /// <summary>
    /// After a registration, fills the fields with the new account and password and records it as a
    /// normal, non-fast login.
    /// </summary>
    public void SetLoginOnRegister()
    {
        if(UnitySingleton<GameApp>.Instance.nowIsReg)
        {
            inputID.text = UnitySingleton<GameApp>.Instance.regAcc;
            inputKey.text = UnitySingleton<GameApp>.Instance.regPW;
            UnitySingleton<GameApp>.Instance.bFastLogin = false;
            AddGameKey(true);
        }
    }

    /// <summary>
    /// Removes the first list entry named ID and its dictionary key and reports whether one was
    /// found; later duplicates stay.
    /// </summary>
    bool DelSameKey(String ID)
    {
        for (int i = 0; i < rKey.keyList.Count;i++ )
        {
            if (ID == rKey.keyList[i].name)
            {
                remenberKey.Remove(ID);
                rKey.keyList.RemoveAt(i);
                return true;
            }

        }
        return false;
    }
    /// <summary>
    /// The id is the typed account name, or the MAC string for a fast login; the password is kept
    /// only when bSavePassword is set and is empty for fast login.
    /// </summary>
    public void AddGameKey(bool bLogin)
    {
        String id = String.Empty;
        String key = String.Empty;
        if (UnitySingleton<GameApp>.Instance.bFastLogin == false)
        {
            id = inputID.text;
            if (UnitySingleton<GameApp>.Instance.bSavePassword)
                key = inputKey.text;
        }
        else
        {
            id = Helper.GetMacStr();
        }
        CurUseAcc = id ;
            UnitySingleton<GameApp>.Instance.CurUseAcc = id ;
        // On an SDK platform other than the Dk one, the account is stored through LocalSetting
        // under GameApp.UserID with the chosen server, whose name is DES-encrypted; remenberKey
        // gets the password only when no user info exists yet for that ID.
        if (!SDKManager.NoPlatform() && !SDKManager.IsDkOlatform())
        {


            if (LocalSetting.GetUserInfo(UnitySingleton<GameApp>.Instance.UserID) == null)
                remenberKey[UnitySingleton<GameApp>.Instance.UserID] = key;
            LocalSetting.AddSDKKey(new RKeyList() { name = UnitySingleton<GameApp>.Instance.UserID, Last = true, key = key, MaxServerID = UnitySingleton<GameApp>.Instance.CurChoseMaxServerID, ServerID = UnitySingleton<GameApp>.Instance.CurChoseServerId, ServerName = Helper.EncryptDES(UnitySingleton<GameApp>.Instance.CurChoseServerName) }, bLogin);
        }
        else
        {
            // Otherwise entries with other names lose Last, and the first entry with this name
            // gets Last and the new password and is moved to the end of the list, where LoadKey
            // looks for recent accounts.
            bool bset = false;
            for (int i = 0; i < rKey.keyList.Count; i++)
            {
                if (!rKey.keyList[i].name.Equals(id))
                {
                    rKey.keyList[i].Last = false;
                }
                else
                {
                    if(!bset)
                    {
                        bset = true;
                        rKey.keyList[i].Last = true;
                        rKey.keyList[i].name = id ;
                        rKey.keyList[i].key = key ;
                        // When bLogin is true the stored server choice is left as it was.
                        if (!bLogin)
                        {
                            rKey.keyList[i].MaxServerID = UnitySingleton<GameApp>.Instance.CurChoseMaxServerID;
                            rKey.keyList[i].ServerID = UnitySingleton<GameApp>.Instance.CurChoseServerId;
                            rKey.keyList[i].ServerName = Helper.EncryptDES(UnitySingleton<GameApp>.Instance.CurChoseServerName);
                        }
                        RKeyList rkt = new RKeyList();
                        rkt = rKey.keyList[i];
                        rKey.keyList.RemoveAt(i);
                        rKey.keyList.Add(rkt);
                    }
                  
                }
            }
            // A new account is appended as Last with a zeroed server choice; Dictionary.Add throws
            // if remenberKey already holds this id.
            if (!bset)
            {
                popMyIDs.items.Add(inputID.text);
                RKeyList rk = new RKeyList();
                rk.name = id;
                rk.key = key;
                rk.Last = true;
                rk.MaxServerID = 0;
                rk.ServerID = 0;
                rk.ServerName = string.Empty;
                rKey.keyList.Add(rk);
                remenberKey.Add(id, key);

            }
            // Saving after either path lets the new order and Last flag reach the next LoadKey.
            LocalSetting.SaveRemeberkey(rKey);
        }

       

        LocalSetting.ClearOnlineSetting();
    }

    /// <summary>
    /// Outside fast login both fields must be filled, else tip 110314 is shown. If GetSendState
    /// returns true, tip 100434 is shown and nothing is sent; otherwise the state is set before the
    /// login coroutine starts with the field values and type.
    /// </summary>
    void LoginServer(int type)
    {

        string id = string.Empty;
        string key = string.Empty;
        if (!UnitySingleton<GameApp>.Instance.bFastLogin)
        {
            if (string.IsNullOrEmpty(inputID.text) || string.IsNullOrEmpty(inputKey.text))
            {
                UnitySingleton<UIManager>.Instance.CreateTip(true, 110314);
                return;
            }
        }

        if (!UnitySingleton<NetManager>.Instance.GetSendState())
        {
            UnitySingleton<NetManager>.Instance.SetSendState();

            UnitySingleton<GameApp>.Instance.CurNetType = type;

            StartCoroutine(UnitySingleton<NetManager>.Instance.LoginLoginServer(inputID.text, inputKey.text, type));
        }
        else
        {
            UnitySingleton<UIManager>.Instance.CreateTip(true, 100434);
        }

    }

    void LoginServerTest()
    {
        UnitySingleton<SceneManager>.Instance.LoadScene("Test1");
    }

    /// <summary>
    /// Each opening clears the chosen server in GameApp; InitCompnent after the first call only
    /// marks the login UI as current.
    /// </summary>
    public override void Show()
    {
        base.Show();

        UnitySingleton<UIManager>.Instance.ShowServerWait(false);
        UnitySingleton<GameApp>.Instance.CurChoseMaxServerID = 0;
        UnitySingleton<GameApp>.Instance.CurChoseServerId = 0;
        UnitySingleton<GameApp>.Instance.CurChoseServerName = string.Empty;
         InitCompnent();
    }

    /// <summary>
    /// Called by OnPopChange and public for other callers: the banner appears only for a remembered
    /// name with no platform SDK, and the password is reloaded, so an unknown name clears it.
    /// </summary>
    public void InputEnd()
    {
        LastZone.SetActive(false);
        for (int i = 0; i < rKey.keyList.Count; i++)
        {
            if (rKey.keyList[i].name.Equals(inputID.text) && SDKManager.NoPlatform())
            {
                LastZone.SetActive(true);
                LastName.text = rKey.keyList[i].ShowServerName + "[00ff00]" + UnitySingleton<DataManager>.Instance.GetString(100395) + "[-]";
                break;
            }
        }
        inputKey.text = GetGameKey(inputID.text);

    }


    public override void Hide()
    {

        base.Hide();
    }
}
