using System;
using Protocol;
using UnityEngine;

/// <summary>
/// 创建角色界面: the occupation buttons Occ1, Occ2, ... choose the occupation, whose model is shown
/// (the ModelN child of the character-select object under "Creat", turned by the login scene's
/// SpinWithMouse); Btn_Creat asks the game server for a role with the typed name.
/// </summary>
public class UICreatRole : UIWindow
{
    private UIInput inputName;
    private UILabel labOcc;
    private byte curOcc = 1;
    private bool bInit = false;

    public void InitCompnent()
    {
        if (bInit)
            return;
        bInit = true;
        inputName = transform.FindChild("Input_Name").GetComponent<UIInput>();
        labOcc = transform.FindChild("OccName").GetComponent<UILabel>();
    }

    public override void Show()
    {
        base.Show();
        InitCompnent();
        SetOcc(curOcc);
    }

    public void SetOcc(byte occ)
    {
        curOcc = occ;
        // Occupation occ's name is string id 90003 + occ, as on the arena screen.
        labOcc.text = UnitySingleton<DataManager>.Instance.GetString(90003 + curOcc);
        ChangeModel();
    }

    /// <summary>
    /// Shows only the chosen occupation's model and lets the mouse turn it.
    /// </summary>
    public void ChangeModel()
    {
        GameObject creat = GameObject.Find("Creat");
        if (creat == null)
            return;
        Transform models = creat.transform.GetChild(0);
        Transform model = null;
        for (int i = 0; i < models.childCount; i++)
        {
            Transform child = models.GetChild(i);
            child.gameObject.SetActive(child.name == "Model" + curOcc);
            if (child.name == "Model" + curOcc)
                model = child;
        }
        if (model != null)
            GetComponentInParent<UILoginController>().SetSpinTransform(model);
    }

    public override void OnUIEvent(String name, EUIEvent envent)
    {
        if (envent != EUIEvent.OnClick)
            return;
        if (name.StartsWith("Occ"))
        {
            SetOcc(byte.Parse(name.Substring("Occ".Length)));
        }
        else if (name == "Btn_Creat")
        {
            CreatRole();
        }
    }

    void CreatRole()
    {
        if (string.IsNullOrEmpty(inputName.text))
        {
            UnitySingleton<UIManager>.Instance.CreateTip(true, 110407);
            return;
        }
        CreateCharSelectUserCmd cc = new CreateCharSelectUserCmd();
        cc.name = inputName.text;
        cc.occ = curOcc;
        UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize(cc));
        UnitySingleton<UIManager>.Instance.ShowServerWait();
    }
}
