/*
 * Shows a labelled progress bar that fills over a set duration. Show resets the timer, sets the
 * label from a string id, stores the repeat count and the arms flag, and opens the window.
 * FixedUpdate advances the timer by the fixed timestep and updates the slider. When the bar fills
 * and repeats remain, it restarts from zero.
 */
using System;
using System.Text;
using UnityEngine;

public class UIProgressBar : UIWindow
{
    private UILabel showlabel;
    private UISlider progressbar;
    public bool IsShow = false;

    // 是否显示盾牌
    private bool bShowArms = false;

    /// <summary>
    /// 显示持续时间
    /// </summary>
    private float maxtime;
    private float mintime; //计时器
    private bool isbegin = false;
    private int loop; //循环次数
    /// <summary>
    /// There is no init guard, so the children are looked up again on every timed Show call.
    /// </summary>
    public void InitCompent()
    {
        showlabel = transform.FindChild("Name_Label").GetComponent<UILabel>();
        progressbar = transform.FindChild("Progress Bar").GetComponent<UISlider>();
    }
    public void Show(float showtime, int strid, int times, bool bshowarms)
    {
        InitCompent();
        loop = times;
        IsShow = true;
        isbegin = true;
        mintime = 0;
        maxtime = showtime;
        showlabel.text = UnitySingleton<DataManager>.GetInstance().GetString(strid);
        progressbar.sliderValue = 0;
        bShowArms = bshowarms;
        Show();
    }

    void FixedUpdate()
    {
        if (isbegin)
        {
            mintime += Time.fixedDeltaTime;
            if (mintime < maxtime)
            {
                // For example, with maxtime 2, one second in gives a slider value of 0.5.
                progressbar.sliderValue = mintime / maxtime;
            }
            else if(loop > 1 )
            {
                --loop;
                mintime = 0;
           }
        }
    }

    public override void Show()
    {
        IsShow = true;
        base.Show();
    }
    public override void Hide()
    {
        IsShow = false;
        base.Hide();
    }
    public override EUIType GetUIType()
    {
        return EUIType.UIProgressBar;
    }
}
