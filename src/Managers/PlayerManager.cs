using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家管理: the players in view (each a Player on its own child object), the main player among
/// them, and the main user id (the chosen role, known before the main player is made).
/// </summary>
public class PlayerManager : UnitySingleton<PlayerManager>, IManager
{
    private Dictionary<uint, Player> players = new Dictionary<uint, Player>();
    private Player mainPlayer;
    private uint mainUserID;

    public Player GetMainPlayer()
    {
        return mainPlayer;
    }

    public uint GetMainUserID()
    {
        return mainUserID;
    }

    public void SetMainUserID(uint id)
    {
        mainUserID = id;
    }

    /// <summary>
    /// Null when the player is not loaded.
    /// </summary>
    public Player GetPlayer(uint id)
    {
        Player player;
        return players.TryGetValue(id, out player) ? player : null;
    }

    /// <summary>
    /// The player with this id, made when it is not loaded yet.
    /// </summary>
    public Player AddPlayer(uint id)
    {
        Player player = GetPlayer(id);
        if (player == null)
        {
            GameObject obj = new GameObject("Player_" + id);
            obj.transform.parent = transform;
            player = obj.AddComponent<Player>();
            player.ID = id;
            players[id] = player;
        }
        return player;
    }

    public void SetMainPlayer(Player player)
    {
        mainPlayer = player;
        mainUserID = player.ID;
        players[player.ID] = player;
    }

    /// <summary>
    /// Shows the other players the system settings allow, at most MaxShowNum of them. bHide (the
    /// change can only hide players) needs no other path: every player is checked.
    /// </summary>
    public void ResetPlayerShow(bool bHide)
    {
        int shown = 0;
        foreach (Player player in players.Values)
        {
            if (player == mainPlayer)
            {
                continue;
            }
            bool bShow = shown < LocalSetting.SysSetting.MaxShowNum && !IsShield(player);
            if (bShow)
            {
                shown++;
            }
            player.gameObject.SetActive(bShow);
        }
    }

    private bool IsShield(Player player)
    {
        SystemSetting setting = LocalSetting.SysSetting;
        bool bSameCamp = player.m_btCamp == mainPlayer.m_btCamp;
        bool bSameFamily = player.myTrade.tradeID != 0 && player.myTrade.tradeID == mainPlayer.myTrade.tradeID;
        return (setting.HideOtherCamp && !bSameCamp)
            || (setting.HideSameCamp && bSameCamp)
            || (setting.HideSameFamily && bSameFamily)
            || (setting.HideNotFriend && UnitySingleton<DataManager>.Instance.GetFriend(player.OrgName) == null);
    }

    /// <summary>
    /// 头顶显示: the other players' head boards follow the HideHeadShow setting.
    /// </summary>
    public void ResetHeadShow()
    {
        foreach (Player player in players.Values)
        {
            if (player != mainPlayer)
            {
                player.bShowHead = !LocalSetting.SysSetting.HideHeadShow;
            }
        }
    }
}
