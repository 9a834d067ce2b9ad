/// <summary>
/// The kind of a window, as GetUIType reports it.
/// </summary>
public enum EUIType
{
    NONE,
    UIACTIVEANDACHIEVE,
    UIBUY,
    UICAMPWAR,
    UIDUEL,
    UIProgressBar,
    UISHARE,
    UISOCIALINFO,
    UISYSTEMSETTING,
    UISkyInfo,
    UITEADEWAR,
}
