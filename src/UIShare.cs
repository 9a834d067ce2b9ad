/*
 * A window with no content logic of its own: it reports its type as UISHARE and hides when
 * btn_Close is clicked; other events are ignored.
 */
#region 命名空间

using ProtoBuf;

#endregion

/// <summary>
///     角色分享界面
/// </summary>
public class UIShare : UIWindow
{
    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override EUIType GetUIType()
    {
        return EUIType.UISHARE;
    }

    public override void OnUIEvent(string name, EUIEvent envent)
    {
        switch (envent)
        {
            case EUIEvent.OnClick:
                if (name.Equals("btn_Close"))
                {
                    Hide();
                }
                break;
        }
    }
}
