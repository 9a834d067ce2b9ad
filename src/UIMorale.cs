/*
 * Shows the main player's morale as a slider and a coloured "n/100" label. Show opens the base
 * window and then fills both controls. ShowData does nothing while showWindow is false, so
 * refreshes made while the window is closed cost nothing.
 */
using UnityEngine;

// 士气值相关

public class UIMorale : UIWindow
{
    UISlider sliMorale;

    UILabel labMorale;

    bool bInit = false;

    //初始化控件
    private void InitCompent()
    {
        if (bInit) return;
        bInit = true;

        sliMorale=transform.FindChild("Slider").GetComponent<UISlider>();
        labMorale=transform.FindChild("labMorale").GetComponent<UILabel>();
    }

    public override void Show()
    {
        base.Show();
        ShowData();
    }

    public void ShowData()
    {
        if (!showWindow)
        {
            return;
        }
		InitCompent();
        int nowMorale = UnitySingleton<PlayerManager>.GetInstance().GetMainPlayer().pMorale;
        // The slider is morale divided by 100 and capped at 1. For example, 75 gives 0.75, while
        // 130 gives 1.3 and is clamped to 1.
        float slidervalue=(float)nowMorale/100;

        if (slidervalue > 1) slidervalue = 1;
        sliMorale.sliderValue = slidervalue;

        SetColor(nowMorale);
    }

    /// <summary>
    /// 0-50 士气 为绿色 , 
    /// 50-100 为蓝色 ,
    /// 100以上 为紫色
    /// </summary>
    /// <param name="nowMorale"></param>
    void SetColor(int nowMorale )
    {
        string str=nowMorale.ToString()+"/"+"100";
        // Boundaries are inclusive: 50 is green and 100 is blue. 101 is purple and reads
        // "101/100", since the label never caps the number.
        if (nowMorale <= 50)
        {
            str = Helper.SetColor(str, "1eff00");
        }
        else if (nowMorale <= 100)
        {
            str = Helper.SetColor(str, "0070dd");
        }
        else
        {
            str = Helper.SetColor(str, "a335ee");
        }

        labMorale.text = str;
    }

    public override void Hide()
    {
        base.Hide();
    }
}
