using System;
using System.Collections.Generic;
using Protocol;
using UnityEngine;

/// <summary>
/// 选择角色界面: the account's roles on the chosen server, one entry per role cloned from the
/// Grid/Item template. The selected role is PlayerManager's main user id, which Btn_EnterGame and
/// Btn_DeltRole (handled by UILoginController) send, and its model is shown. The ChangeName panel renames a role the
/// server asks to rename.
/// </summary>
public class UIEnterGame : UIWindow
{
    private UIGrid grid;
    private GameObject objItem;
    private GameObject objChangeName;
    private UIInput inputName;
    private List<GameObject> listItem = new List<GameObject>();
    private List<CharInfo> listChar = new List<CharInfo>();
    private uint changeNameID;

    void InitCompnent()
    {
        if (grid != null)
            return;
        grid = transform.FindChild("Grid").GetComponent<UIGrid>();
        objItem = transform.FindChild("Grid/Item").gameObject;
        objItem.SetActive(false);
        objChangeName = transform.FindChild("ChangeName").gameObject;
        inputName = objChangeName.transform.FindChild("Input_Name").GetComponent<UIInput>();
        objChangeName.SetActive(false);
    }

    public override void Show()
    {
        base.Show();
        InitCompnent();
        UpdateList();
    }

    /// <summary>
    /// The role list from the server; the first role is selected.
    /// </summary>
    public void SetCharList(CharInfo[] chars)
    {
        listChar = new List<CharInfo>(chars);
        SelectChar(listChar.Count > 0 ? listChar[0].id : 0);
    }

    /// <summary>
    /// A role just created joins the list, selected.
    /// </summary>
    public void AddChar(CharInfo info)
    {
        listChar.Add(info);
        SelectChar(info.id);
    }

    /// <summary>
    /// A deleted role leaves the list; when it was the selected one the first role is selected.
    /// </summary>
    public void DeleteChar(uint id)
    {
        listChar.RemoveAll(c => c.id == id);
        if (UnitySingleton<PlayerManager>.Instance.GetMainUserID() == id)
            SelectChar(listChar.Count > 0 ? listChar[0].id : 0);
        else
            UpdateList();
    }

    public int GetCharCount()
    {
        return listChar.Count;
    }

    /// <summary>
    /// The selected role's occupation model is shown, as on the create role window.
    /// </summary>
    void SelectChar(uint id)
    {
        UnitySingleton<PlayerManager>.Instance.SetMainUserID(id);
        CharInfo info = listChar.Find(c => c.id == id);
        if (info != null)
            GetComponentInParent<UILoginController>().ChangeOcc(info.occ);
        UpdateList();
    }

    /// <summary>
    /// Entries are named Role000, Role001, ... in list order; the selected one shows its Select
    /// child.
    /// </summary>
    void UpdateList()
    {
        if (grid == null)
            return;
        uint selected = UnitySingleton<PlayerManager>.Instance.GetMainUserID();
        for (int i = 0; i < listChar.Count; i++)
        {
            if (i >= listItem.Count)
                listItem.Add(GridItems.Add(objItem, grid, "Role" + Helper.IntToString(i, 3)));
            Transform item = listItem[i].transform;
            item.gameObject.SetActive(true);
            item.FindChild("Name").GetComponent<UILabel>().text = listChar[i].name;
            item.FindChild("Level").GetComponent<UILabel>().text = "LV." + listChar[i].level.ToString();
            item.FindChild("Select").gameObject.SetActive(listChar[i].id == selected);
        }
        for (int i = listChar.Count; i < listItem.Count; i++)
        {
            listItem[i].SetActive(false);
        }
        grid.repositionNow = true;
    }

    /// <summary>
    /// The server asks for a new name for this role: it is selected and the rename panel opens.
    /// </summary>
    public void ShowChangeName(uint userid)
    {
        CharInfo info = listChar.Find(c => c.id == userid);
        if (info == null)
            return;
        InitCompnent();
        changeNameID = userid;
        SelectChar(userid);
        inputName.text = info.name;
        objChangeName.SetActive(true);
    }

    /// <summary>
    /// The role was renamed: its entry shows the new name and the rename panel closes.
    /// </summary>
    public void UpDateUserInfo(uint userid, String username)
    {
        CharInfo info = listChar.Find(c => c.id == userid);
        if (info == null)
            return;
        info.name = username;
        if (objChangeName != null)
            objChangeName.SetActive(false);
        UpdateList();
    }

    public override void OnUIEvent(String name, EUIEvent envent)
    {
        if (envent != EUIEvent.OnClick)
            return;
        if (name.StartsWith("Role"))
        {
            SelectChar(listChar[int.Parse(name.Substring("Role".Length))].id);
            return;
        }
        switch (name)
        {
            case "Btn_ChangeName":
                if (string.IsNullOrEmpty(inputName.text))
                {
                    UnitySingleton<UIManager>.Instance.CreateTip(true, 110407);
                    break;
                }
                ChangeNameSelectUserCmd cc = new ChangeNameSelectUserCmd();
                cc.charid = changeNameID;
                cc.name = inputName.text;
                UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize(cc));
                break;
            case "Btn_CloseChange":
                objChangeName.SetActive(false);
                break;
        }
    }
}
