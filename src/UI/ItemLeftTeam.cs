using UnityEngine;

/// <summary>
/// One team member in the left team list (pool "ItemTeam"): child "NameLabel" (UILabel) shows the
/// name, grey while offline; "Leader" marks the team leader. Clicks go to UIQuestTrack by the row's
/// name.
/// </summary>
public class ItemLeftTeam : MonoBehaviour
{
    UILabel labName;
    GameObject objLeader;
    string memberName = string.Empty;

    public void InitData(TeamMemberInfo mem)
    {
        labName = transform.FindChild("NameLabel").GetComponent<UILabel>();
        objLeader = transform.FindChild("Leader").gameObject;
        UpdateData(mem);
    }

    public void UpdateData(TeamMemberInfo mem)
    {
        memberName = mem.szName;
        labName.text = mem.szName;
        labName.color = (mem.byOnline != 0) ? Color.white : Color.gray;
        objLeader.SetActive(UnitySingleton<DataManager>.Instance.teamLeaderID == mem.dwUserID);
    }

    public string getName()
    {
        return memberName;
    }

    /// <summary>
    /// Back to the pool, which takes the row out of the list at once.
    /// </summary>
    public void DestroyMe()
    {
        UnitySingleton<PoolManager>.Instance.BackPool("ItemTeam", gameObject);
    }
}
