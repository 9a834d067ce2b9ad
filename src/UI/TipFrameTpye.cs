/// <summary>
/// Where UIManager.ShowTip shows its text; callers pass TIP_TYPE_MIDDLE or the literal 0 (the top).
/// </summary>
public enum TipFrameTpye
{
    TIP_TYPE_MIDDLE = 1,
}
