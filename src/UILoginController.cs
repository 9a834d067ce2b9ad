/*
 * Hosts the login scene's panels (login, server list, role creation, enter game, register, find
 * key, recommend) and switches between them by a numeric type in ShowByType. Start looks the
 * panels up, shows the login panel, then loads the remembered accounts, which must follow the
 * lookup because UILogin.LoadKey uses that panel's widgets. Clicks route through OnButtonClick to
 * panel changes, game-server requests or a logout, and role deletion goes through a confirmation
 * tip answered in OnMessageBox. Entering the character or creation panels swaps the login camera
 * object for the character display object, and Hide swaps them back.
 */
using Protocol;
using Network;
using System;
using UnityEngine;
    public class UILoginController : UIWindow
    {

        public UICreatRole uiCreat;

        public UILogin uiLogin;

        public UIFindKey uiFind;

        public UILoginServer uiServer;
        public UIReg uiReg;
        public UIEnterGame uiEnterGame;

        public UIRecommend uiRecommend;

        private SpinWithMouse spinMouse;
        private GameObject objSelcectCharacter;
        private GameObject objLogin;
        /// <summary>
        /// Remembered accounts read from LocalSetting and shared with uiLogin by LoadRember.
        /// </summary>
        public RemberK rKey;
        /// <summary>
        /// Stored info for the current account, looked up after LoadKey has set GameApp.CurUseAcc.
        /// </summary>
        public RKeyList userinfo;

        GameObject ShowEnqueue;
        UILabel LabelNum;
        /// <summary>
        /// Last type passed to ShowByType, 0 for login through 6 for recommend; an int field, so it
        /// starts at 0.
        /// </summary>
        int CurShowType;
        void Start()
        {
            InitConpnent();
            Show();

            LoadRember();
            // With music closed in the system settings, each AudioSource on the Camera child is
            // muted by setting its volume to zero.
            if (LocalSetting.SysSetting.CloseMusic == true)
            {
                AudioSource[] audioSources = transform.FindChild("Camera").GetComponents<AudioSource>();
                for (int i = 0; i < audioSources.Length; i++)
                {
                    audioSources[i].volume = 0.0f;
                }
            }
        }


        /// <summary>
        /// LoadKey must run before the lookup because it sets GameApp.CurUseAcc from the Last
        /// entry; SDK platforms other than the Dk one look up by GameApp.UserID instead.
        /// </summary>
        void LoadRember()
        {
            rKey = new RemberK();
            rKey = LocalSetting.GetRembersConfig();
            uiLogin.LoadKey(rKey);
            userinfo = new RKeyList();
            if (SDKManager.NoPlatform() || SDKManager.IsDkOlatform())
            {
                userinfo = LocalSetting.GetUserInfo(UnitySingleton<GameApp>.Instance.CurUseAcc);
            }
            else
            {
                userinfo = LocalSetting.GetSDKKey(UnitySingleton<GameApp>.Instance.UserID);
            }
        }

        void InitConpnent()
        {
            Transform parentUI = transform.Find("Camera/Anchor/Panel/LoginPanel");

            uiCreat = parentUI.FindChild("CreatRoleUI").GetComponent<UICreatRole>();
            uiLogin = parentUI.FindChild("Login").GetComponent<UILogin>();
            uiReg = parentUI.FindChild("RegAccount").GetComponent<UIReg>();
            uiServer = parentUI.FindChild("ServerUI").GetComponent<UILoginServer>();
            uiFind = parentUI.FindChild("FindTheKey").GetComponent<UIFindKey>();
            uiEnterGame = parentUI.FindChild("EnterGameUI").GetComponent<UIEnterGame>();
            spinMouse = parentUI.FindChild("Role").GetComponent<SpinWithMouse>();
            // The character display object is the first child of the scene object named Creat; it
            // and LoginCamera are found by name across the scene, so both must exist there.
            objSelcectCharacter = GameObject.Find("Creat");
            objSelcectCharacter = objSelcectCharacter.transform.GetChild(0).gameObject;
            objLogin = GameObject.Find("LoginCamera");
            uiRecommend = parentUI.FindChild("UIRecommend").GetComponent<UIRecommend>();

            // Both panels are initialised here so their widgets exist before Show and LoadKey use
            // them.
            uiCreat.InitCompnent();
            uiLogin.InitCompnent();
            ShowEnqueue = parentUI.FindChild("ShowEnqueue").gameObject;
            LabelNum = ShowEnqueue.transform.FindChild("LabelNum").GetComponent<UILabel>();

        }
        public void ChangeOcc(byte occ)
        {
            if (null != uiCreat)
            {
                uiCreat.SetOcc(occ);
            }
        }
        public void ChangeModel()
        {
            if (null != uiCreat)
            {
                uiCreat.ChangeModel();
            }
        }

        public void SetSpinTransform(Transform target)
        {
            spinMouse.target = target;
        }

        public override void Show()
        {
            // Hiding every panel first leaves only the login panel visible.
            Hide();
            uiLogin.Show();

        }

        /// <summary>
        /// Types: 0 login (and reload of remembered accounts), 1 server list, 2 enter game, 3 role
        /// creation, 4 register, 5 find key, 6 recommend; any other value hides everything while
        /// still being stored in CurShowType.
        /// </summary>
        public void ShowByType(int type)
        {
            if (type != 0)
                UnitySingleton<UIManager>.Instance.IsLoginUI = false;
            // Asking for the enter-game panel while the creation panel is up does not switch
            // panels: the main user is selected on the game server, the wait indicator shown, and
            // CurShowType stays 3.
            if (CurShowType == 3 && type == 2)
            {
                LoginServer();
                UnitySingleton<UIManager>.Instance.ShowServerWait();
                return;
            }

            CurShowType = type;
            // Hide re-enables the login camera object, so cases 2 and 3 must disable it again
            // after this call.
            Hide();
            switch (type)
            {
                case 0:
                    uiLogin.Show();
                    LoadRember();
                    break;

                case 1:
                    uiServer.Show();
                    break;

                case 2:
                    CloseEnqueue();
                    objLogin.SetActive(false);
                    objSelcectCharacter.SetActive(true);
                    uiEnterGame.Show();
                    break;

                case 3:
                    CloseEnqueue();
                    objLogin.SetActive(false);
                    objSelcectCharacter.SetActive(true);
                    uiCreat.Show();
                    break;

                case 4:
                    uiReg.Show();
                    break;
                    
                case 5:
                    uiFind.Show();
                    break;
                case 6:
                    uiRecommend.Show();
                    break;
            }
        }


        public int GetCurShowType()
        {
            return CurShowType;
        }

        public override void Hide()
        {
            // The character object is toggled only when the login camera object was found.
            if (null != objLogin)
            {
                objSelcectCharacter.SetActive(false);
                objLogin.SetActive(true);
            }


            uiCreat.Hide();

            uiLogin.Hide();

            uiServer.Hide();
            uiReg.Hide();

            uiFind.Hide();

            uiEnterGame.Hide();
            uiRecommend.Hide();


        }




        public override void OnUIEvent(String name, EUIEvent envent)
        {
            switch (envent)
            {
                case EUIEvent.OnClick:
                    OnButtonClick(name);
                    break;
                case EUIEvent.OnDoubleClick:
                    break;
            }
        }

        public void OnButtonClick(String name)
        {
            switch (name)
            {
                case "btn_Fogot":
                    ShowByType(5);
                    break;

                case "btn_Reg":
                    ShowByType(4);

                    break;

                case "Btn_EnterGame":
                    LoginServer();
                    UnitySingleton<UIManager>.Instance.ShowServerWait(true,4);
                    break;

                // Both branches log out the same way, closing the network and showing the login
                // screen.
                case "Btn_Return":

                    if (SDKManager.NoPlatform())
                    {
                        LoginOut();
                    }
                    else
                    {
                        LoginOut();
                    }
                    break;


                // No deletion is offered when the main user ID is 0; otherwise tip 100291 asks for
                // confirmation with this controller as handler, and OnMessageBox sends the delete.
                case "Btn_DeltRole":
                    if (UnitySingleton<PlayerManager>.Instance.GetMainUserID() == 0)
                        break;
                    UnitySingleton<UIManager>.Instance.CreateTip(false, 100291, this);
                    break;

                // The game-server connection is closed before returning to the server list.
                case "sp_server":
                    UnitySingleton<NetManager>.Instance.GetGameNet().Quit();
                    ShowByType(1);
                    break;

                case "Btn_ReturnServerList":
                    UnitySingleton<NetManager>.Instance.GetGameNet().Quit();
                    ShowByType(1);
                    break;
                case "Btn_Canel":
                    CloseEnqueueUI();
                    break;

                    case "btn_RegReturn":
                    ShowByType(0);
                    break;
                    case "btn_Account_Reg":
                    ShowByType(4);
                    break;
            }


        }

        public override void OnMessageBox(int index, EBtnType btnType)
        {

            switch (btnType)
            {
                case EBtnType.OK:
                    {
                        switch (index)
                        {
                            case 100291:
                                // Deletes the character whose id is the main user ID, sent to the
                                // game server without CRC.
                                stLabelDeleteCharSelectUserCmd cc = new stLabelDeleteCharSelectUserCmd();
                                cc.charid = UnitySingleton<PlayerManager>.Instance.GetMainUserID();
                                UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize(cc));
                                break;
                        }
                    }
                    break;
                default:
                    break;
            }

        }

        void LoginOut()
        {
            UnitySingleton<NetManager>.Instance.Quit();
            UnitySingleton<UIManager>.Instance.ShowLogin();
        }

        void LoginServer()
        {
            // Selects the main user's character on the game server, with charNo filled from the
            // main user ID.
            LoginSelectUserCmd cc = new LoginSelectUserCmd();
            cc.charNo = UnitySingleton<PlayerManager>.Instance.GetMainUserID();
            UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize(cc));
        }



        /// <summary>
        /// A non-zero num fills localized string 100398 with it (for 37 the string receives "37");
        /// zero hides the number but keeps the queue panel visible.
        /// </summary>
        public void ShowEnqueueNum(uint num)
        {
            if (ShowEnqueue != null)
            {
                ShowEnqueue.SetActive(true);
                if (num != 0)
                {
                    LabelNum.text = UnitySingleton<DataManager>.Instance.GetString(100398, num.ToString());
                    LabelNum.gameObject.SetActive(true);
                }
                else
                {
                    LabelNum.gameObject.SetActive(false);
                }
            }
            
        }

        public void CloseEnqueue()
        {
            if (ShowEnqueue != null)
            {
                ShowEnqueue.SetActive(false);
            }
        }

        /// <summary>
        /// Cancelling the queue closes both the game and login connections and returns to the login
        /// panel, which reloads the remembered accounts.
        /// </summary>
        void CloseEnqueueUI()
        {
            if (ShowEnqueue != null)
            {
                ShowEnqueue.SetActive(false);
            }
            UnitySingleton<NetManager>.Instance.GetGameNet().Quit();
            UnitySingleton<NetManager>.Instance.GetLoginNet().Quit();
            ShowByType(0);
        }

        /// <summary>
        /// Both this and UpDateUserInfo forward to the enter-game panel and do nothing if it is not
        /// set.
        /// </summary>
        public void ShowChangeName(uint userid)
        {
            if(uiEnterGame!=null )
            {
                uiEnterGame.ShowChangeName(userid);
            }
        }
        public void UpDateUserInfo(uint userid, String username)
        {
            if (uiEnterGame != null)
            {
                uiEnterGame.UpDateUserInfo(userid,username);
            }
        }
    }
