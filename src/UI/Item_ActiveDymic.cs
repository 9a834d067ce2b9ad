using UnityEngine;

/// <summary>
/// A dynamic activity button of the top-right list (template "Btn_Act", clones "Btn_Act_" + ID):
/// child "Icon" (UISlicedSprite) shows the activity's icon, "Label_Name" (UILabel) its name; while
/// the activity runs (state 2) "Label_State" and the effect "effect_Active_Tip_red" show, the
/// effect only while the list is open.
/// </summary>
public class Item_ActiveDymic : MonoBehaviour
{
    int curState = 0;
    bool bShowEffect = true;

    public void SetData(ActiveInfo act, int state)
    {
        curState = state;
        transform.FindChild("Icon").GetComponent<UISlicedSprite>().spriteName = act.Icon;
        transform.FindChild("Label_Name").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(act.NameIndex);
        transform.FindChild("Label_State").gameObject.SetActive(IsRunning());
        ShowEffect(bShowEffect);
    }

    public void ShowEffect(bool bShow)
    {
        bShowEffect = bShow;
        transform.FindChild("effect_Active_Tip_red").gameObject.SetActive(bShow && IsRunning());
    }

    bool IsRunning()
    {
        return curState == (int)ACTIVITIESSTATUS.ACTIVITIESSTATUS_2;
    }
}
