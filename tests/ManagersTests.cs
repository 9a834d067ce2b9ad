/*
 * Checks the lookups the windows rely on (strings, goods, set lists and achievements from the
 * tables) and the pool's hand-out and return, using managers built by TestGame.Start(false) for
 * each test.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The lookups and rules the windows rest on, through the managers as the game creates them.
/// </summary>
public class ManagersTests
{
    public ManagersTests()
    {
        TestGame.Start(false);
    }

    [Fact]
    public void StringsGoodsSetListsAndAchievementsComeFromTheTables()
    {
        DataManager data = UnitySingleton<DataManager>.Instance;
        // The format argument "3" is placed into the string text.
        Assert.Equal("Players ahead of you: 3", data.GetString(100398, "3"));
        Assert.Equal("Collect Small Healing Pill", data.GetString(171006));
        // One id gives both the display text and a separate old name.
        Assert.Equal("灰狼", data.GetOldName(171006));

        GoodsManager goods = UnitySingleton<GoodsManager>.Instance;
        // Lookup by id and by original name return the same goods object, and an unknown id
        // returns null.
        Assert.Same(goods.GetGoods(20001), goods.GetGoods("小还丹"));
        Assert.Null(goods.GetGoods(99999));

        Assert.Equal(EVTLLST.EVTLLST_COPY, data.GetSetList(1, 3).activeIdx);
        // Unknown set-list and achievement entries come back as null.
        Assert.Null(data.GetSetList(1, 99));
        Achieves step = data.GetAchieves((int)ACHIEVEVEMENTTYPE.ACHIEVEVEMENTTYPE_LEVEL, 1);
        Assert.Equal(2, step.type);
        Assert.Equal("level", step.scriptName);
        Assert.Null(data.GetAchieves((int)ACHIEVEVEMENTTYPE.ACHIEVEVEMENTTYPE_LEVEL, 99));
    }

    [Fact]
    public void PoolHandsOutClonesAndTakesThemBackOutOfTheirGrid()
    {
        GameObject list = new GameObject("List");
        GameObject grid = new GameObject("Grid");
        GameObject template = new GameObject("Row");
        template.transform.parent = list.transform;
        PoolManager pools = UnitySingleton<PoolManager>.Instance;
        // The pool starts with one object cloned from the template, whose parent is "List".
        pools.CreatePool("Row", template, 1);

        GameObject first = pools.GetPool("Row").GetObject();
        // Asking a second time still returns a new active clone, so the pool grows beyond its
        // starting count.
        GameObject second = pools.GetPool("Row").GetObject();
        Assert.NotSame(first, second);
        Assert.True(first.activeSelf && second.activeSelf);
        first.transform.parent = grid.transform;

        // Returning an object deactivates it and moves it from the grid back under the template's
        // parent, where the next GetObject picks it up again.
        pools.BackPool("Row", first);
        Assert.False(first.activeSelf);
        Assert.Same(list.transform, first.transform.parent);
        Assert.Same(first, pools.GetPool("Row").GetObject());
    }
}
