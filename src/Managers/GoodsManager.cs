using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 物品管理: the goods table (Resources/GoodsList.xml), by goods index and by original name.
/// </summary>
public class GoodsManager : UnitySingleton<GoodsManager>, IManager
{
    private Dictionary<int, GoodsData> goodsByIndex = new Dictionary<int, GoodsData>();
    private Dictionary<string, GoodsData> goodsByName = new Dictionary<string, GoodsData>();

    void Awake()
    {
        GoodsConfige conf = MyXML.LoadXml<GoodsConfige>(Resources.Load("GoodsList") as TextAsset);
        foreach (GoodsData data in conf.GoodsList)
        {
            goodsByIndex[data.GoodIndex] = data;
            goodsByName[data.OrgName] = data;
        }
    }

    /// <summary>
    /// Null when the index is not in the table.
    /// </summary>
    public GoodsData GetGoods(int index)
    {
        GoodsData data;
        return goodsByIndex.TryGetValue(index, out data) ? data : null;
    }

    /// <summary>
    /// Null when no goods has this original name.
    /// </summary>
    public GoodsData GetGoods(string orgName)
    {
        GoodsData data;
        return goodsByName.TryGetValue(orgName, out data) ? data : null;
    }

    /// <summary>
    /// The sprite of the quality badge (品质框).
    /// </summary>
    public string GetLevelIconName(int quality)
    {
        return "Quality_" + quality;
    }
}
