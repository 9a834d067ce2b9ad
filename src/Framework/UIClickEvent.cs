using UnityEngine;

/// <summary>
/// Sits on a clickable node and forwards its taps, double taps, drags and popup selections to uiControl, which is the
/// nearest UIController in its parents unless the view wires another.
/// </summary>
public class UIClickEvent : MonoBehaviour
{
    public UIController uiControl;

    private UIController Controller()
    {
        if (uiControl == null)
        {
            uiControl = GetComponentInParent<UIController>();
        }
        return uiControl;
    }

    void OnClick()
    {
        if (Controller() != null)
        {
            uiControl.OnUIEvent(name, EUIEvent.OnClick);
        }
    }

    void OnDoubleClick()
    {
        if (Controller() != null)
        {
            uiControl.OnUIEvent(name, EUIEvent.OnDoubleClick);
        }
    }

    /// <summary>
    /// A UIPopupList on this node reports its new selection here (NGUI's default functionName).
    /// </summary>
    void OnSelectionChange(string item)
    {
        if (Controller() != null)
        {
            uiControl.OnUIEvent(item, EUIEvent.OnPopSelect);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (Controller() != null)
        {
            uiControl.OnUIDragEvent(name, delta, EUIEvent.OnDrag);
        }
    }
}
