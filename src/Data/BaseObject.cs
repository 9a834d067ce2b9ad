using UnityEngine;

/// <summary>
/// 场景对象 that can be selected: its id, kind and names (OrgName the original name used by the
/// tables, chat and relations; DisName the shown one).
/// </summary>
public abstract class BaseObject : MonoBehaviour
{
    public enum OBJECT_TYPE
    {
        NTYPE_PLAYER = 1,
        NTYPE_MONSTER,
    }

    public uint ID;
    public string OrgName = string.Empty;
    public string DisName = string.Empty;

    public abstract OBJECT_TYPE Type { get; }

    /// <summary>
    /// A tap on the role makes it the target.
    /// </summary>
    void OnClick()
    {
        UnitySingleton<UIManager>.Instance.SetSelectObject(this);
    }
}
