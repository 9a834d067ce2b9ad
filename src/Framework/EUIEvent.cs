/// <summary>
/// UI events; everything up to Released counts as a click.
/// </summary>
public enum EUIEvent
{
    OnClick,
    Released,
    OnDoubleClick,
    OnDrag,
    OnPopSelect,
}
