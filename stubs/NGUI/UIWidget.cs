// Stand-in for NGUI 2.x UIWidget, the base of labels, sprites and textures: colour.
// Nothing is drawn here: the renderer is not rebuilt.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    [SerializeField] protected Color mColor = Color.white;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    /// <summary>Sizes the widget to its art in NGUI; the renderer is not rebuilt, so nothing changes here.</summary>
    public virtual void MakePixelPerfect()
    {
    }
}
