/*
 * Builds the achievement panel from two grids: a category grid filled on each show from
 * achievementSet, and a task grid rebuilt for the selected category. Category 1 lists rows by
 * index from the pecial list of the first achievement entry; other categories list the keys of
 * myAchievement[type]. tBool remembers the category last built, so selecting the same one again
 * while visible does nothing. listTask maps each row's scriptIdx to its Item_Task so that
 * UpdateAchievement and BtnShow can refresh one row without a rebuild. UIExercise drives it by
 * parsing the Item_Reward suffix into SetGridTask.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIReward : UIWindow
{
    bool bInit = false;
    UIGrid taskGrid;
    UIGrid rewardGrid;
    GameObject objReward;
    GameObject objTask;

    List<Item_Reward> listReward = new List<Item_Reward>();
    /// <summary>
    /// Rows of the current task grid, keyed by script index; cleared on every rebuild.
    /// </summary>
    public Dictionary<int, Item_Task> listTask = new Dictionary<int, Item_Task>();

    UIDragControl uiDragT;  //任务
    UIDragControl uiDragR;  //奖励

    /// <summary>
    /// Category the task grid was last built for. -1 makes the first SetGridTask rebuild.
    /// </summary>
    int tBool = -1;

    public void Initcompent()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;
        rewardGrid = transform.FindChild("Reward/Grid").GetComponent<UIGrid>();
        taskGrid = transform.FindChild("Task/Grid").GetComponent<UIGrid>();
        objReward = transform.FindChild("Item_Reward").gameObject;
        objTask = transform.FindChild("Item_Task").gameObject;

        uiDragT = transform.FindChild("Task").GetComponent<UIDragControl>();
        uiDragR = transform.FindChild("Reward").GetComponent<UIDragControl>();


        objTask.SetActive(false);
        objReward.SetActive(false);
    }

    public override void Show()
    {

        // Rebuilds only when the window is not visible. base.Show comes last, so showWindow is
        // still false inside SetGridReward and SetGridTask, and both rebuild.
        Initcompent();
		if(!showWindow)
		{
			SetGridReward();
            ReShow();
		}
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// 初始化成就
    /// </summary>
    public void SetGridReward()
    {
		if(!showWindow)
		{
			// Object.Destroy only takes effect at the end of the frame. DetachChildren empties the
			// grid at once, so the old items stay out of the new layout.
			for (int i = rewardGrid.transform.childCount, j = 0; j < i; j++)
			{
				Object.Destroy(rewardGrid.transform.GetChild(j).gameObject);
			}
			rewardGrid.transform.DetachChildren();

			listReward.Clear();
			// Category numbers are 1-based: n runs from 1 to Count and becomes both the name
			// suffix and the SetData type.
			for (int n = 1; n <= UnitySingleton<DataManager>.Instance.activeReward.achievementSet.achievement.Count; n++)
			{
				AddReward(n);
			}
		}

        // The drag control is reinitialised with the category count even when the grid was not
        // rebuilt.
        uiDragR.Init(UnitySingleton<DataManager>.Instance.activeReward.achievementSet.achievement.Count, 10);
        uiDragR.ReSetItem();

        // Asks the grid to sort and lay out its children again on its next update.
        rewardGrid.sorted = true; // 确认排序
        rewardGrid.repositionNow = true;
    }

    /// <summary>
    /// 重新排列成就类型
    /// </summary>
    public void ReShow()
    {
        // Runs only when exactly four categories exist and checks the first one with pending
        // items. Example: dayNum 0 and growUpNum 2 check the second box and build category 2. With
        // no counts anywhere it falls back to category 1.
        if (listReward.Count == 4)
        {
            if (UnitySingleton<DataManager>.Instance.dayNum > 0)
            {

                listReward[0].transform.GetComponent<UICheckbox>().isChecked = true;
                SetGridTask(1);
            }
            else if (UnitySingleton<DataManager>.Instance.growUpNum > 0)
            {
                listReward[1].transform.GetComponent<UICheckbox>().isChecked = true;
                SetGridTask(2);
            }
            else if (UnitySingleton<DataManager>.Instance.roomNum > 0)
            {
                listReward[2].transform.GetComponent<UICheckbox>().isChecked = true;
                SetGridTask(3);
            }
            else if (UnitySingleton<DataManager>.Instance.relaxationNum > 0)
            {
                listReward[3].transform.GetComponent<UICheckbox>().isChecked = true;
                SetGridTask(4);
            }
            else
            {
                listReward[0].transform.GetComponent<UICheckbox>().isChecked = true;
                SetGridTask(1);
            }
        }
    }

    /// <summary>
    /// 添加成就类型
    /// </summary>
    public void AddReward(int type)
    {
        GameObject obj = (GameObject)GameObject.Instantiate(objReward);
        // With rewardGrid as their shared radio root, the category boxes act as one group. The
        // name suffix is what UIExercise parses back into the category: type 3 gives
        // "Item_Reward3".
        obj.transform.GetComponent<UICheckbox>().radioButtonRoot = rewardGrid.transform;
        obj.transform.parent = rewardGrid.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        obj.name = "Item_Reward" + type.ToString();
        obj.gameObject.SetActive(true);
        Item_Reward ir = obj.GetComponent<Item_Reward>();
        listReward.Add(ir);

        ir.SetData(type);
    }

    /// <summary>
    /// 添加成就
    /// </summary>
    public void SetGridTask(int type)
    {
        // Rebuilds when the category changed or the window is hidden. The same category while
        // visible only records tBool again.
        if (tBool != type ||!showWindow)
        {
            for (int i = taskGrid.transform.childCount, j = 0; j < i; j++)
            {
                Object.Destroy(taskGrid.transform.GetChild(j).gameObject);
            }
            taskGrid.transform.DetachChildren();

            listTask.Clear();
            if (type == 1)    //新手成就
            {
                // Category 1 uses indices 0 to pecial.Count - 1 of achievement[0] as script
                // indices; 5 entries give rows 0 to 4.
                for (int i = 0; i < UnitySingleton<DataManager>.Instance.activeReward.achievementSet.achievement[0].pecial.Count; i++)
                {
                    AddTask(type, i);
                }
            }
            else
            {
                if (UnitySingleton<DataManager>.Instance.myAchievement.ContainsKey(type))
                {
                    foreach (int key in UnitySingleton<DataManager>.Instance.myAchievement[type].Keys)
                    {
                        AddTask(type, key);
                    }
                }
                else
                {
                    // Unknown category: logs and returns with the grid already emptied and tBool
                    // left at the previous category.
                    Helper.LogError.Invoke("not find achieve type:" + type);
                    return;
                }
            }

            if (type == 1)
            {
                // The row count passed to the drag control matches the loop above for each branch.
                uiDragT.Init(UnitySingleton<DataManager>.Instance.activeReward.achievementSet.achievement[0].pecial.Count, 6);
            }
            else
            {
                uiDragT.Init(UnitySingleton<DataManager>.Instance.myAchievement[type].Count, 6);
            }

            uiDragT.ReSetItem();

            if (taskGrid.transform.GetComponent<SpringPosition>() == null)
            {
                taskGrid.transform.gameObject.AddComponent<SpringPosition>();
            }
            // Adds a SpringPosition if missing and points it at a fixed grid position, moving the
            // list back there after a rebuild.
            taskGrid.transform.GetComponent<SpringPosition>().target = new Vector3(-92.64f, 224.24f, 0);

            taskGrid.sorted = true; // 确认排序
            taskGrid.repositionNow = true;
        }

        tBool = type;
    }

    /// <summary>
    /// 添加成就
    /// </summary>
    public void AddTask(int type, int scriptIdx)
    {
        GameObject obj = (GameObject)GameObject.Instantiate(objTask);
        obj.transform.parent = taskGrid.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        // Concatenates type and scriptIdx: type 2 and key 15 give "Item_Task215".
        obj.name = "Item_Task" + type.ToString() + scriptIdx.ToString();
        obj.gameObject.SetActive(true);
        Item_Task it = obj.GetComponent<Item_Task>();

        // A duplicate scriptIdx replaces the earlier row in the map, so only the newest row
        // receives later updates.
        if (listTask.ContainsKey(scriptIdx))
        {
            listTask[scriptIdx] = it;
        }
        else
        {
            listTask.Add(scriptIdx, it);
        }
        it.CheckQueue(type, scriptIdx);
    }


    /// <summary>
    /// 更新奖励数字
    /// </summary>
    public void UpdateRewardNum(int type)
    {
        // type is 1-based like the category names. With four categories, type 2 refreshes
        // listReward[1]; types above the count are ignored.
        if (type <= listReward.Count)
        {
            listReward[type - 1].SetData(type);
        }
    }

    /// <summary>
    /// 更新成就
    /// </summary>
    public void UpdateAchievement(int scriptIdx, int idx)
    {

        int type = 0;
        // The achievement's own type is read only when GetAchieves finds the entry; otherwise
        // nothing changes. Only rows in the current task grid are refreshed.
        if (UnitySingleton<DataManager>.Instance.GetAchieves(scriptIdx, idx) != null)
        {
            type = UnitySingleton<DataManager>.Instance.achieves[scriptIdx][idx].type;
        }
        else
        {
            return;
        }

        if (listTask.ContainsKey(scriptIdx))
        {
            listTask[scriptIdx].CheckQueue(type, scriptIdx);
        }
    }

    public void BtnShow(int index, bool bShow)
    {
        // Ignored unless a row for that script index is currently built.
        if (listTask.ContainsKey(index))
        {
            listTask[index].BtnShow(bShow);
        }
    }

}
