/*
 * Shows a queued popup for achievement notices (type 1) or other notices. InitData appends to
 * reachList and displays an entry only when it is the only one queued or when isShow forces it.
 * ShowEffect scales the popup in. ShowEnd waits, fades it out and calls DelReach, which drops the
 * head entry and displays the next one. A click does the same removal at once after asking
 * UIManager for a flying icon effect, while Hide discards the whole queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIReach : UIWindow
{
    bool bInit = false;
    private UILabel lab;
    private UILabel lab_;
    private UISlicedSprite spr;
    private TweenAlpha tweenA;
    private TweenScale tweenS;

    private int type;
    /// <summary>
    /// Pending notices in arrival order; the head entry is the one on screen.
    /// </summary>
    List<ReachQuene> reachList = new List<ReachQuene>();

    private void InitCompent()
    {
        if (bInit)
        {
            return;
        }

        lab = transform.FindChild("Label").GetComponent<UILabel>();
        lab_ = transform.FindChild("Label_").GetComponent<UILabel>();
        spr = transform.FindChild("Icon").GetComponent<UISlicedSprite>();
        tweenA = transform.GetComponent<TweenAlpha>();
        tweenS = transform.GetComponent<TweenScale>();
    }

    public void InitData(int ntype, string sname, bool bAdd, bool isShow)
    {
        InitCompent();

        if (bAdd)
        {
            ReachQuene reachData = new ReachQuene();
            reachData.type = ntype;
            reachData.name = sname;
            reachList.Add(reachData);
        }
        // Example: the first call with bAdd true makes Count 1 and shows it. A second call while
        // that is on screen makes Count 2 and returns, leaving the display unchanged until
        // DelReach reaches that entry.
        if (reachList.Count > 1 && !isShow)
        {
            return;
        }

        // Type 1 selects one title string and icon; every other value selects the second pair.
        type = ntype;
        //1是成就   2是财富
        if (type == 1)
        {
            lab.text = UnitySingleton<DataManager>.Instance.GetString(130759);
            spr.spriteName = "Icon_0138";
        }
        else
        {
            lab.text = UnitySingleton<DataManager>.Instance.GetString(130760);
            spr.spriteName = "Icon_0137";
        }

        // The notice name is wrapped in the 【】 brackets.
        lab_.text = "【" + sname + "】";
        InitShow();
        ShowEffect();
    }

    public void InitShow()
    {
        tweenA.enabled = false;
        tweenS.enabled = false;
        // Collapses X to 0 and restores full panel alpha, undoing any earlier fade before the next
        // scale-in.
        transform.localScale = new Vector3(0, 1, 1);
        transform.GetComponent<UIPanel>().alpha = 1;

    }

    /// <summary>
    /// 显示
    /// </summary>
    public void ShowEffect()
    {
        Show();
        // Bounces from zero width to full size over 0.3 s and plays once. Reset is called before
        // the endpoints are set again.
        transform.localScale = new Vector3(0, 1, 1);
        tweenS.Reset();
        tweenS.from = new Vector3(0, 1, 1);
        tweenS.to = Vector3.one;
        tweenS.method = UITweener.Method.BounceIn;
        tweenS.style = UITweener.Style.Once;
        tweenS.duration = 0.3f;
        tweenS.enabled = true;
    }

    public override void Show()
    {
        // Collapsed before base.Show so the panel does not appear at full size before the tween
        // starts.
        transform.localScale = new Vector3(0, 1, 1);
        base.Show();
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void HideEffect()
    {
        // Fades panel alpha from 1 to 0 over 0.3 s, played once.
        transform.GetComponent<UIPanel>().alpha = 1;
        tweenA.Reset();
        tweenA.from = 1;
        tweenA.to = 0;
        tweenA.style = UITweener.Style.Once;
        tweenA.duration = 0.3f;
        tweenA.enabled = true;
    }

    /// <summary>
    /// 从队列里删除
    /// </summary>
    public void DelReach()
    {
        // Uses base.Hide rather than the override so the queue is kept. The tweens are stopped,
        // the head is removed, and the next entry, if any, is shown with isShow true to bypass the
        // InitData guard.
        base.Hide();
        tweenA.enabled = false;
        tweenS.enabled = false;
        if (reachList.Count > 0)
        {
            reachList.RemoveAt(0);
        }
        if (reachList.Count > 0)
        {
            InitData(reachList[0].type, reachList[0].name, false, true);
        }

    }

    /// <summary>
    /// 显示结尾
    /// </summary>
    public void ShowEnd()
    {
        // Stays on screen for 5 s, then HideEffect fades it for 0.3 s, then 1 s more passes before
        // DelReach. The 1 s wait covers the fade.
        StartCoroutine(WaitTime(5));
    }

    IEnumerator WaitTime(float time)
    {
        yield return new WaitForSeconds(time);
        HideEffect();
        yield return new WaitForSeconds(1);
        DelReach();
    }

    public override void Hide()
    {
        reachList.Clear();
        base.Hide();
    }

    void OnClick()
    {
        //飞图标
        UnitySingleton<UIManager>.Instance.ReachEffectFly();
        // Takes the current entry off the queue right away.
        DelReach();
    }

}
