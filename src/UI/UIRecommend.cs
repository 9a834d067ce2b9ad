/// <summary>
/// 推荐界面 (UILoginController type 6): shown and hidden by UILoginController.
/// </summary>
public class UIRecommend : UIWindow
{
}
