// Stand-in for NGUI 2.x UIWidget, the base of labels, sprites and textures: colour, alpha, depth.
// Nothing is drawn here: the renderer is not rebuilt.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mDepth = 0;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>Sizes the widget to its art in NGUI; the renderer is not rebuilt, so nothing changes here.</summary>
    public virtual void MakePixelPerfect()
    {
    }
}
