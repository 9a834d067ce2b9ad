/*
 * Edits the main player's social profile or displays another player's, in one window that switches
 * between an editable form and read-only labels. ShowType first binds the widgets through
 * InitCompent, then picks a mode. Type 1 fills the inputs from the main player and arms sending.
 * Type 2 fills the labels from the Player passed earlier to ShowOther, so ShowOther must be called
 * first. When armed, btn_OK sends the form; a successful server reply in UpdateSocialInfo copies
 * the form into the main player and closes the window.
 */
#region 命名空间

using ProtoBuf;
using UnityEngine;

#endregion

/// <summary>
///     点击社交界面按钮
/// </summary>
public class UISocialInfo : UIWindow
{
    //-------------controller--------------------
    private bool bInit = false;
    private int type = 1; // 1,自己的信息，2,好友的信息
    private UIInput nameInput;
    private UIInput ageInput;
    private UIInput seatInput;
    private UIInput wxInput;
    private UIInput qqInput;
    private UIInput sinaInput;

    private UISlicedSprite ConstellationSpr;
    private UICheckbox menCheck;
    private UICheckbox womenCheck;

    // 创建好友信息
    private UILabel otherSex;
    private UILabel otherName;
    private UILabel otherAge;
    private UILabel otherQQ;
    private UILabel otherSeat;
    private UILabel otherSina;
    private UILabel otherWX;
    private UILabel ConstellationLabel1;

    /// <summary>
    /// Curage holds the last age parsed from the age input by Update and is the value that gets
    /// sent and stored; Maxage caps it.
    /// </summary>
    private int Curage;
    private int Maxage;
    /// <summary>
    /// Keeps the result code of the most recent profile-change reply.
    /// </summary>
    private int nResult = 0;

    /// <summary>
    /// Set when the own-profile form opens and cleared after a successful save; it decides whether
    /// btn_OK sends or just closes.
    /// </summary>
    private bool isSend;
    private Player ShowPlayer;

    private void InitCompent()
    {
        // Every widget is bound by child path only once; later calls return here, so the other
        // methods can rely on these fields afterwards.
        if (bInit)
        {
            return;
        }
        nameInput = transform.FindChild("NameInput").GetComponent<UIInput>();
        ageInput = transform.FindChild("AgeInput").GetComponent<UIInput>();
        seatInput = transform.FindChild("SeatInput").GetComponent<UIInput>();
        wxInput = transform.FindChild("WXInput").GetComponent<UIInput>();
        qqInput = transform.FindChild("QQInput").GetComponent<UIInput>();
        sinaInput = transform.FindChild("SinaInput").GetComponent<UIInput>();
        ConstellationSpr = transform.FindChild("ConstellationSpr").GetComponent<UISlicedSprite>();

        menCheck = transform.FindChild("sexInfoList/menCheck").GetComponent<UICheckbox>();
        womenCheck = transform.FindChild("sexInfoList/womenencheck").GetComponent<UICheckbox>();

        otherSex = transform.FindChild("otherSex").GetComponent<UILabel>();
        otherName = transform.FindChild("otherName").GetComponent<UILabel>();
        otherAge = transform.FindChild("otherAge").GetComponent<UILabel>();
        otherQQ = transform.FindChild("otherQQ").GetComponent<UILabel>();
        otherSeat = transform.FindChild("otherSeat").GetComponent<UILabel>();
        otherSina = transform.FindChild("otherSina").GetComponent<UILabel>();
        otherWX = transform.FindChild("otherWX").GetComponent<UILabel>();
        ConstellationLabel1 = transform.FindChild("ConstellationLabel1").GetComponent<UILabel>();
        // Defaults applied only at first binding: age text 0, a cap of 99 and the male box ticked.
        ageInput.text = "0";
        Maxage = 99;
        Curage = 0;
        menCheck.isChecked = true;
        bInit = true;
    }

    private void InitSocialInfo()
    {
        nameInput.text = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().socialName;
        ageInput.text = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().socialAge.ToString();
        seatInput.text = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().socialAddress;
        wxInput.text = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().socialWX;
        qqInput.text = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().socialQQ;
        sinaInput.text = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().socialSina;

        // Sex 1 or 0 ticks the male box and 2 ticks the female box; any other value leaves both
        // boxes as they were.
        if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().socialSex == 1)
        {
            menCheck.isChecked = true;
            womenCheck.isChecked = false;
        }
        else if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().socialSex == 2)
        {
            womenCheck.isChecked = true;
            menCheck.isChecked = false;
        }
        else if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().socialSex == 0)
        {
            menCheck.isChecked = true;
            womenCheck.isChecked = false;
        }

        // Sprite names are padded to two digits, e.g. 3 gives "xz03" and 11 gives "xz11". A
        // negative value falls back to "xz01" and leaves the constellation label untouched.
        if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().byConstellation >= 0)
        {
            if (UnitySingleton<PlayerManager>.Instance.GetMainPlayer().byConstellation >= 10)
            {
                ConstellationSpr.spriteName = "xz" + UnitySingleton<PlayerManager>.Instance.GetMainPlayer().
                                                         byConstellation.ToString();
            }
            else
            {
                ConstellationSpr.spriteName = "xz0" + UnitySingleton<PlayerManager>.Instance.GetMainPlayer().
                                                          byConstellation.ToString();
            }
            ConstellationShow(UnitySingleton<PlayerManager>.Instance.GetMainPlayer().byConstellation);
        }
        else
        {
            ConstellationSpr.spriteName = "xz01";
        }
    }

    /// <summary>
    /// Maps 0 to 11 onto consecutive text ids, the value plus 160061, so 4 gives 160065; anything
    /// outside that range blanks the label.
    /// </summary>
    private void ConstellationShow(int value)
    {
        switch (value)
        {
            case 0:
                ConstellationLabel1.text = UnitySingleton<DataManager>.Instance.GetString(160061);
                break;
            case 1:
                ConstellationLabel1.text = UnitySingleton<DataManager>.Instance.GetString(160062);
                break;
            case 2:
                ConstellationLabel1.text = UnitySingleton<DataManager>.Instance.GetString(160063);
                break;
            case 3:
                ConstellationLabel1.text = UnitySingleton<DataManager>.Instance.GetString(160064);
                break;
            case 4:
                ConstellationLabel1.text = UnitySingleton<DataManager>.Instance.GetString(160065);
                break;
            case 5:
                ConstellationLabel1.text = UnitySingleton<DataManager>.Instance.GetString(160066);
                break;
            case 6:
                ConstellationLabel1.text = UnitySingleton<DataManager>.Instance.GetString(160067);
                break;
            case 7:
                ConstellationLabel1.text = UnitySingleton<DataManager>.Instance.GetString(160068);
                break;
            case 8:
                ConstellationLabel1.text = UnitySingleton<DataManager>.Instance.GetString(160069);
                break;
            case 9:
                ConstellationLabel1.text = UnitySingleton<DataManager>.Instance.GetString(160070);
                break;
            case 10:
                ConstellationLabel1.text = UnitySingleton<DataManager>.Instance.GetString(160071);
                break;
            case 11:
                ConstellationLabel1.text = UnitySingleton<DataManager>.Instance.GetString(160072);
                break;
            default:
                ConstellationLabel1.text = string.Empty;
                break;
        }
    }

    private void InitOtherSocialInfo()
    {
        otherName.text = ShowPlayer.socialName;
        otherAge.text = ShowPlayer.socialAge.ToString();
        otherSeat.text = ShowPlayer.socialAddress;
        otherWX.text = ShowPlayer.socialWX;
        otherQQ.text = ShowPlayer.socialQQ;
        otherSina.text = ShowPlayer.socialSina;

        // The label starts with text 100050, so any sex other than 1 shows it; 0 and 2 show the
        // same text, and only 1 switches to 100049.
        otherSex.text = UnitySingleton<DataManager>.Instance.GetString(100050);
        if (ShowPlayer.socialSex == 1)
        {
            otherSex.text = UnitySingleton<DataManager>.Instance.GetString(100049);
        }
        else if (ShowPlayer.socialSex == 2)
        {
            otherSex.text = UnitySingleton<DataManager>.Instance.GetString(100050);
        }

        // Follows the same sprite and label rules as the own profile, writing into the same sprite
        // and label widgets.
        if (ShowPlayer.byConstellation >= 0)
        {
            if (ShowPlayer.byConstellation >= 10)
            {
                ConstellationSpr.spriteName = "xz" + ShowPlayer.byConstellation.ToString();
            }
            else
            {
                ConstellationSpr.spriteName = "xz0" + ShowPlayer.byConstellation.ToString();
            }
            ConstellationShow(ShowPlayer.byConstellation);
        }
        else
        {
            ConstellationSpr.spriteName = "xz01";
        }
    }

    /// <summary>
    /// Only stores the player; nothing is displayed until ShowType(2) reads it through
    /// InitOtherSocialInfo.
    /// </summary>
    public void ShowOther(Player role)
    {
        ShowPlayer = role;
    }

    private void Update()
    {
        // An empty box counts as age 0 without rewriting the text, so the player can clear it
        // before typing; non-numeric text is replaced by "0".
        if (ageInput.text != string.Empty)
        {
            if (int.TryParse(ageInput.text, out Curage))
            {
                // Out-of-range text is rewritten to the limit, but Curage keeps the parsed value
                // until the next frame reparses it. For example, typing 150 leaves Curage at 150
                // for one frame before it becomes 99; typing -5 gives -5, then 0.
                if (Curage > Maxage)
                {
                    ageInput.text = Maxage.ToString();
                }
                if (Curage < 0)
                {
                    ageInput.text = "0";
                }
            }
            else
            {
                ageInput.text = "0";
            }
        }
        else
        {
            Curage = 0;
        }
    }


    public override void Show()
    {
        base.Show();
    }

    public void ShowType(int type)
    {
        // Widgets must be bound before either fill method runs, and the window is shown only after
        // its contents are set.
        InitCompent();
        if (type == 1)
        {
            ShowMineCompent();
            InitSocialInfo();
            // Only the own-profile mode arms sending; type 2 leaves isSend as it was.
            isSend = true;
        }
        else if (type == 2)
        {
            ShowOtherCompent();
            InitOtherSocialInfo();
        }
        Show();
    }

    /// <summary>
    /// Own mode hides the seven read-only labels and shows the two sex boxes and six inputs;
    /// ShowOtherCompent is its exact inverse. The constellation sprite and label stay visible in
    /// both modes.
    /// </summary>
    private void ShowMineCompent()
    {
        otherSex.gameObject.SetActive(false);
        otherName.gameObject.SetActive(false);
        otherAge.gameObject.SetActive(false);
        otherQQ.gameObject.SetActive(false);
        otherSeat.gameObject.SetActive(false);
        otherSina.gameObject.SetActive(false);
        otherWX.gameObject.SetActive(false);

        menCheck.gameObject.SetActive(true);
        womenCheck.gameObject.SetActive(true);
        nameInput.gameObject.SetActive(true);
        ageInput.gameObject.SetActive(true);
        seatInput.gameObject.SetActive(true);
        wxInput.gameObject.SetActive(true);
        qqInput.gameObject.SetActive(true);
        sinaInput.gameObject.SetActive(true);
    }

    private void ShowOtherCompent()
    {
        otherSex.gameObject.SetActive(true);
        otherName.gameObject.SetActive(true);
        otherAge.gameObject.SetActive(true);
        otherQQ.gameObject.SetActive(true);
        otherSeat.gameObject.SetActive(true);
        otherSina.gameObject.SetActive(true);
        otherWX.gameObject.SetActive(true);

        menCheck.gameObject.SetActive(false);
        womenCheck.gameObject.SetActive(false);
        nameInput.gameObject.SetActive(false);
        ageInput.gameObject.SetActive(false);
        seatInput.gameObject.SetActive(false);
        wxInput.gameObject.SetActive(false);
        qqInput.gameObject.SetActive(false);
        sinaInput.gameObject.SetActive(false);
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override EUIType GetUIType()
    {
        return EUIType.UISOCIALINFO;
    }

    public override void OnUIEvent(string name, EUIEvent envent)
    {
        switch (envent)
        {
            case EUIEvent.OnClick:
                _OnClik(name);
                break;
        }
    }


    private void _OnClik(string name)
    {
        switch (name)
        {
            case "btn_OK":
                // With isSend set, the click only sends, and the window stays open until
                // UpdateSocialInfo sees a successful reply; otherwise the click just closes it.
                if (isSend)
                {
                    SocialInfo();
                }
                else
                {
                    Hide();
                }
                break;
        }
    }

    //发送自己保存的信息
    private void SocialInfo()
    {
        var msg = new MSGC2S_SOCIAL_MOD();
        msg.spName = nameInput.text;
        // If both boxes are ticked, the female check runs last and wins with 2; if neither is
        // ticked, spGender keeps its default.
        if (menCheck.isChecked)
        {
            msg.spGender = 1;
        }
        if (womenCheck.isChecked)
        {
            msg.spGender = 2;
        }
        // Curage goes through a string to become a byte, relying on Update's clamp to 0 to 99 once
        // the text has been reparsed; the constellation is always sent as 0.
        msg.spAge = byte.Parse(Curage.ToString());
        msg.spAddress = seatInput.text;
        msg.spWeChat = wxInput.text;
        msg.spQQ = qqInput.text;
        msg.spSinaWeido = sinaInput.text;
        msg.spConstellation = 0;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// Applies only after the widgets are bound and when nResult is 1. The main player then takes
    /// the values still in the form, not values echoed by the server, so the form must not change
    /// between sending and the reply.
    /// </summary>
    public void UpdateSocialInfo(MSGS2C_SOCIAL_MOD msg)
    {
        nResult = msg.nResult;
        if (bInit && nResult == 1)
        {
            UnitySingleton<PlayerManager>.Instance.GetMainPlayer().socialName = nameInput.text;

            UnitySingleton<PlayerManager>.Instance.GetMainPlayer().socialAge = byte.Parse(Curage.ToString());
            UnitySingleton<PlayerManager>.Instance.GetMainPlayer().socialAddress = seatInput.text;
            UnitySingleton<PlayerManager>.Instance.GetMainPlayer().socialWX = wxInput.text;
            UnitySingleton<PlayerManager>.Instance.GetMainPlayer().socialQQ = qqInput.text;
            UnitySingleton<PlayerManager>.Instance.GetMainPlayer().socialSina = sinaInput.text;

            if (menCheck.isChecked)
            {
                UnitySingleton<PlayerManager>.Instance.GetMainPlayer().socialSex = 1;
            }
            if (womenCheck.isChecked)
            {
                UnitySingleton<PlayerManager>.Instance.GetMainPlayer().socialSex = 2;
            }
            // Clearing isSend makes the next btn_OK just close the window unless ShowType(1) arms
            // it again.
            isSend = false;

            Hide();
        }
    }
}
