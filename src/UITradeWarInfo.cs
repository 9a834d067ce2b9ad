/*
 * Drives a small trade-war side panel that shows a count, a name and a remaining-time countdown
 * inside a frame. The frame slides aside and back when its button is clicked. InitCompent caches
 * widgets once and is also called by each setter, so the setters work even before Show. Show then
 * resets the position and clears the labels. TradeWarLifeTime starts a one-second ChangeShowTime
 * timer, which Hide cancels.
 */
using UnityEngine;

public class UITradeWarInfo : UIWindow
{
    UILabel lable_num;
    UILabel lable_name;
    UILabel lable_time;

    TweenPosition Frametp;
    GameObject Btn_Postion;

    bool bInit = false;
    bool isShow = true;

    void InitCompent()
    {
        if (bInit == true)
        {
            return;
        }

        Frametp = this.transform.FindChild("Frame").GetComponent<TweenPosition>();
        Btn_Postion = Frametp.transform.transform.FindChild("Btn_Postion").gameObject;

        lable_num = Frametp.transform.transform.FindChild("Label5").GetComponent<UILabel>();
        lable_name = Frametp.transform.transform.FindChild("Label6").GetComponent<UILabel>();
        lable_time = Frametp.transform.transform.FindChild("Label7").GetComponent<UILabel>();

        bInit = true;
    }

    void InitData()
    {
        // Puts the frame back in its open position and disables the tween, which stops any slide
        // in progress.
        Frametp.transform.localPosition = Vector3.zero;
        Btn_Postion.transform.localRotation = new Quaternion(0.0f, 0.0f, 180f, 0.0f);
        isShow = true;

        Frametp.enabled = false;
        lable_num.text = lable_name.text = lable_time.text = string.Empty;
    }

    public override void Show()
    {
        InitCompent();
        InitData();
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();

        if(IsInvoking("ChangeShowTime"))
        {
            CancelInvoke("ChangeShowTime");
        }
    }

    public void GetMonsterNum(uint count)
    {
        InitCompent();

        // Counts above 100 are displayed as 0.
        if(count > 100)
        {
            lable_num.text = "0";
        }
        else
        {
            lable_num.text = count.ToString();
        }
    }

    long lifetime;

    /// <summary>
    /// Shows the value at once. ChangeShowTime then takes one off each second, with its first tick
    /// one second later, so the initial value stays visible for a full second.
    /// </summary>
    public void TradeWarLifeTime(long time)
    {
        InitCompent();
        lable_time.text = MySingleton<Helper>.Instance.SetLastTimeShow((int)time,2);

        lifetime = time;
        InvokeRepeating("ChangeShowTime", 1.0f, 1.0f);
    }

    void ChangeShowTime()
    {
        lifetime--;

        // At zero or below, the label is pinned to zero and the timer stops.
        if(lifetime > 0)
        {
            lable_time.text = MySingleton<Helper>.Instance.SetLastTimeShow((int)lifetime, 2);
        }
        else
        {
            lable_time.text = MySingleton<Helper>.Instance.SetLastTimeShow(0, 2);
            CancelInvoke("ChangeShowTime");
        }
        
    }

    public void GetNewTradeOccupy(string name)
    {
        InitCompent();
        lable_name.text = name;
    }

    /// <summary>
    /// The left-time request is sent only when bsend is true.
    /// </summary>
    public void SendMsg(bool bsend)
    {
        if (bsend)
        {
            MSGC2S_FVF_LEFTTIME msg = new MSGC2S_FVF_LEFTTIME();
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
    }

    public void ShowLeftUI(bool bShow)
    {
        if (bShow)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    public override void OnUIEvent(string name, EUIEvent envent)
    {
        switch (envent)
        {
            case EUIEvent.OnClick:
                {
                    switch(name)
                    {
                        case "Btn_Postion":
                            {
                                BShowUI();
                            }
                            break;
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The tween starts from the current position, so a click in mid-slide turns the frame around
    /// from where it is. isShow flips between the open position (0,0,0) and a position 340 units to
    /// the left.
    /// </summary>
    void BShowUI()
    {
        Frametp.from = Frametp.transform.localPosition;
        if (isShow)
        {
            Frametp.to = new Vector3(-340f, 0f, 0f);
            isShow = false;
        }
        else
        {
            Frametp.to = new Vector3(0f, 0f, 0f);
            isShow = true;
        }
        Frametp.Reset();
        Frametp.enabled = true;
    }

    /// <summary>
    /// Sets the button's rotation to match isShow as BShowUI last left it.
    /// </summary>
    void ShowEnd()
    {
        if (isShow == false)
        {
            Btn_Postion.transform.localRotation = new Quaternion(0.0f, 0.0f, 0f, 0.0f);
        }
        else
        {
            Btn_Postion.transform.localRotation = new Quaternion(0.0f, 0.0f, 180f, 0.0f);
        }
    }
}
