/*
 * Shows the end-of-match scoreboard for a two-camp battle, filled from the server's result and
 * personal-reward messages. Open caps each camp's kill count and prints the score and the winner
 * line, along with the player's own statistics. It then sorts the players and places each one in
 * the left or right grid according to camp. Player rows are cloned from a template object and kept
 * in two lists, so later openings reuse them. InitCompent hides every pooled row before each
 * showing, and Open re-enables only the rows it fills. The OK button sends a leave request to the
 * server and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class UICampWar : UIWindow
{
    private UILabel matchnumLabel;

    private UIGrid LeftGrid;
    private UIGrid RightGrid;
    private GameObject RoleInfoObj;
    private UILabel MyKillNumLabel;
    private UILabel MyDieNumLabel;
    private UILabel MyHelpNumLabel;
    private UILabel MyExploitNumLabel;
    private UILabel LabMyKillGoOn;
    private UILabel ResultLabel;
    /// <summary>
    /// Holds references to one cloned row and its widgets. Because SetInfo only changes the objects
    /// these references point to, calling it on a copy taken from a list still updates the visible
    /// row.
    /// </summary>
    public struct RoleInfo
    {
        public GameObject Obj;
        public UISlicedSprite HeadIcon;
        public UILabel NameLabel;
        public UILabel KillNumLabel;
        public UILabel DieNumLabel;
        public UILabel HelpNumLabel;

        /// <summary>
        /// Activates the row as well as filling it, which undoes the hiding done in InitCompent for
        /// every row that is reused.
        /// </summary>
        public void SetInfo(CampPlayer info)
        {
            Obj.SetActive(true);
            HeadIcon.spriteName = MySingleton<Helper>.Instance.GetHeadIcon(info.headid);
            NameLabel.text = info.szName;
            KillNumLabel.text = info.kills.ToString();
            DieNumLabel.text = info.dies.ToString();
            HelpNumLabel.text = info.assists.ToString();
        }
    }

    private bool bInit;
    /// <summary>
    /// Pools of rows per grid that grow as needed and are never shrunk. Row i of each pool shows
    /// the i-th player of that camp in sorted order.
    /// </summary>
    private List<RoleInfo> RoleLeft = new List<RoleInfo>();
    private List<RoleInfo> RoleRight = new List<RoleInfo>();
    private List<CampPlayer> playerlist = new List<CampPlayer>();


    /// <summary>
    /// On the first call it resolves the child widgets. On later calls it only hides the pooled
    /// rows, so that rows not refilled by Open stay hidden.
    /// </summary>
    private void InitCompent()
    {
        if (bInit)
        {
            //每次创建之前把旧的清掉
            for (int i = 0; i < RoleLeft.Count; i++)
            {
                RoleLeft[i].Obj.SetActive(false);
            }
            for (int i = 0; i < RoleRight.Count; i++)
            {
                RoleRight[i].Obj.SetActive(false);
            }
            return;
        }
        bInit = true;
        matchnumLabel = base.transform.FindChild("NumLabel").GetComponent<UILabel>();
        RoleInfoObj = base.transform.FindChild("PlayerInfo").gameObject;
        LeftGrid = base.transform.FindChild("Panel1/CampInfo1").GetComponent<UIGrid>();
        RightGrid = base.transform.FindChild("Panel2/CampInfo2").GetComponent<UIGrid>();
        MyKillNumLabel = base.transform.FindChild("MyKillLabel").GetComponent<UILabel>();
        MyDieNumLabel = base.transform.FindChild("MyDieLabel").GetComponent<UILabel>();
        MyHelpNumLabel = base.transform.FindChild("MyHelpLabel").GetComponent<UILabel>();
        MyExploitNumLabel = base.transform.FindChild("MyExploitlLabel").GetComponent<UILabel>();

        LabMyKillGoOn = base.transform.FindChild("LabKillGoOn").GetComponent<UILabel>();

        ResultLabel = base.transform.FindChild("Frame/ResultLabel").GetComponent<UILabel>();

    }

    public override void Show()
    {
        InitCompent();
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void OnUIEvent(string name, EUIEvent envent)
    {
        switch (envent)
        {
            case EUIEvent.OnClick:
                {
                    // The leave request is sent before hiding, and other button names are ignored.
                    if (name.Equals("Btn_Ok"))
                    {
                        MSGC2S_LEAVECAMPBATTLE leavemsg = new MSGC2S_LEAVECAMPBATTLE();
                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(leavemsg));
                        Hide();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Show runs first, so that the pooled rows are hidden before they are refilled.
    /// </summary>
    public void Open(MSGS2C_RESULTCAMPBATTLE msg, int camp1killnum, int camp2killnum, MSGS2C_PERSONALREWARDCAMPBATTLE resmsg)
    {
        Show();
        playerlist.Clear();
        // Only the first msg.num entries are copied. playerlist is cleared first, so players from
        // a previous opening do not carry over.
        for (int i = 0; i < msg.num; i++)
        {
            playerlist.Add(msg.playerlist[i]);
        }
        // Kill totals above 150 are shown as 150, and the result line compares these capped
        // values. For example, 170 against 160 becomes 150 against 150 and is shown as a draw.
        if (camp1killnum > 150)
        {
            camp1killnum = 150;
        }
        if (camp2killnum > 150)
        {
            camp2killnum = 150;
        }
        playerlist.Sort(ComperPlayer);
        // camp2's count is printed first, on the left of "VS".
        matchnumLabel.text = camp2killnum.ToString() + "     VS     " + camp1killnum.ToString();
        MyKillNumLabel.text = resmsg.nKills.ToString();
        MyHelpNumLabel.text = resmsg.nAssists.ToString();
        MyDieNumLabel.text = resmsg.nDies.ToString();

        MyExploitNumLabel.text = msg.selfExploit.ToString();

        LabMyKillGoOn.text = msg.nScore.ToString();

        String campress = string.Empty;
        // When the capped counts are equal, the result label is cleared.
        if (camp2killnum > camp1killnum)
        {
            campress = "[3c76ff]" + UnitySingleton<DataManager>.Instance.GetString(100195) + "[-]";
            ResultLabel.text = UnitySingleton<DataManager>.Instance.GetString(100345, campress);
        }
        else if (camp2killnum < camp1killnum)
        {
            campress = "[e82a15]" + UnitySingleton<DataManager>.Instance.GetString(14310) + "[-]";
            ResultLabel.text = UnitySingleton<DataManager>.Instance.GetString(100345, campress);
        }
        else
        {
            ResultLabel.text = string.Empty;
        }

        // The indices count players per camp separately, so each camp fills its own pool starting
        // from row 0.
        int leftindex = 0;
        int rightindex = 0;
        for (int i = 0; i < playerlist.Count; i++)
        {
            if (playerlist[i].camp == (int)ECampWarTeam.ChangAn)
            {
                // An existing pooled row is reused when there is one; otherwise a row is cloned
                // from the template, attached to the grid and appended to the pool.
                if (leftindex + 1 <= RoleLeft.Count)
                {
                    RoleLeft[leftindex].SetInfo(playerlist[i]);
                }
                else
                {
                    GameObject Obj = GameObject.Instantiate(RoleInfoObj) as GameObject;
                    Obj.transform.name = "PlayerInfo" + Helper.IntToString(leftindex, 3);
                    Obj.transform.parent = LeftGrid.transform;
                    // Dragging a row moves the whole grid rather than that single row.
                    Obj.transform.GetComponent<UIDragObject>().target = LeftGrid.transform;
                    Obj.transform.localPosition = Vector3.zero;
                    Obj.transform.localScale = Vector3.one;
                    RoleInfo info = new RoleInfo();
                    info.Obj = Obj;
                    info.HeadIcon = Obj.transform.FindChild("HeadIcon").GetComponent<UISlicedSprite>();
                    info.NameLabel = Obj.transform.FindChild("NameLabel").GetComponent<UILabel>();
                    info.KillNumLabel = Obj.transform.FindChild("KillLabel").GetComponent<UILabel>();
                    info.DieNumLabel = Obj.transform.FindChild("DieLabel").GetComponent<UILabel>();
                    info.HelpNumLabel = Obj.transform.FindChild("HelpLabel").GetComponent<UILabel>();

                    info.Obj.SetActive(true);
                    info.SetInfo(playerlist[i]);
                    RoleLeft.Add(info);
                }
                leftindex++;
            }
            // A player whose camp matches neither value is not placed in either grid.
            if (playerlist[i].camp == (int)ECampWarTeam.DunHuang)
            {
                if (rightindex + 1 <= RoleRight.Count)
                {
                    RoleRight[rightindex].SetInfo(playerlist[i]);
                }
                else
                {
                    GameObject Obj = GameObject.Instantiate(RoleInfoObj) as GameObject;
                    Obj.transform.name = "PlayerInfo" + Helper.IntToString(rightindex, 3);
                    Obj.transform.parent = RightGrid.transform;
                    Obj.transform.GetComponent<UIDragObject>().target = RightGrid.transform;
                    Obj.transform.localPosition = Vector3.zero;
                    Obj.transform.localScale = Vector3.one;
                    RoleInfo info = new RoleInfo();
                    info.Obj = Obj;
                    info.HeadIcon = Obj.transform.FindChild("HeadIcon").GetComponent<UISlicedSprite>();
                    info.NameLabel = Obj.transform.FindChild("NameLabel").GetComponent<UILabel>();
                    info.KillNumLabel = Obj.transform.FindChild("KillLabel").GetComponent<UILabel>();
                    info.DieNumLabel = Obj.transform.FindChild("DieLabel").GetComponent<UILabel>();
                    info.HelpNumLabel = Obj.transform.FindChild("HelpLabel").GetComponent<UILabel>();

                    info.Obj.SetActive(true);
                    info.SetInfo(playerlist[i]);
                    RoleRight.Add(info);
                }
                rightindex++;
            }

        }
        // Sets the NGUI flag that makes each grid lay out its children again, which is needed
        // because the rows are all placed at the local origin.
        LeftGrid.repositionNow = true;
        RightGrid.repositionNow = true;
    }



    /// <summary>
    /// Sorts players by kills, most first; then by assists, most first; then by deaths, fewest
    /// first. For example, a player with 5 kills and 2 assists sorts after one with 5 kills and 4
    /// assists.
    /// </summary>
    private int ComperPlayer(CampPlayer a, CampPlayer b)
    {
        if (a.kills > b.kills)
        {
            return -1;
        }
        else if (a.kills < b.kills)
        {
            return 1;
        }
        else if (a.kills == b.kills)
        {
            if (a.assists > b.assists)
            {
                return -1;
            }
            else if (a.assists < b.assists)
            {
                return 1;
            }
            else if (a.assists == b.assists)
            {
                if (a.dies < b.dies)
                {
                    return -1;
                }
                else if (a.dies > b.dies)
                {
                    return 1;
                }
            }
        }
        // Players who are equal on all three values compare as equal, and List.Sort does not keep
        // their original order.
        return 0;
    }

    public override EUIType GetUIType()
    {
        return EUIType.UICAMPWAR;
    }

}
