/*
 * Show fills zones from NetManager and rebuilds the entries; OnUIEvent turns a clicked entry's
 * name back into an index into that same array, so entry i always stands for zones[i] of the
 * latest Show.
 */
using System;
using System.Collections.Generic;
using Protocol;
using UnityEngine;

/// <summary>
/// 选服界面: the server list of the last login, one entry per server cloned from the Grid/Item
/// template and named Server000, Server001, ... in list order. Clicking an entry chooses that
/// server and connects to it.
/// </summary>
public class UILoginServer : UIWindow
{
    private UIGrid grid;
    private GameObject objItem;
    private List<GameObject> listItem = new List<GameObject>();
    private ZoneInfo[] zones = new ZoneInfo[0];

    void InitCompnent()
    {
        // grid doubles as the set-up flag, so the lookups run once.
        if (grid != null)
            return;
        grid = transform.FindChild("Grid").GetComponent<UIGrid>();
        objItem = transform.FindChild("Grid/Item").gameObject;
        objItem.SetActive(false);
    }

    public override void Show()
    {
        base.Show();
        InitCompnent();
        zones = UnitySingleton<NetManager>.Instance.GetZones();
        for (int i = 0; i < zones.Length; i++)
        {
            // Entries are reused across shows: a first Show with 3 zones clones
            // Server000–Server002, and a later Show with 2 zones reuses two and hides Server002.
            if (i >= listItem.Count)
                listItem.Add(GridItems.Add(objItem, grid, "Server" + Helper.IntToString(i, 3)));
            listItem[i].SetActive(true);
            listItem[i].transform.FindChild("Name").GetComponent<UILabel>().text = zones[i].name;
        }
        for (int i = zones.Length; i < listItem.Count; i++)
        {
            listItem[i].SetActive(false);
        }
        grid.repositionNow = true;
    }

    public override void OnUIEvent(String name, EUIEvent envent)
    {
        if (envent == EUIEvent.OnClick && name.StartsWith("Server"))
        {
            // "Server002" gives Substring "002", parsed as index 2.
            ChoseServer(zones[int.Parse(name.Substring("Server".Length))]);
        }
    }

    void ChoseServer(ZoneInfo zone)
    {
        // The chosen zone is recorded in GameApp before the login starts.
        UnitySingleton<GameApp>.Instance.CurChoseServerId = zone.id;
        UnitySingleton<GameApp>.Instance.CurChoseServerName = zone.name;
        UnitySingleton<GameApp>.Instance.CurChoseMaxServerID = zone.maxid;
        UnitySingleton<NetManager>.Instance.LoginGameServer(zone);
    }
}
