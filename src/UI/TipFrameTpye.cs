/// <summary>
/// Where UIManager.ShowTip shows its text; callers pass TIP_TYPE_MIDDLE or the literal 0.
/// </summary>
public enum TipFrameTpye
{
    TIP_TYPE_TOP = 0,
    TIP_TYPE_MIDDLE,
}
