using System;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Common helpers: logging, paths and URLs, text formatting, sprite names, hashing and encryption.
/// Static members are called as Helper.X; the others through MySingleton&lt;Helper&gt;.Instance.
/// </summary>
public class Helper
{
    public delegate void LogFunc(params object[] message);

    public static LogFunc Log = delegate(object[] message) { Debug.Log(string.Join(" ", message)); };

    public static LogFunc LogError = delegate(object[] message) { Debug.LogError(string.Join(" ", message)); };

    // 本地保存数据的DES密钥（8字节）
    private const string DESKey = "Gm#7xQ2k";

    // 按钮底图，按 EBTN_TYPE 顺序
    private static readonly string[] btnSprites = { "Btn_Green", "Btn_BlueFrame" };

    public static void LogException(Exception e)
    {
        Debug.LogException(e);
    }

    /// <summary>
    /// The URL of a file shipped in StreamingAssets, for WWW.
    /// </summary>
    public static string GetAssetPath(string name)
    {
        return "file://" + Application.streamingAssetsPath + "/" + name;
    }

    /// <summary>
    /// Adds a changing query to an http(s) URL so no cache between answers it; a file:// URL is
    /// never cached and stays as it is.
    /// </summary>
    public static string GetNoCacheURL(string url)
    {
        if (!url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
        {
            return url;
        }
        return url + (url.Contains("?") ? "&" : "?") + "t=" + DateTime.Now.Ticks;
    }

    /// <summary>
    /// Where an asset of the server's version is found: 0 in StreamingAssets, 1 in the persistent
    /// folder, 2 in neither (download it).
    /// </summary>
    public static int CompareString(string streaming, string persistent, string server)
    {
        if (streaming == server)
        {
            return 0;
        }
        if (persistent == server)
        {
            return 1;
        }
        return 2;
    }

    public static string MD5(string str)
    {
        byte[] hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(str));
        return Convert.ToHexString(hash);
    }

    /// <summary>
    /// The password as the platform's login expects it: DES with the platform's key, in Base64.
    /// </summary>
    public static string EncodeForDuoku(string password, string key)
    {
        return DESEncrypt(password, key);
    }

    public static string EncryptDES(string str)
    {
        return DESEncrypt(str, DESKey);
    }

    public static string DecryptDES(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return string.Empty;
        }
        using (DES des = CreateDES(DESKey))
        {
            byte[] data = Convert.FromBase64String(str);
            return Encoding.UTF8.GetString(des.DecryptCbc(data, des.IV));
        }
    }

    private static string DESEncrypt(string str, string key)
    {
        if (string.IsNullOrEmpty(str))
        {
            return string.Empty;
        }
        using (DES des = CreateDES(key))
        {
            return Convert.ToBase64String(des.EncryptCbc(Encoding.UTF8.GetBytes(str), des.IV));
        }
    }

    /// <summary>
    /// DES keyed (and its IV set) by the first 8 bytes of key.
    /// </summary>
    private static DES CreateDES(string key)
    {
        byte[] bytes = new byte[8];
        byte[] keyBytes = Encoding.UTF8.GetBytes(key);
        Array.Copy(keyBytes, bytes, Math.Min(8, keyBytes.Length));
        DES des = DES.Create();
        des.Key = bytes;
        des.IV = bytes;
        return des;
    }

    /// <summary>
    /// The device's MAC address as 12 hex digits (the first network card that has one).
    /// </summary>
    public static string GetMacStr()
    {
        foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback)
            {
                continue;
            }
            string mac = ni.GetPhysicalAddress().ToString();
            if (mac.Length > 0 && mac != "000000000000")
            {
                return mac;
            }
        }
        return "000000000000";
    }

    public static string GetMac64()
    {
        return Base64.encode(GetMacStr());
    }

    /// <summary>
    /// Seconds since 1970-01-01 UTC.
    /// </summary>
    public static long GetUTCTime()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public static int DoubleToInt(double value)
    {
        return (int)Math.Round(value, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// value with leading zeros to at least digits digits: (7, 3) gives "007".
    /// </summary>
    public static string IntToString(int value, int digits)
    {
        return value.ToString("D" + digits);
    }

    public static string GetIconString(int icon)
    {
        return "Icon_" + IntToString(icon, 4);
    }

    /// <summary>
    /// NGUI colour markup: ("abc", "ff8000") gives "[ff8000]abc[-]".
    /// </summary>
    public static string SetColor(string str, string color)
    {
        return "[" + color + "]" + str + "[-]";
    }

    /// <summary>
    /// Puts the look of type on a button's background; gray marks the button as not usable now.
    /// </summary>
    public static void SetBtnSprite(UISprite sprite, EBTN_TYPE type, bool gray = false)
    {
        sprite.spriteName = btnSprites[(int)type] + (gray ? "_Gray" : string.Empty);
    }

    /// <summary>
    /// Remaining seconds as format fields of two digits, the first taking the rest:
    /// (3725, 3) gives "01:02:05", (3725, 2) gives "62:05".
    /// </summary>
    public string SetLastTimeShow(int seconds, int format)
    {
        string str = string.Empty;
        for (int i = 1; i < format; i++)
        {
            str = ":" + IntToString(seconds % 60, 2) + str;
            seconds /= 60;
        }
        return IntToString(seconds, 2) + str;
    }

    public string GetHeadIcon(int head)
    {
        return "Head_" + IntToString(head, 3);
    }

    public string GetCampIcon(int camp)
    {
        return "Camp_" + camp;
    }

    /// <summary>
    /// The server's clock (GameApp.ServerTime, ms since 1970) as a UTC time.
    /// </summary>
    public static DateTime GetServerUTCTime()
    {
        return DateTimeOffset.FromUnixTimeMilliseconds((long)UnitySingleton<GameApp>.Instance.ServerTime).UtcDateTime;
    }

    /// <summary>
    /// An activity's state at server time: ACTIVITIESSTATUS_2 while a start of it plus LastTime
    /// seconds covers now, else ACTIVITIESSTATUS_1. type 1 keeps each start to its weekday
    /// (TimeInfo.Week); any other type repeats the start times every day.
    /// </summary>
    public int BInTime(ActiveInfo act, int type)
    {
        DateTime now = GetServerUTCTime();
        foreach (TimeInfo t in act.time.timeinfo)
        {
            int daysAgo = type == 1 ? ((int)now.DayOfWeek - t.Week + 7) % 7 : 0;
            DateTime start = now.Date.AddDays(-daysAgo).AddHours(t.Hour).AddMinutes(t.Min);
            if (now >= start && now < start.AddSeconds(act.LastTime))
            {
                return (int)ACTIVITIESSTATUS.ACTIVITIESSTATUS_2;
            }
        }
        return (int)ACTIVITIESSTATUS.ACTIVITIESSTATUS_1;
    }

    /// <summary>
    /// The mark after a quest's target text: nothing while it runs, a green "done" or a red
    /// "failed".
    /// </summary>
    public string GetQuestStateStr(EQuestState state)
    {
        switch (state)
        {
            case EQuestState.QUESTSTATE_DONE:
                return SetColor("(" + UnitySingleton<DataManager>.Instance.GetString(180001) + ")", "00ff00");
            case EQuestState.QUESTSTATE_FAILED:
                return SetColor("(" + UnitySingleton<DataManager>.Instance.GetString(180002) + ")", "ff0000");
            default:
                return string.Empty;
        }
    }
}
