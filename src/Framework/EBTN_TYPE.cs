/// <summary>
/// Button looks that Helper.SetBtnSprite puts on a button's background.
/// </summary>
public enum EBTN_TYPE
{
    BTN_GREEN,
    BTN_BULE_FRAME,
}
