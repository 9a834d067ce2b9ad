using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色: a player or monster with a level, hit points and buffs.
/// </summary>
public abstract class Role : BaseObject
{
    public byte byLevel;
    public int CurHP;
    public int MaxHP;
    public List<Buff> BuffList = new List<Buff>();

    public float curHpBarValue()
    {
        return MaxHP > 0 ? (float)CurHP / MaxHP : 0f;
    }

    /// <summary>
    /// Timed buffs (LastTime > 0) count down to 0; the server removes them.
    /// </summary>
    protected virtual void Update()
    {
        foreach (Buff buff in BuffList)
        {
            if (buff.LastTime > 0)
            {
                buff.RemainderTime = Mathf.Max(0, buff.RemainderTime - Time.deltaTime);
            }
        }
    }
}
