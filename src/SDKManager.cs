/*
 * Connects the Unity game to an Android-side SDK and to HTTP login services. Outgoing requests go
 * through the UnityToAndroid overloads on the cached current activity. The string-parameter
 * handlers, which their comments describe as SDK returns, update login and init state and finally
 * start NetManager.LoginLoginServer. The account flow posts a signed form, exchanges the returned
 * access token through SendToken, and logs into the game server with the user id and key from that
 * reply. Awake must run before anything else: it sets the singleton, the platform IDs and the Java
 * handles that every static call relies on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Steps of the popup sequence: popCreate moves Succeed to PopView, popView moves it to PopNotice,
/// and popNotice returns it to Succeed before the server login.
/// </summary>
public enum KAKAO_LOGIN_STATE
{
    Succeed = 0,
    PopView = 1,
    PopNotice = 2,
}

public class SDKManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so Instance returns null until this component has woken.
    /// </summary>
    private static SDKManager instance;
    /// <summary>
    /// Cached Java handles shared by all UnityToAndroid overloads; each overload rebuilds them if
    /// they are still null.
    /// </summary>
    static AndroidJavaClass jc;
    static AndroidJavaObject jo;
    /// <summary>
    /// Sent as the second initSDK field and as gid in GetAgent, and included in its signature.
    /// </summary>
    public static uint GameID = 21;
    public static string AppID = "com.test.lzsh";

    //0-代表无sdk 
    public static uint PlatformID ;
    /// <summary>
    /// Awake sets this; it is sent as the third initSDK field, as the game_id form field, as cno in
    /// the agent string, and inside the LoginDK signature.
    /// </summary>
    public static int OtherPlatformID ;
    
    public static string ChannelID = string.Empty;
   
    /// <summary>
    /// split_title separates the method name from the payload in the two-argument UnityToAndroid;
    /// split_column separates fields in arrToStr and strToArr.
    /// </summary>
    public static char split_title = '@';
    public static char split_column = '|';

    public SDK_STATE sdkstate = SDK_STATE.NoInit;//sdk连接状态
    public KAKAO_LOGIN_STATE kakao_state = KAKAO_LOGIN_STATE.Succeed;//kakao 登录状态
    /// <summary>
    /// Set from the third field of Android_login, set to 1 by the "Unregister" reply and reset to 0
    /// by "UnregisterCancel".
    /// </summary>
    public int kakao_register = 0;//游戏注册状态
    public bool kakao_canExit;
    private bool initOver = false;//sdk初始化状态
    /// <summary>
    /// Only read in popCreate; while it is true, a "succeed" reply there is ignored.
    /// </summary>
    bool bshow = false;
    
    void Awake()
    {
        instance = this;
        // Keeps the object alive across scene loads, so the singleton and the handlers stay
        // available after scene changes.
        DontDestroyOnLoad(this);
        //设置渠道
        PlatformID =  5007;
        OtherPlatformID = 1480;
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

    }
    //sdkmanger单例
    public static SDKManager Instance
    {
    	get{ return instance;}
    }

    /// <summary>
    /// Joins with split_column and adds no trailing separator, e.g. {"5007","21","1480"} gives
    /// "5007|21|1480"; an empty array gives an empty string. A field that contains '|' will not
    /// split back the same way.
    /// </summary>
    public string arrToStr(string[] str)
    {
        string result = string.Empty;
        for (int i = 0; i < str.Length; i++)
        {
            if (i == str.Length - 1)
            {
                result += str[i];
            }
            else
            {
                result += str[i] + split_column;
            }
        }
        return result;
    }

    /// <summary>
    /// Inverse of arrToStr; Split keeps empty fields, so "a||b" yields three entries, and a null
    /// input throws.
    /// </summary>
    public string[] strToArr(string str)
    {
        string[] a = str.Split(split_column);
        return a;
    }

    /// <summary>
    /// 发送数据给Android SDK
    /// </summary>
    /// <param name="methodName">方法名</param>
    /// <param name="param">参数</param>
    public static void UnityToAndroid(string methodName,string param)
    {
        // Lazy setup for calls made before Awake has run.
        if (jc == null)
            jc = jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jo == null)
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        // Packs the call as "name@payload", e.g. "initSDK@5007|21|1480", and hands it to the
        // single Java entry point unityToSDK.
        string totalParam=methodName + split_title + param;
        Debug.LogError("++++++++++++++++++      " + totalParam);
        jo.Call("unityToSDK",totalParam);
    }

     /// <summary>
    /// 发送数据给android SDK
    /// </summary>
    /// <param name="methodName">方法名</param>
    public static void UnityToAndroid(string methodName)
    {
            if (jc == null)
                jc = jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jo == null)
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            // This overload calls the Java method named methodName directly with no arguments; an
            // empty name sends nothing and a null name throws.
            if(!methodName.Equals(string.Empty))
            { 
                jo.Call(methodName);
            }
            
    }

    /// <summary>
    /// 发送数据给Android SDK
    /// </summary>
    /// <param name="methodName">方法名</param>
    /// <param name="param">参数</param>
    public static void UnityToAndroid(string methodName, string param,int type)
    {
            if (jc == null)
                jc = jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jo == null)
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            // Calls methodName directly with param as its one argument instead of going through
            // unityToSDK; the int argument only selects this overload.
            if (!methodName.Equals(string.Empty))
            {
                jo.Call(methodName, param);
            }
    }
    
    /// <summary>
    /// Android SDK登录数据传回
    /// </summary>
    /// <param name="param"></param>
    public void Android_login(string param)
    {
        // Two fields (name, password) log into the game server at once. Three fields also store
        // the register flag, start the popView step and save the id under "kakaoID"; the server
        // login then waits for popNotice. Any other field count is ignored, and a non-numeric
        // third field throws in int.Parse.
        string[] arr = strToArr(param);
        if (arr.Length==2)
        {
            //name pwd
            UnitySingleton<GameApp>.Instance.UserID=arr[0];
            UnitySingleton<GameApp>.Instance.PassWord = arr[1];
            StartCoroutine(UnitySingleton<NetManager>.Instance.LoginLoginServer(UnitySingleton<GameApp>.Instance.UserID, UnitySingleton<GameApp>.Instance.PassWord, 1));
        }

        if (arr.Length == 3)
        {
            //name pwd register
            UnitySingleton<GameApp>.Instance.UserID = arr[0];
            UnitySingleton<GameApp>.Instance.PassWord = arr[1];
            this.kakao_register=int.Parse(arr[2]);

            UnityToAndroid(U2SMESSAGE.kakao_popView.ToString(),"end");
            LocalSetting.SetString("kakaoID", UnitySingleton<GameApp>.Instance.UserID);
        }
    }
    /// <summary>
    /// android SDK退出
    /// </summary>
    /// <param name="str"></param>
    public void Logout(string str)
    {
        Helper.Log("Logout");
        // An SDK logout takes the same path as every other logoff.
        LoginOff();
    }

    /// <summary>
    /// SDK初始化成功
    /// </summary>
    /// <param name="str"></param>
    public void InitSucceed(string str)
    {
    }

    public void KakaoRegister(string str)
    {
        // Both "logout" and "Unregister" close all UI and return to login, and "Unregister" also
        // marks kakao_register. "UnregisterCancel" only clears the flag, and any other string is
        // ignored.
        switch (str)
        {
            case "logout":
                UnitySingleton<UIManager>.Instance.HideAll();
                UnitySingleton<GameApp>.Instance.ReturnLogin();
                break;
            case "Unregister":
                kakao_register = 1;
                UnitySingleton<UIManager>.Instance.HideAll();
                UnitySingleton<GameApp>.Instance.ReturnLogin();
                break;
            case "UnregisterCancel":
                kakao_register = 0;
                break;
        }
    }

    public void Android_pay(string orderNo)
    {
    }
    /// <summary>
    /// //进行popview循环等待
    /// </summary>
    /// <param name="str"></param>
    public void popCreate(string str)
    {
        // First link of the chain. Its "succeed" asks the SDK for the view step, popView's
        // "succeed" asks for the notice step, and popNotice's "succeed" asks for the friends list
        // and logs in with the stored UserID and PassWord.
        if (str.Equals("succeed")&&!bshow)
        {
            UnityToAndroid(U2SMESSAGE.kakao_popView.ToString(),"end");
            kakao_state = KAKAO_LOGIN_STATE.PopView;
        }
    }
    /// <summary>
    /// //进入notice循环等待
    /// </summary>
    /// <param name="str"></param>
    public void popView(string str)
    {
        if (str.Equals("succeed"))
        {
            kakao_state = KAKAO_LOGIN_STATE.PopNotice;
            UnityToAndroid(U2SMESSAGE.kakao_popNotice.ToString(), "end");
        }
    }

    /// <summary>
    /// //退出等有返回
    /// </summary>
    /// <param name="str"></param>
    public void popNotice(string str)
    {
        if (str.Equals("succeed"))
        {
            kakao_state = KAKAO_LOGIN_STATE.Succeed;
            UnityToAndroid(U2SMESSAGE.kakao_friendslist.ToString());
            // Reuses the credentials saved earlier by Android_login, so that call must have
            // arrived first.
            StartCoroutine(UnitySingleton<NetManager>.Instance.LoginLoginServer(UnitySingleton<GameApp>.Instance.UserID, UnitySingleton<GameApp>.Instance.PassWord, 1));
        }
    }
    /// <summary>
    /// kakao好友列表获取
    /// </summary>
    /// <param name="jsonstr"></param>
    public void kakao_FriendsList(string jsonstr)
    {
        // Strips every backslash before decoding, so escaped quotes become plain ones; backslashes
        // inside values are lost as well.
        jsonstr = jsonstr.Replace(@"\", string.Empty);
        Helper.Log(jsonstr);
        Hashtable hashlist = MyJson.jsonDecode(jsonstr) as Hashtable;
        // Clearing all three collections makes each call replace the previous friends data instead
        // of adding to it.
        kakaofriends_in.Clear();
        kakaofriends_out.Clear();
        kakaofriends.Clear();
        if (hashlist!=null)
        {
            foreach (string key in hashlist.Keys)
            {
                string str = hashlist[key].ToString();
                if (key.Equals("friends_info"))
                {
                    ArrayList array = (ArrayList)hashlist[key];
                    // Both sections append to kakaofriends, so i continues after the entries
                    // already added. For example, with 3 friends_info entries already stored and 2
                    // app_friends_info entries, i runs 3..4 while reading array[0..1]. Which
                    // section comes first depends on the hashtable's key order.
                    int count = kakaofriends.Count;
                    for (int i = count; i < array.Count + count; i++)
                    {
                        this.kakaofriends.Add(new Kakao_FriendsInfo());
                        Hashtable ht = (Hashtable)array[i - count];
                        foreach (string idkey in ht.Keys)
                        {
                            string val = ht[idkey].ToString();
                            if (idkey.Equals("user_id"))
                            {
                                kakaofriends[i].kakao_id = val;
                            }
                            else if (idkey.Equals("account_id"))
                            {
                                // uint.Parse throws if account_id is not a plain non-negative
                                // number, and bool.Parse below accepts only "true" or "false" in
                                // any letter case.
                                kakaofriends[i].user_id = uint.Parse(val);
                            }
                            else if(idkey.Equals("nickname"))
                            {
                                kakaofriends[i].nickname = val; 			
                            }
                            else if (idkey.Equals("friend_nickname"))
                            {
                                kakaofriends[i].friend_nickname = val; 			
                            }
                            else if (idkey.Equals("image_url"))
                            {
                                kakaofriends[i].profile_image_url = val;
                            }
                            else if (idkey.Equals("message_blocked"))
                            {
                                kakaofriends[i].message_blocked = bool.Parse(val);
                            }
                            else if (idkey.Equals("hashed_talk_user_id"))
                            {
                                kakaofriends[i].hashed_talk_user_id = val;
                            }
                        }
                        // Keyed by the kakao_id copied from "user_id"; a later entry with the same
                        // id replaces the earlier one.
                        string indexkey = kakaofriends[i].kakao_id;
                        if (kakaofriends_out.ContainsKey(indexkey)==false)
                        {
                            this.kakaofriends_out.Add(indexkey, new Kakao_FriendsInfo());
                            // The placeholder added above is replaced at once, so the dictionary
                            // holds the same object as the list entry.
                            kakaofriends_out[indexkey] = kakaofriends[i];
                        }
                        else
                        {
                            kakaofriends_out[indexkey] = kakaofriends[i];
                        }
                    }
                }
                else if (key.Equals("app_friends_info"))
                {
                    ArrayList array = (ArrayList)hashlist[key];
                    int count = kakaofriends.Count;
                    for (int i = count; i < array.Count + count; i++)
                    {
                        kakaofriends.Add(new Kakao_FriendsInfo());
                        Hashtable ht = (Hashtable)array[i - count];
                        foreach (string idkey in ht.Keys)
                        {
                            string val = ht[idkey].ToString();
                            if (idkey.Equals("user_id"))
                            {
                                kakaofriends[i].kakao_id = val;
                            }
                            else if (idkey.Equals("account_id"))
                            {
                                kakaofriends[i].user_id = uint.Parse(val);
                            }
                            else if (idkey.Equals("nickname"))
                            {
                                kakaofriends[i].nickname = val;
                            }
                            else if (idkey.Equals("friend_nickname"))
                            {
                                kakaofriends[i].friend_nickname = val;
                            }
                            else if (idkey.Equals("image_url"))
                            {
                                kakaofriends[i].profile_image_url = val;
                            }
                            else if (idkey.Equals("message_blocked"))
                            {
                                kakaofriends[i].message_blocked = bool.Parse(val);
                            }
                            else if (idkey.Equals("hashed_talk_user_id"))
                            {
                                kakaofriends[i].hashed_talk_user_id = val;
                            }
                        }
                        // The app friends are keyed by the numeric account id instead; duplicates
                        // again keep the last entry.
                        uint indexkey = kakaofriends[i].user_id;
                        if (kakaofriends_in.ContainsKey(indexkey)==false)
                        {
                            kakaofriends_in.Add(indexkey, new Kakao_FriendsInfo());
                            kakaofriends_in[indexkey] = kakaofriends[i];
                        }
                        else
                        {
                            kakaofriends_in[indexkey] = kakaofriends[i];
                        }
                    }
                }
            }
        }
    }
    //kakao 用到的列表
    public List<Kakao_FriendsInfo> kakaofriends = new List<Kakao_FriendsInfo>();
    //kakao 游戏内好友
    public Dictionary<uint, Kakao_FriendsInfo> kakaofriends_in = new Dictionary<uint, Kakao_FriendsInfo>();
    //kakao装载字典按游戏外用户id
    public Dictionary<string, Kakao_FriendsInfo> kakaofriends_out = new Dictionary<string, Kakao_FriendsInfo>();

   
    public static bool NoPlatform()
    {
        // Awake sets PlatformID to 5007, so this is false after Awake unless the value is changed
        // later.
        return PlatformID == 0;
    }

    public static bool IsDkOlatform()
    {
        // Always returns false.
        return false;
    }

    IEnumerator _InitSDK()
    {
        // Polls initOver every 0.1 s up to 60 times, about six seconds, then logs the state.
        // InitSDK sets initOver before it starts this coroutine, so the first check leaves the
        // loop.
        int i = 0;
        while (i < 60)
        {

            if (SDKManager.Instance.initOver)
                break;
            yield return new WaitForSeconds(0.1f);
            ++i;
        }
        Helper.Log(PlatformID + " Init sdk : " + this.sdkstate);
    }

    /// <summary>
    /// 初始化sdk
    /// </summary>
    /// 
    public void InitSDK()
    {

        // Only the first call initialises; EnterGame still runs on every call.
        if (!initOver)
        {
            sdkstate = SDK_STATE.Initing;
            if (PlatformID != 0)
            {
                initOver = true;
                Init_SKD();
                StartCoroutine(_InitSDK());
            }
            else
            {
                initOver = true;
            }
        }

        UIGameStart.Instance.EnterGame();
    }

    /// <summary>
    /// 平台SDK初始化回调
    /// </summary>
    /// <param name="state"></param>
    public void OnInitSDK(string state)
    {
        // Any reply other than "success" counts as InitFail, and initOver is set either way.
        sdkstate = state == "success" ? SDK_STATE.InitSucceed : SDK_STATE.InitFail;
        initOver = true;
        if (NoPlatform())
        {
        }
        else if (SDKManager.PlatformID == 5002)//多酷
        {
        }
    }

    void Init_SKD()
    {
        // With no platform, success is reported locally without contacting the SDK.
        if (NoPlatform())
        {
            SDKManager.Instance.OnInitSDK("success");
            return;
        }

        // With no network nothing is sent, so sdkstate stays Initing unless OnInitSDK is called
        // later.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            string[] strs = new string[] { PlatformID.ToString(), GameID.ToString(), OtherPlatformID.ToString() };
            Helper.Log(strs);
            UnityToAndroid(U2SMESSAGE.initSDK.ToString(), arrToStr(strs));

        }
    }

    public static void ShowLoginUI()
    {
    }

    /// <summary>
    /// 登录SDK
    /// </summary>
    /// <param name="userid"></param>
    /// <param name="password"></param>
    /// <param name="bregister"></param>
    public void LoginDK(string userid, string password, bool bregister)
    {
        // An empty user id or password shows tip 100456 and sends nothing.
        if(string.IsNullOrEmpty(userid) || string.IsNullOrEmpty(password))
        {
            UnitySingleton<UIManager>.Instance.CreateTip(true, 100456);
            return;
        }

        WWWForm form = new WWWForm();
        form.AddField("client_id", "YOUR_DUOKU_CLIENT_ID");
        form.AddField("game_id", OtherPlatformID);
        form.AddField("Aid", string.Empty);
        form.AddField("user_name", userid); 

        string pwd = string.Empty;
        // Login sends the password encoded with a key, and registration sends it unchanged; the
        // signature below must use the same value.
        if(!bregister)
            pwd = Helper.EncodeForDuoku(password, "YOUR_DUOKU_PASSWORD_KEY");
        else
            pwd=password;
        form.AddField("user_pwd", pwd);

        // The signature is the MD5 of client id, OtherPlatformID, user name, sent password and
        // client secret joined with no separators. The server has to rebuild it in this order.
        string str = "YOUR_DUOKU_CLIENT_ID" + OtherPlatformID.ToString() + userid + pwd + "YOUR_DUOKU_CLIENT_SECRET";
        string encode = Helper.MD5(str); 
        form.AddField("client_secret", encode);

        if (bregister)
        {
            // Registration details are kept on GameApp so the login UI can pick up the new account
            // after the reply.
            UnitySingleton<GameApp>.Instance.nowIsReg = true;
            UnitySingleton<GameApp>.Instance.regAcc = userid;
            UnitySingleton<GameApp>.Instance.regPW = password;
        }

        StartCoroutine(_DKSendToken(form, bregister));
    }

    IEnumerator _DKSendToken(WWWForm form, bool bregister)
    {
        string url = string.Empty;


        UnitySingleton<UIManager>.Instance.ShowServerWait(true, 0);

        // The same form goes to the register endpoint or the login endpoint, chosen by bregister.
        if(bregister)
            url = "https://api.m.duoku.com/openapi/client/register";
        else
            url = "https://sdk.m.duoku.com/openapi/client/login";
        WWW _www = new WWW(url, form);
        yield return _www;
        // A transport error clears the registration flag and ends the attempt.
        if (_www.error != null)
        {
            Helper.LogError("Post error " + _www.error);
            UnitySingleton<GameApp>.Instance.nowIsReg = false;
            yield break;
        }
        Hashtable GetMsg = MyJson.jsonDecode(_www.text) as Hashtable;

        // The raw text is searched for the token name, and the value is then read from the decoded
        // table and passed to SendToken with user id 0.
        if (_www.text.IndexOf("access_token") != -1)
        {
            if(bregister)
            {
                UnitySingleton<UIManager>.Instance.SetLoginIDByRegister();
            }
            string str_token = GetMsg["access_token"] as string;
            SendToken(str_token, 0);
        }
        else if (_www.text.IndexOf("error_code") != -1)
        {
            int strid;
            // A numeric error code becomes tip 190000 plus the code, e.g. code 3 shows tip 190003.
            if (int.TryParse(GetMsg["error_code"] as string, out strid))
            {
                UnitySingleton<GameApp>.Instance.nowIsReg = false;
                UnitySingleton<UIManager>.Instance.ShowServerWait(false);
                UnitySingleton<UIManager>.Instance.CreateTip(true, 190000 + strid);
            }
        }
    }

    public static void ShowCenterUI()
    {
    }

    public static void LoginOff()
    {
        // Clears the login flag, then closes the UI and returns to login outside the login scene,
        // or shows login UI type 0 inside it. The network connection is closed in every case.
        bLogin = false;
        //如果不是登录请求界面
        if (!UnitySingleton<UIManager>.Instance.IsLoginUI)
        {
            if (!UnitySingleton<UIManager>.Instance.IsLoginScene)//不是登录场景
            {
                UnitySingleton<UIManager>.Instance.HideAll();
                UnitySingleton<GameApp>.Instance.ReturnLogin();
            }
            else//登录场景，打开登录界面
            {
                UnitySingleton<UIManager>.Instance.ShowLoginUIByType(0);
            }
        }
        UnitySingleton<NetManager>.Instance.Quit();
    }

    public static void Quit()
    {
        // Quitting is the same as logging off.
        LoginOff();
    }

    public void SendToken(string token, long userid)
    {
        WWWForm form = new WWWForm();
        form.AddField("app", "platssdk.login");
        form.AddField("plat_token", token);

        // Custom headers are added to the form's own header table, and that table and the body
        // bytes are posted together.
        Hashtable header = form.headers;
        header.Add("DwSdk-Head", "1732");
        string param = GetAgent(userid);
        header.Add("DwSdk-Agent", param);

        byte[] data = form.data;

        StartCoroutine(_SendToken(data, header));
    }

    IEnumerator _SendToken(byte[] data, Hashtable header)
    {
        UnitySingleton<UIManager>.Instance.ShowServerWait(true, 0);
        string url = "https://api.apps.1732.com/sdk/ios.php";
        WWW _www = new WWW(url, data, header);
        yield return _www;
        if (_www.error != null)
        {
            UnitySingleton<UIManager>.Instance.ShowServerWait(false);
            Helper.LogError("Post error " + _www.error);
            yield break;
        }
        // Reply fields are separated by "{'}", which becomes '&' before splitting. "a{'}123{'}xyz"
        // gives three parts: the second becomes UserID and the third is passed as the password.
        // Any other count is treated as failure without a message.
        string strtext = _www.text.Replace("{'}", "&");
        string[] str = strtext.Split(new char[] { '&' });
        //登录成功
        if (str.Length==3)
        {
            UnitySingleton<GameApp>.Instance.UserID = str[1];
            UnitySingleton<GameApp>.Instance.bFastLogin = false;
            UnitySingleton<GameApp>.Instance.CurNetType = 0;
            StartCoroutine(UnitySingleton<NetManager>.Instance.LoginLoginServer(UnitySingleton<GameApp>.Instance.UserID, str[2], 1));
            TestLog.Log("Send Login message userid " + UnitySingleton<GameApp>.Instance.UserID);
            
        }
    }

   

    string GetAgent(long userid)
    {
        string key = "YOUR_SDK_SIGN_KEY";
        // The agent string holds ver, sid, gid, type, apkver, device MAC, user id, cno, time and
        // sign, all separated by "{'}".
        StringBuilder sb_param = new StringBuilder();
        string sep = "{'}";
        string sepp = "|";
        sb_param.Append("1"); sb_param.Append(sep);//ver
        sb_param.Append(SDKManager.PlatformID.ToString()); sb_param.Append(sep);//sid
        sb_param.Append(SDKManager.GameID.ToString()); sb_param.Append(sep);//gid
        sb_param.Append("1"); sb_param.Append(sep);//type
        sb_param.Append("1.0");sb_param.Append(sep);//apkver
        sb_param.Append(Helper.GetMac64()); sb_param.Append(sep);//dver
        sb_param.Append(userid); sb_param.Append(sep);//user_id
        sb_param.Append(OtherPlatformID);//cno
        string time = Helper.GetUTCTime().ToString();
        // Only part of the fields is signed: the lowercase MD5 of
        // "1|PlatformID|GameID|mac|userid|time|key", e.g. "1|5007|21|<mac>|0|<time>|<key>". type,
        // apkver and cno are not signed, and both GetMac64 calls must return the same value.
        string token = (Helper.MD5("1" + sepp + SDKManager.PlatformID + sepp + SDKManager.GameID + sepp + Helper.GetMac64() + sepp + userid + sepp + time + sepp + key)).ToLower();
        sb_param.Append(sep); sb_param.Append(time);//time
        sb_param.Append(sep); sb_param.Append(token); //sign
        return sb_param.ToString();
    }

    public void GetPayInfo(int CostNum)
    {
        WWWForm form = new WWWForm();
        form.AddField("app", "platssdk.order.new");
        form.AddField("serv", UnitySingleton<GameApp>.Instance.CurChoseServerId);
        form.AddField("uname", "");
        form.AddField("money", CostNum.ToString());

        Hashtable header = form.headers;
        header.Add("DwSdk-Head", "1732");
        long userid = 0;
        // TryParse leaves userid at 0 when UserID is not numeric, so the agent is then built for
        // user 0.
        if (long.TryParse(UnitySingleton<GameApp>.Instance.UserID, out userid))
        {
            header.Add("DwSdk-Agent", GetAgent(userid));
        }
        else
        {
            header.Add("DwSdk-Agent", GetAgent(userid));
        }
        byte[] data = form.data;

        StartCoroutine(GetOrderId(data, header, CostNum));
    }

    IEnumerator GetOrderId(byte[] data, Hashtable header,int CostNum)
    {
        UnitySingleton<UIManager>.Instance.ShowServerWait(true, 0);
        string url = "https://api.apps.1732.com/sdk/ios.php";
        WWW _www = new WWW(url, data, header);
        yield return _www;
        if (_www.error != null)
        {
            UnitySingleton<UIManager>.Instance.ShowServerWait(false);
            
            Helper.LogError("Post error " + _www.error);
            yield break;
        }
        // The order reply is only logged after the same separator swap; nothing is taken from it.
        string strtext = _www.text.Replace("{'}", "&");
        TestLog.Log(strtext);
        UnitySingleton<UIManager>.Instance.ShowServerWait(false);
    }

    void SDK_LoginCallBack(string paramNoti)
    {
        TestLog.Log("LoginCallBack " + paramNoti);
    }

    void SDK_TokenOrSessionID(string paramNoti)
    {
        // Token or session notices are ignored unless bLogin is set.
        if (!bLogin)
            return;
        LoginOff();
    }

    void SDK_LoginOut(string str)
    {
        LoginOff();
    }

    void SDK_InitOver(string msg)
    {
		// SDK init completion enters the game, the same step InitSDK ends with.
		UIGameStart.Instance.EnterGame();
    }

    void SDKPayCallBack(string paramNoti)
    {
        // A pay result only hides the wait indicator and logs the payload.
        UnitySingleton<UIManager>.Instance.ShowServerWait(false);
        TestLog.Log("PayCallBack  paramNoti  " + paramNoti);
    }

    /// <summary>
    /// Cleared by LoginOff and checked by SDK_TokenOrSessionID.
    /// </summary>
    private static bool bLogin = false;

    private static Dictionary<string, int> ix = new Dictionary<string, int>();

    public class FriendsInfo
    {

    }
}
