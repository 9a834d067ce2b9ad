/*
 * Shows a results panel for two numbers passed to ShowThis, which opens the window, finds the two
 * labels once and writes the values in.
 */
#region 命名空间

using ProtoBuf;
using UnityEngine;

#endregion

/// <summary>
///     海天盛筵打开面板的结算界面
/// </summary>
public class UISeaSkyGrandBanquet : UIWindow
{
    private bool bInit = false;

    private UILabel labExp;

    private UILabel labLifeExp;

    private void InitCompent()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        labExp = transform.FindChild("Lable_Exp").GetComponent<UILabel>();

        labLifeExp = transform.FindChild("Lable_LifeExp").GetComponent<UILabel>();
    }

    public void ShowThis(int exp, int lifeexp)
    {
        Show();
        InitCompent();
        labExp.text = exp.ToString();
        labLifeExp.text = lifeexp.ToString();
    }

    public override void OnUIEvent(string name, EUIEvent envent)
    {
        // Only the widget name is checked, so any event type reported for Btn_Close hides the
        // panel.
        switch (name)
        {
            case "Btn_Close":
                Hide();
                break;
        }
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        base.Show();
    }
}
