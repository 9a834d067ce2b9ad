/*
 * Runs a duel start countdown overlay. Show activates the overlay with the wait object visible and
 * the number label hidden. EndWait hides the wait object and starts a coroutine that shows 5 down
 * to 1, one second apart, replaying a scale tween on each number. The coroutine then unlocks touch
 * and movement and deactivates the overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDuelTimeShow : MonoBehaviour
{
    bool bInit = false;

    GameObject objWait;

    UILabel labTime;

    TweenScale tweenS;

    void InitCompent()
    {
        if (bInit) return;
        bInit = true;
        objWait = transform.FindChild("objWait").gameObject;
        labTime = transform.FindChild("Lable_Time").GetComponent<UILabel>();
        tweenS = labTime.GetComponent<TweenScale>();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        InitCompent();
        objWait.SetActive(true);
        labTime.enabled = false;
    }

    public void EndWait()
    {
        InitCompent();
        // The object must be active before StartCoroutine, because Unity cannot start a coroutine
        // on an inactive GameObject.
        gameObject.SetActive(true);
        objWait.gameObject.SetActive(false);
        StartCoroutine(_ShowTime());
    }

    IEnumerator _ShowTime()
    {
        labTime.enabled = true;
        labTime.text = "5";
        // Resetting and then enabling the tween replays the scale pulse from its start for each
        // new number.
        tweenS.Reset();
        tweenS.enabled = true;
        yield return new WaitForSeconds(1);
        labTime.text = "4";
        tweenS.Reset();
        tweenS.enabled = true;
        yield return new WaitForSeconds(1);
        labTime.text = "3";
        tweenS.Reset();
        tweenS.enabled = true;
        yield return new WaitForSeconds(1);
        labTime.text = "2";
        tweenS.Reset();
        tweenS.enabled = true;
        yield return new WaitForSeconds(1);
        labTime.text = "1";
        tweenS.Reset();
        tweenS.enabled = true;
        yield return new WaitForSeconds(1);
        labTime.enabled = false;
        // Touch and movement are restored only after all five one-second waits, about five seconds
        // after EndWait.
        UnitySingleton<UIManager>.Instance.TouchLimit(true);
        UnitySingleton<DataManager>.GetInstance().CanTouchMove = true;
        gameObject.SetActive(false);
    }
}
