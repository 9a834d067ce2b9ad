/*
 * Fills one achievement row and answers its clicks. CheckQueue caches the children once, then
 * looks up the player's record and the table entry for the row. It writes the name, the progress
 * clamped to the goal and the reward icon, and picks the claim button or the claimed mark. It also
 * keeps curType, curScriptIdx, curIdx and goods, which OnUIEvent later reads for the tips and the
 * claim request. CheckQueue must therefore have run before either click is handled.
 */
using UnityEngine;

/// <summary>
/// One achievement row of the achievement tab (UIReward): type 1 (新手) shows goal scriptIdx of the
/// first category's Special list, other types the player's current step of chain scriptIdx
/// (DataManager.myAchievement). Children as Item_Active: "NameLabel", "CompletLabel" (progress),
/// "IconSpr" (first reward's goods, click: its tips), "GoodsNumLabel", "btn_Get" (claim) and
/// "isGet" (claimed).
/// </summary>
public class Item_Task : UIController
{
    UILabel labName;
    UILabel labCur;
    UISlicedSprite sprIcon;
    UILabel labNum;
    GameObject btnGet;
    GameObject objLabGet;

    GoodsData goods;
    int curType;
    int curScriptIdx;
    int curIdx;

    void InitCompent()
    {
        // labName is set last-but-five together with the other children, so one null check tells
        // whether all six were looked up.
        if (labName != null)
        {
            return;
        }
        labName = transform.FindChild("NameLabel").GetComponent<UILabel>();
        labCur = transform.FindChild("CompletLabel").GetComponent<UILabel>();
        sprIcon = transform.FindChild("IconSpr").GetComponent<UISlicedSprite>();
        labNum = transform.FindChild("GoodsNumLabel").GetComponent<UILabel>();
        btnGet = transform.FindChild("btn_Get").gameObject;
        objLabGet = transform.FindChild("isGet").gameObject;
    }

    public void CheckQueue(int type, int scriptIdx)
    {
        InitCompent();
        DataManager data = UnitySingleton<DataManager>.Instance;
        curType = type;
        curScriptIdx = scriptIdx;

        Achieves ach = null;
        // ach stays null when the player has no record for this type and script. The type-1 branch
        // works without it, but the other branch reads ach.idx, so it needs the record.
        if (data.myAchievement.ContainsKey(type) && data.myAchievement[type].ContainsKey(scriptIdx))
        {
            ach = data.myAchievement[type][scriptIdx];
        }

        int nameID;
        string scriptName;
        int target;
        string rewardName;
        // Type-1 rows never read a count from their special reward, so they always show as one.
        int rewardCount = 1;
        if (type == 1)
        {
            AchievementSpecial special = data.activeReward.achievementSet.achievement[0].pecial[scriptIdx];
            curIdx = special.Index;
            nameID = special.StringID;
            scriptName = special.ScriptName;
            target = special.level;
            rewardName = special.pecialReward[0].Name;
        }
        else
        {
            // Category type-1 holds the chains. The chain is the one whose achievementType equals
            // scriptIdx, and its shown step is the queue entry whose Idx matches the player's
            // current idx.
            AchievementList list = data.activeReward.achievementSet.achievement[type - 1].list.Find(l => (int)l.achievementType == scriptIdx);
            curIdx = ach.idx;
            AchievementQueue queue = list.queue.Find(q => q.Idx == ach.idx);
            nameID = queue.StringID;
            scriptName = list.ScriptName;
            target = queue.ScriptParams;
            rewardName = queue.reward[0].Name;
            rewardCount = queue.reward[0].Count;
        }

        labName.text = data.GetString(nameID);
        // Clamped so overshoot is hidden: a value of 12 against a goal of 10 shows "10 / 10" in
        // green.
        int nCur = Mathf.Min(UnitySingleton<PlayerManager>.Instance.GetMainPlayer().GetIntData(scriptName), target);
        labCur.text = nCur.ToString() + " / " + target.ToString();
        bool bDone = nCur >= target;
        labName.color = bDone ? Color.green : Color.white;
        labCur.color = labName.color;

        goods = UnitySingleton<GoodsManager>.Instance.GetGoods(rewardName);
        sprIcon.spriteName = goods.IconName;
        labNum.gameObject.SetActive(rewardCount > 1);
        labNum.text = rewardCount.ToString();

        // nReward: 0 not yet claimed
        bool bGot = ach != null && ach.nReward != 0;
        // The claim button needs the goal reached and not yet claimed. The mark shows once
        // claimed, whatever the progress.
        btnGet.SetActive(bDone && !bGot);
        objLabGet.SetActive(bGot);
    }

    /// <summary>
    /// true: the claim button; false: the claimed mark.
    /// </summary>
    public void BtnShow(bool bShow)
    {
        InitCompent();
        btnGet.SetActive(bShow);
        objLabGet.SetActive(!bShow);
    }

    public override void OnUIEvent(string name, EUIEvent envent)
    {
        if (envent != EUIEvent.OnClick)
        {
            return;
        }
        switch (name)
        {
            case "IconSpr":
                // goods is the reward of the last CheckQueue.
                UnitySingleton<UIManager>.Instance.ShowGoodsTips(goods, ShowType.SHOW_OTHER);
                break;
            case "btn_Get":
                // The request names the exact step shown. The row is left unchanged here, so
                // BtnShow or a new CheckQueue must switch it.
                MSGC2S_REWARDACHIEVEMENT msg = new MSGC2S_REWARDACHIEVEMENT();
                msg.nType = curType;
                msg.nScriptIdx = curScriptIdx;
                msg.nIdx = curIdx;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                break;
        }
    }
}
