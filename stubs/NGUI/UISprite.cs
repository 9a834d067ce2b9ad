// Stand-in for NGUI 2.x UISprite: holds the name of the sprite it shows; no atlas is read.
using UnityEngine;

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }
}
