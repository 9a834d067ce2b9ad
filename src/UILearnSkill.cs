/*
 * Queues newly learned skills and shows them one at a time on a sliding panel. ShowSkill appends
 * an id, and only the first id added to an empty queue opens the panel. A click opens the skill
 * window for the shown skill's category. It then drops that skill and shows the next, or hides the
 * panel when none are left.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>技能学习
/// </summary>

public class UILearnSkill : MonoBehaviour
{
    UILabel labSkill;
    
    TweenPosition tweenPos;

    UISlicedSprite sprIcon;

    bool bInit = false;

    string iconName;

    int curOpenType;

    /// <summary>
    /// Pending skill ids. The element at index 0 is always the one currently displayed.
    /// </summary>
    List<int> showList=new List<int>();

    private void InitCompent()
    {
        if (bInit) return;
        bInit = true;

        tweenPos = GetComponent<TweenPosition>();
        labSkill = transform.FindChild("Label_Name").GetComponent<UILabel>();
        sprIcon=transform.FindChild("SprIcon").GetComponent<UISlicedSprite>();
    }

    public void ShowSkill(int skillID)
    {
        showList.Add(skillID);
        // When a skill is already on screen, a new id only waits in the queue until the clicks
        // before it are handled.
        if (showList.Count == 1)
        {
            Show();
        }
    }

    void _ShowSkill(int skilliD)
    {
        // While the guide is showing, the three listed ids slide to z 50. Every other case uses z
        // 950.
        if (UnitySingleton<UIManager>.Instance.IsShowGuide)
        {
            if (skilliD == 10001 || skilliD == 20001 || skilliD == 30001)
            {
                tweenPos.to.z = 50;
            }
            else
            {
                tweenPos.to.z = 950;
            } 
        }
        else
        {
            tweenPos.to.z = 950;
        }

        
        // The target is changed before Reset, then the object is activated and the tween enabled,
        // so each skill replays the slide from its start.
        tweenPos.Reset();
        gameObject.SetActive(true);
        tweenPos.enabled = true;

        SkillOne skill = UnitySingleton<DataManager>.GetInstance().GetSkillByID(skilliD);

        // Maps the skill's type to the category later passed to ShowSkillInType: passive gives 2,
        // state buff gives 1, and special or any other type gives 0.
        switch ((SkillType)skill.SkillType)
        {
            case SkillType.SKILL_TYPE_PASSIVITY:
                curOpenType = 2;
                break;
            case SkillType.SKILL_TYPE_SPECIALL:
                curOpenType = 0;
                break;
            case SkillType.SKILL_TYPE_STATE_BUFF:
                curOpenType = 1;
                break;
            default:
                curOpenType = 0;
                break;
        }
        

        sprIcon.spriteName = skill.IconName;
        // The label joins string 110280 and the skill's localized name.
        labSkill.text = UnitySingleton<DataManager>.GetInstance().GetString(110280) + UnitySingleton<DataManager>.GetInstance().GetString(skill.SkillName);
        iconName = skill.IconName;
    }

    private void OnClick()
    {
        UnitySingleton<UIManager>.Instance.ShowSkillInType(curOpenType);
        // The clicked skill is removed only after its category window is opened, so the next head
        // of the queue becomes the displayed skill.
        showList.RemoveAt(0);
        if (showList.Count > 0)
        {
            _ShowSkill(showList[0]);
        }
        else
        {
            Hide();
        }
        
    }

    private void Show()
    {
        
        InitCompent();
        if (showList.Count > 0)
        {
            _ShowSkill(showList[0]);
        }
    }

    private void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
