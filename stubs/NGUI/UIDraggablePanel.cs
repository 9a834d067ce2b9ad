// Stand-in for NGUI 2.x UIDraggablePanel: the scrollable panel its contents (UIDragPanelContents)
// report presses, drags and the scroll wheel to.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    public Vector3 scale = Vector3.one;
    public float scrollWheelFactor = 0f;

    /// <summary>A press stops a spring that is moving the panel.</summary>
    public void Press(bool pressed)
    {
        if (enabled && NGUITools.GetActive(gameObject) && pressed) DisableSpring();
    }

    /// <summary>
    /// NGUI moves the contents with the pointer (UICamera's current touch); the stand-in has no
    /// pointer and draws nothing, so the panel stays where it is.
    /// </summary>
    public void Drag()
    {
    }

    /// <summary>Moves the panel along `scale` by the wheel amount at once (NGUI eases it in).</summary>
    public void Scroll(float delta)
    {
        if (enabled && NGUITools.GetActive(gameObject) && scrollWheelFactor != 0f)
        {
            DisableSpring();
            transform.localPosition += scale * (-delta * scrollWheelFactor);
        }
    }

    void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }
}
