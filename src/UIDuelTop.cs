/*
 * Counts down a round timer on a number sprite. ShowTime sets the seconds and shows the object.
 * FixedUpdate subtracts elapsed time and rewrites the sprite only when the whole-second value
 * changes. Once time runs out it pins the display at 0.
 */
using UnityEngine;

/// <summary>顶上的红色计时器
/// </summary>

public class UIDuelTop : MonoBehaviour
{

    UINumSprite numSpr;

    bool bInit = false;

    int curshowNum = 0;

    /// <summary>
    /// Starts at 30 and is replaced by each ShowTime call.
    /// </summary>
    private float useTime = 30;//一回合使用时间


    void InitCopent()
    {
        if (bInit) return;
        bInit = true;
        numSpr = transform.FindChild("NumSprite").GetComponent<UINumSprite>();
    }

    public void ShowTime(float TotalTime)
    {
        InitCopent();
        useTime = TotalTime;
        numSpr.Value = (int)useTime;
        curshowNum = (int)useTime;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (useTime >= 0.01f)
        {
            // Inside FixedUpdate, Unity returns the fixed timestep from Time.deltaTime, so this
            // subtracts one physics step per call.
            useTime -= Time.deltaTime;
            // Truncation makes the display drop on the first tick. For example, 30 becomes 29.98,
            // which casts to 29.
            if (curshowNum != (int)useTime)
            {
                curshowNum = (int)useTime;
                numSpr.Value = curshowNum;
            }
        }
        else
        {
            // Below 0.01 seconds the countdown stops, and the sprite is set to 0 once, not every
            // step.
            if (curshowNum != 0)
            {
                curshowNum = 0;
                numSpr.Value = 0;
            }
        }
    }
}
