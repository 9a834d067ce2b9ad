/// <summary>
/// A window: Show and Hide set showWindow and the GameObject's active state; a message box it opened
/// answers through OnMessageBox.
/// </summary>
public class UIWindow : UIController
{
    public bool showWindow = false;

    public virtual void Show()
    {
        showWindow = true;
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        showWindow = false;
        gameObject.SetActive(false);
    }

    public virtual void OnMessageBox(int index, EBtnType btnType)
    {
    }

    public virtual EUIType GetUIType()
    {
        return EUIType.NONE;
    }
}
