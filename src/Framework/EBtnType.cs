/// <summary>
/// The button of a message box that was pressed.
/// </summary>
public enum EBtnType
{
    OK,
    Cancel,
}
