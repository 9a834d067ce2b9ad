// Stand-in for NGUI 2.x UISlicedSprite: a UISprite drawn in nine slices (nothing is drawn here).
public class UISlicedSprite : UISprite
{
}
