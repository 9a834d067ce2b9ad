using UnityEngine;

/// <summary>
/// One buff slot of a head UI: child "Icon" (UISprite) shows the buff, child "Fill" (UISlider, a
/// filled foreground) how much of its time is used up.
/// </summary>
public class UIFill : MonoBehaviour
{
    UISprite sprIcon;
    UISlider fill;

    void InitCompent()
    {
        if (sprIcon != null)
        {
            return;
        }
        sprIcon = transform.FindChild("Icon").GetComponent<UISprite>();
        fill = transform.FindChild("Fill").GetComponent<UISlider>();
    }

    public void SetFill(float value)
    {
        InitCompent();
        fill.sliderValue = value;
    }

    public void SetIcon(string icon)
    {
        InitCompent();
        sprIcon.spriteName = icon;
    }

    public void SetActive(bool bShow)
    {
        gameObject.SetActive(bShow);
    }
}
