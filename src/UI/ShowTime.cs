using UnityEngine;

/// <summary>
/// 计时: a label on the gods-cemetery panel showing how long the current run has lasted (mm:ss).
/// Show starts it from 0, Hide stops and hides it.
/// </summary>
public class ShowTime : MonoBehaviour
{
    private float useTime;
    private UILabel label;

    public void Show()
    {
        label = GetComponent<UILabel>();
        useTime = 0;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        useTime += Time.deltaTime;
        if (label != null)
        {
            label.text = MySingleton<Helper>.Instance.SetLastTimeShow((int)useTime, 2);
        }
    }
}
