/*
 * Shows floating text at the top of the screen. ShowTip uses large red text over a background, and
 * ShowWorldTip uses larger yellow text without one. Both skip a string that is already showing,
 * and otherwise restart a three-second timer and replay the scale tween. FixedUpdate counts down
 * only while the object is active. At zero it deactivates the object and clears the current
 * string, so the same text can be shown again.
 */
using UnityEngine;

/// <summary>屏幕顶端浮动的字
/// </summary>
public class UITopTip : MonoBehaviour
{

    UILabel labTip;

    TweenScale tweenScale;

    bool bInit = false;

    GameObject objBg;

    string curshowStr = string.Empty;

    private float showTime = 3f;

    void InitCompent()
    {
        if (bInit) return;
        bInit = true;
        labTip = transform.FindChild("Label_Tip").GetComponent<UILabel>();
        tweenScale = GetComponent<TweenScale>();
        objBg = transform.FindChild("sprBg").gameObject;
    }

    public void ShowTip(string str)
    {
        InitCompent();
        // A repeated call with the current text does not extend its three seconds.
        if (str == curshowStr)
        {
            return;
        }
        gameObject.SetActive(true);
        showTime = 3f;
        labTip.text = str;
        labTip.color = Color.red;
        labTip.transform.localScale = new Vector3(24f, 24f, 1f);
        curshowStr = str;
        objBg.SetActive(true);
        tweenScale.Reset();
        tweenScale.enabled = true;
    }

    public void ShowWorldTip(string str)
    {
        InitCompent();
        if (str == curshowStr)
        {
            return;
        }
        gameObject.SetActive(true);
        showTime = 3f;
        labTip.text = str;
        labTip.color = Color.yellow;
        labTip.transform.localScale = new Vector3(28f, 28f, 1f);
        curshowStr = str;
        objBg.SetActive(false);
        tweenScale.Reset();
        tweenScale.enabled = true;
    }

    void FixedUpdate()
    {
        // When the timer runs out it is reset to 3 before deactivation, so the next tip starts
        // with a full duration.
        if (showTime <= 0.01f)
        {
            showTime = 3f;
            curshowStr = string.Empty;
            this.gameObject.SetActive(false);
        }
        else
        {
            showTime -= Time.deltaTime;
        }
    }
}
