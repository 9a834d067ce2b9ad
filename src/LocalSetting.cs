/*
 * Wraps Unity PlayerPrefs in static helpers that write through at once, and keeps an in-memory
 * cache of integer settings sent by the server. Remembered login accounts are stored as XML
 * strings under one of two keys, chosen by the SDK platform checks. The class also owns the single
 * SystemSetting value, which InitSysSetting loads from a PlayerPrefs string and SaveSysSetting
 * writes back. Its property setters push changes into player display, sound, quality and scene
 * lighting. InitSysSetting must run before OneKeyShield, since only SetString creates the array
 * that method reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalSetting
{
    /// <summary>
    /// Not persisted: it lives only as long as the process and is filled through SetOnlineSetting.
    /// </summary>
    public static Dictionary<string, int> OnlineSetting = new Dictionary<string, int>();


    /// <summary>
    /// Missing keys come back as PlayerPrefs defaults (an empty string, 0 or 0f), which cannot be
    /// told apart from a stored empty or zero value.
    /// </summary>
    public static string GetString(string key) {
        return PlayerPrefs.GetString(key);
    }

    public static int GetInt(string key) {
        return PlayerPrefs.GetInt(key);
    }

    public static float GetFloat(string key) {
        return PlayerPrefs.GetFloat(key);
    }
    /// <summary>
    /// Each setter calls PlayerPrefs.Save at once, so the value reaches disk even if the app is
    /// killed before it quits, at the cost of one write per call.
    /// </summary>
    public static void SetInt(string key, int value) {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static void SetString(string key, string value) {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    public static void SetFloat(string key, float value) {
        PlayerPrefs.SetFloat(key, value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Stores T as the string MyXML.GetData produces; read it back with GetString and
    /// MyXML.LoadData.
    /// </summary>
    public static void SetData<T>(string key, T t) {
        SetString(key, MyXML.GetData(t));
    }


    #region 缓存服务器配置
    /// <summary>
    /// Returns -1 for an absent key, so a stored value of -1 cannot be told apart from no value.
    /// </summary>
    public static int GetOnlineSetting(string key) {
        if (OnlineSetting.ContainsKey(key)) {
            return OnlineSetting[key];
        }
        return -1;
    }
    /// <summary>
    /// The indexer adds a new entry or overwrites an existing one; it never throws on a repeated
    /// key.
    /// </summary>
    public static void SetOnlineSetting(string key, int value) {
        OnlineSetting[key] = value;
    }
    public static void ClearOnlineSetting() {
        OnlineSetting.Clear();
    }
    #endregion

    #region 记录登录用户

    /// <summary>
    /// These are PlayerPrefs key names. Each must stay unique and unchanged, or values saved under
    /// the old name are no longer found.
    /// </summary>
    public const string KEY_RefreshExpressTip = "K_RETip";

    public const string KEY_LoginKey = "KeyLog1";
    public const string KEY_SDKLoginKey = "KeySDKLog";

    public const string KEY_StreamingAssetsSetting = "K_SAS";
    public const string KEY_PersistentAssetsSetting = "K_PAS";

    /// <summary>
    /// Builds with no platform and Dk builds read the record under KEY_LoginKey; every other
    /// platform reads KEY_SDKLoginKey. An empty or missing string yields a fresh RemberK; otherwise
    /// the stored XML is parsed.
    /// </summary>
    public static RemberK GetRembersConfig() {
        RemberK rKey = new RemberK();
        string strRkey = string.Empty;
        if (SDKManager.NoPlatform() || SDKManager.IsDkOlatform())
        {
            strRkey = LocalSetting.GetString(KEY_LoginKey);
        }
        else
        {
            strRkey = LocalSetting.GetString(KEY_SDKLoginKey);
        }
        if (!string.IsNullOrEmpty(strRkey))
        {
            rKey = MyXML.LoadData<RemberK>(strRkey);
        }
        else
        {
            rKey = new RemberK();
        }
        return rKey;
    }

    /// <summary>
    /// Uses the same key choice as GetRembersConfig, then scans keyList in order. It returns the
    /// first entry whose name equals username in a case-sensitive comparison, or null if nothing
    /// matches or nothing is stored.
    /// </summary>
    public static RKeyList GetUserInfo(string username) {
        RemberK rKey = new RemberK();
        if (SDKManager.NoPlatform() || SDKManager.IsDkOlatform())
        {
            string strRkey = LocalSetting.GetString(KEY_LoginKey);
            if (!string.IsNullOrEmpty(strRkey))
            {
                rKey = MyXML.LoadData<RemberK>(strRkey);
                if (rKey != null)
                {
                    for (int i = 0; i < rKey.keyList.Count; i++)
                    {
                        if (rKey.keyList[i].name.Equals(username))
                        {
                            return rKey.keyList[i];
                        }
                    }
                }
            }
        }
        else
        {
            string strRkey = LocalSetting.GetString(KEY_SDKLoginKey);
            if (!string.IsNullOrEmpty(strRkey))
            {
                rKey = MyXML.LoadData<RemberK>(strRkey);
                if (rKey != null)
                {
                    for (int i = 0; i < rKey.keyList.Count; i++)
                    {
                        if (rKey.keyList[i].name.Equals(username))
                        {
                            return rKey.keyList[i];
                        }
                    }
                }
            }
        }

        return null;
    }


    /// <summary>
    /// Always writes KEY_LoginKey, whatever the platform, and replaces the whole stored list.
    /// </summary>
    public static void SaveRemeberkey(RemberK rKey) {
        LocalSetting.SetString(KEY_LoginKey, MyXML.GetData<RemberK>(rKey));
    }

    /// <summary>
    /// Loads the SDK list, updates it and saves it. Every entry with the same name is marked Last
    /// and takes the new key; if bLogin is false it also copies the server fields, and if true it
    /// keeps the stored ones. Every other entry gets Last set to false. If nothing matches, the
    /// passed object itself has its server fields reset to 0 and empty before it is appended.
    /// </summary>
    public static void AddSDKKey(RKeyList Keylist, bool bLogin) {
        RemberK rKey = new RemberK();
        string strRkey = LocalSetting.GetString(KEY_SDKLoginKey);
        if (!string.IsNullOrEmpty(strRkey))
        {
            rKey = MyXML.LoadData<RemberK>(strRkey);
        }
        else
            rKey = new RemberK();

        // Example: stored [A, B] and a Keylist named B with bLogin true. A.Last becomes false,
        // B.Last becomes true, B.key is replaced and B's ServerID is kept; the list is then saved
        // under KEY_SDKLoginKey.
        bool bAdd = false;
        for (int i = 0; i < rKey.keyList.Count; i++)
        {
            if (rKey.keyList[i].name == Keylist.name)
            {
                bAdd = true;
                rKey.keyList[i].Last = true;
                rKey.keyList[i].name = Keylist.name;
                rKey.keyList[i].key = Keylist.key;
                if (!bLogin)
                {
                    rKey.keyList[i].MaxServerID = Keylist.MaxServerID;
                    rKey.keyList[i].ServerID = Keylist.ServerID;
                    rKey.keyList[i].ServerName = Keylist.ServerName;
                }

            }
            else
                rKey.keyList[i].Last = false;
        }

        if (!bAdd)
        {
            Keylist.MaxServerID = 0;
            Keylist.ServerID = 0;
            Keylist.ServerName = string.Empty;
            rKey.keyList.Add(Keylist);
        }


        SaveSDKRemeberkey(rKey);
    }

    /// <summary>
    /// Reads only KEY_SDKLoginKey, whatever the platform, and returns the first entry whose name
    /// equals userid, or null.
    /// </summary>
    public static RKeyList GetSDKKey(string userid) {
        RemberK rKey = new RemberK();
        string strRkey = LocalSetting.GetString(KEY_SDKLoginKey);
        if (!string.IsNullOrEmpty(strRkey))
        {
            rKey = MyXML.LoadData<RemberK>(strRkey);

            for (int i = 0; i < rKey.keyList.Count; i++)
            {
                if (rKey.keyList[i].name == userid)
                {
                    return rKey.keyList[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Overwrites the whole SDK record; AddSDKKey calls it after every update.
    /// </summary>
    public static void SaveSDKRemeberkey(RemberK rKey) {
        LocalSetting.SetString(KEY_SDKLoginKey, MyXML.GetData<RemberK>(rKey));
    }
    #endregion

    //本地存储
    #region 镶嵌引导
    //镶嵌合成开关
    public const string KEY_InlayCompose = "K_InlayCompose";

    //镶嵌扩展开关
    public const string KEY_InlayAddBox = "K_InlayBox";
    #endregion

    #region 货币扩展
    //货币扩展
    public const string KEY_MoneyAddBox = "K_MoneyBox";
    #endregion

    #region 坐骑
    //坐骑使用开关
    public const string KEY_Ride = "K_Ride";

    //坐骑使用一键开关
    public const string KEY_RideOneKey = "K_RideOneKey";
    #endregion

    #region 商会
    //交易神迹引导
    public const string KEY_TradeGodDeed = "K_TradeGodDeed";
    #endregion

    //引导结束
    public const string KEY_GuideOver = "K_GO";

    //上次登录账户
    public const string KEY_LastUserID = "K_LASTUSERID";

    //日常任务一键领取奖励
    public const string KEY_DayQuestUpMoney = "K_DayQuestUpMoney";

    //点击神秘宝箱结算领取
    public const string KEY_TouchGolden = "K_GoldenBox";

    #region 战神回廊
    //点击结算解封
    public const string KEY_GodCemtery = "K_GodCemtery";

    //快捷强化
    public const string KEY_GoodsStrengthen = "K_GoodsStrengthen";

    //复仇提示
    public const string KEY_FoeAvenge = "K_FoeAvenge";

    public const string KEY_DAIMONGEM = "K_GEMNEED";

    public const string KEY_DemonBuff = "K_DB";
    public const string KEY_DemonNPC = "K_DN";
    #endregion


    public const string KEY_SystemSetting = "K_SS";
    /// <summary>
    /// A static field of struct type. Members called through LocalSetting.SysSetting change this
    /// stored value in place, while a copy taken into a local variable changes only the copy.
    /// </summary>
    public static SystemSetting SysSetting = new SystemSetting();

    /// <summary>
    /// Saves the ten underscore-separated values from GetData. lastSettingTime is not among them,
    /// so it is not persisted.
    /// </summary>
    public static void SaveSysSetting() {
        LocalSetting.SetString(KEY_SystemSetting, SysSetting.GetData());
    }

    /// <summary>
    /// On first run the stored string is empty, which splits into fewer than ten parts and so loads
    /// the defaults.
    /// </summary>
    public static void InitSysSetting() {
        SysSetting.SetString(LocalSetting.GetString(KEY_SystemSetting));
    }



    /// <summary>
    /// Reads a single uint from the buffer into lastSettingTime; nothing else in the buffer is
    /// read.
    /// </summary>
    public static void SetSettingCD(byte[] data) {
        BinarySerializer serializer = new BinarySerializer(data);       
        SysSetting.lastSettingTime = serializer.ReadUInt();
        serializer = null;
    }
}

/// <summary>
/// Holds display, sound and quality options. The plain fields are the stored state, and the public
/// properties apply side effects in other managers only when a value changes.
/// </summary>
public struct SystemSetting {
    public uint lastSettingTime;

    bool hideOtherCamp;
    bool hideSameCamp;
    bool hideSameFamily;
    bool hideNotFriend;
    bool hideHeadShow;
    bool hideOtherEffect;

    bool closeMusic;

    byte maxShowNum;
    byte quality;

    bool offLight;//true开启光圈


    /// <summary>
    /// Defaults used when the stored text is missing or short. OffLight is set through its
    /// property, so the scene lighting call runs if offLight was false before.
    /// </summary>
    private void Init() {
        hideOtherCamp = false;
        hideSameCamp = false;
        hideSameFamily = false;
        hideNotFriend = false;
        hideHeadShow = false;
        hideOtherEffect = false;

        closeMusic = false;

        maxShowNum = 10;
        quality = 1;
        OffLight = true;
    }
    /// <summary>
    /// Allocates SystemSetValueList first, so it exists (all false) even on the default path. Text
    /// with fewer than ten '_' parts resets to defaults, and extra parts are ignored. The six hide
    /// flags and closeMusic go straight into the fields, skipping the property setters and their
    /// refreshes. Example: 1_0_0_1_0_0_0_10_1_1 hides other camps and non-friends, sets maxShowNum
    /// to 10 and quality to 1, and turns offLight on.
    /// </summary>
    public void SetString(string data) {
        SystemSetValueList = new bool[6];
        string[] strRkey = data.Split('_');
        if (strRkey.Length < 10) {
            Init();
            return;
        }
        SystemSetValueList[0] = hideOtherCamp = strRkey[0] == "1";
        SystemSetValueList[1] = hideSameCamp = strRkey[1] == "1";
        SystemSetValueList[2] = hideSameFamily = strRkey[2] == "1";
        SystemSetValueList[3] = hideNotFriend = strRkey[3] == "1";
        SystemSetValueList[4] = hideHeadShow = strRkey[4] == "1";
        SystemSetValueList[5] = hideOtherEffect = strRkey[5] == "1";

        closeMusic = strRkey[6] == "1";

        // byte.TryParse writes 0 when the text is not a whole number from 0 to 255, so a damaged
        // part becomes 0 rather than keeping the default.
        byte.TryParse(strRkey[7],out maxShowNum);
        byte.TryParse(strRkey[8],out quality);
        OffLight = strRkey[9] == "1";
    }

    /// <summary>
    /// The field order must match the indices SetString reads. The sixth value comes from the
    /// HideOtherEffect property, so it is saved as 0 while GameApp.NeedPlayMovie is true.
    /// </summary>
    public string GetData() {
        string value = string.Format("{0}_{1}_{2}_{3}_{4}_{5}_{6}_{7}_{8}_{9}",
            hideOtherCamp ? "1" : "0",
            hideSameCamp ? "1" : "0",
            hideSameFamily ? "1" : "0",
            hideNotFriend ? "1" : "0",
            hideHeadShow ? "1" : "0",
            HideOtherEffect ? "1" : "0",

            closeMusic ? "1" : "0",

            maxShowNum,
            quality,
            offLight? "1" : "0");

        return value;
    }


    //屏蔽选项
    public bool HideOtherCamp {
        get { return hideOtherCamp; }
        // Only a real change calls PlayerManager.ResetPlayerShow, passing the new flag.
        // HideSameCamp, HideSameFamily and HideNotFriend below follow the same pattern.
        set {
            if (hideOtherCamp != value) {
                hideOtherCamp = value;
                UnitySingleton<PlayerManager>.Instance.ResetPlayerShow(value);
            }
        }
    }

    public bool HideSameCamp {
        get { return hideSameCamp; }
        set {
            if (hideSameCamp != value) {
                hideSameCamp = value;
                UnitySingleton<PlayerManager>.Instance.ResetPlayerShow(value);
            }
        }
    }

    public bool HideSameFamily {
        get { return hideSameFamily; }
        set {
            if (hideSameFamily != value) {
                hideSameFamily = value;
                UnitySingleton<PlayerManager>.Instance.ResetPlayerShow(value);
            }
        }
    }

    public bool HideNotFriend {
        get { return hideNotFriend; }
        set {
            if (hideNotFriend != value) {
                hideNotFriend = value;
                UnitySingleton<PlayerManager>.Instance.ResetPlayerShow(value);
            }
        }
    }

    public bool HideHeadShow {
        get { return hideHeadShow; }
        // A change to head display refreshes through ResetHeadShow rather than ResetPlayerShow.
        set {
            if (hideHeadShow != value) {
                hideHeadShow = value;
                UnitySingleton<PlayerManager>.Instance.ResetHeadShow();
            }
        }
    }

    public bool HideOtherEffect {
        get {

            // While a movie is due to play, the getter reports false whatever the stored flag. The
            // setter stores the value without notifying any manager.
            if (UnitySingleton<GameApp>.Instance.NeedPlayMovie) {
                return false;
            }
            return hideOtherEffect;

        }
        set {
            hideOtherEffect = value;
        }
    }

    public bool CloseMusic {
        get { return closeMusic; }
        set {
            // Compares against the property, which returns closeMusic. True stops all sound; false
            // lifts the mute.
            if (value != CloseMusic) {
                closeMusic = value;
                if (value) {
                    UnitySingleton<SoundManager>.Instance.StopAllSound();
                } else {
                    UnitySingleton<SoundManager>.Instance.CancelMute();
                }
            }
        }
    }

    public byte MaxShowNum {
        get { return maxShowNum; }
        set {
            if (value != maxShowNum) {
                // Read before the assignment, so bRest is true only when the limit shrinks: 10 to
                // 5 gives true, and 5 to 10 gives false.
                bool bRest = value < MaxShowNum;
                maxShowNum = value;
                UnitySingleton < PlayerManager >.Instance.ResetPlayerShow(bRest);
            }
        }
    }

    public byte Quality {
        get { return quality; }
        set {
            // The Unity quality level is applied only on a change, but the field is assigned in
            // every case.
            if (quality != value) {
                QualitySettings.SetQualityLevel(value);
            }
            quality = value;
        }
    }

    public bool OffLight {
        get { return offLight; }
        set {
            // SetLightOff receives the new value only when it differs; the field is updated
            // afterwards either way.
            if (offLight != value) {
                UnitySingleton<SceneManager>.Instance.SetLightOff(value);
            }
            offLight = value;
        }
    }

    /// <summary>
    /// The user's chosen hide flags, at indices 0 to 5 in SetString order. These are other camp,
    /// same camp, family, non-friend, head show and other effect. They are kept apart from the live
    /// fields, which OneKeyShield may change without touching this array.
    /// </summary>
    bool[] SystemSetValueList;
    public void SetSystemSetValue(int index, bool bchoose) {
        // Ignored until SetString has created the array, and for index 6 or above.
        if (SystemSetValueList != null && index < 6)
            SystemSetValueList[index] = bchoose;
    }

    /// <summary>
    /// Needs SystemSetValueList, so SetString must have run first. If the saved choices at indices
    /// 0, 1, 2, 3 and 5 all agree (head show, index 4, is skipped), each of the five live flags is
    /// flipped. Otherwise bfirst hides all five, and without bfirst the live flags are restored
    /// from the saved choices. Text 160131 is shown when everything ends up hidden, and 160132
    /// otherwise.
    /// </summary>
    public void OneKeyShield(bool bfirst) {
        bool bSame = true;

        for (int i = 1; i < 6; ++i) {
            if (i == 4)
                continue;

            if (SystemSetValueList[0] != SystemSetValueList[i]) {
                bSame = false;
                break;
            }
        }

        // Example: saved choices all false and live flags all false. The first call hides all five
        // and shows 160131, and the next call shows everything again with 160132. Each flag flips
        // on its own, so mixed live flags stay mixed and give 160132.
        if (bSame) {
            HideOtherEffect = !hideOtherEffect;
            HideOtherCamp = !hideOtherCamp;
            HideSameCamp = !hideSameCamp;
            HideSameFamily = !hideSameFamily;
            HideNotFriend = !hideNotFriend;

            if (HideOtherEffect && HideOtherCamp && HideSameCamp && HideSameFamily && HideNotFriend) {
                UnitySingleton<UIManager>.Instance.ShowTip(0, UnitySingleton<DataManager>.Instance.GetString(160131));
            } else {
                UnitySingleton<UIManager>.Instance.ShowTip(0, UnitySingleton<DataManager>.Instance.GetString(160132));
            }
        } else if (bfirst) {
            HideOtherEffect = true;
            HideOtherCamp = true;
            HideSameCamp = true;
            HideSameFamily = true;
            HideNotFriend = true;
            UnitySingleton<UIManager>.Instance.ShowTip(0, UnitySingleton<DataManager>.Instance.GetString(160131));
        } else {
            HideOtherEffect = SystemSetValueList[5];
            HideOtherCamp = SystemSetValueList[0];
            HideSameCamp = SystemSetValueList[1];
            HideSameFamily = SystemSetValueList[2];
            HideNotFriend = SystemSetValueList[3];
            UnitySingleton<UIManager>.Instance.ShowTip(0, UnitySingleton<DataManager>.Instance.GetString(160132));
        }
    }

    /// <summary>
    /// True if any of the five shield flags is on. Head show is not counted, and the other-effect
    /// flag counts as off while a movie is due to play.
    /// </summary>
    public bool bSheildSomething() {
        if (HideOtherEffect || HideOtherCamp || HideSameCamp || HideSameFamily || HideNotFriend) {
            return true;
        }
        return false;
    }
}
