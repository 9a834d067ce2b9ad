using UnityEngine;

/// <summary>
/// Receives the UI events of the nodes beneath it (see UIClickEvent and UIDragPanelContents).
/// </summary>
public class UIController : MonoBehaviour
{
    public virtual void OnUIEvent(string name, EUIEvent envent)
    {
    }

    public virtual void OnUIDragEvent(string name, Vector2 delta)
    {
    }

    public virtual void OnUIDragEvent(string name, Vector2 delta, EUIEvent envent)
    {
    }

    /// <summary>
    /// Called when an animation this controller started (a HelperCurve flight) ends.
    /// </summary>
    public virtual void OnEnd(string name)
    {
    }
}
