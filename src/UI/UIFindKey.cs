/// <summary>
/// 找回密码界面 (UILoginController type 5). Its only button, btn_RegReturn, is handled by
/// UILoginController.
/// </summary>
public class UIFindKey : UIWindow
{
}
