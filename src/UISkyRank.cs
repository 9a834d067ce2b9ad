/*
 * Shows a ranking grid of up to twenty players together with the main player's own rank.
 * InitSkyRank opens the window through Show, which caches the twenty row widgets once, then fills
 * one row per message entry and hides the rest. The only click handled, btn_SkyClose, hides the
 * window.
 */
using UnityEngine;

public class UISkyRank : UIWindow
{
    public struct CheckInfo
    {
        public uint Playerid;

        public UICheckbox Checkbox;

        public UILabel NameLabel;

        public UILabel LevelLabel;

        public UILabel AtackLabel;

        public UILabel RankingLabel;

        public UISlicedSprite SexICon;

        public UISlicedSprite QIcon;
    }

    /// <summary>
    /// Twenty rows; a row's index equals the digit in its CheckBox0..CheckBox19 name.
    /// </summary>
    private UISkyRank.CheckInfo[] PlayerInfo = new UISkyRank.CheckInfo[20];

    private bool bShow;

    private UILabel RankLabel;

    private UIGrid grid;

    private bool binit;

    /// <summary>
    /// Row children are numbered from 0 here; every row starts unchecked and hidden until
    /// InitSkyRank fills it.
    /// </summary>
    private void InitCompent()
    {
        if (this.binit)
        {
            return;
        }
        this.binit = true;
        this.RankLabel = base.transform.FindChild("Label_Rank").GetComponent<UILabel>();
        this.grid = base.transform.FindChild("Panel_Sky/Grid").GetComponent<UIGrid>();
        for (int i = 0; i < 20; i++)
        {
            this.PlayerInfo[i].Playerid = 0u;
            this.PlayerInfo[i].Checkbox = this.grid.transform.FindChild("CheckBox" + i.ToString()).GetComponent<UICheckbox>();
            this.PlayerInfo[i].NameLabel = this.PlayerInfo[i].Checkbox.transform.FindChild("NameLabel").GetComponent<UILabel>();
            this.PlayerInfo[i].LevelLabel = this.PlayerInfo[i].Checkbox.transform.FindChild("LevelLabel").GetComponent<UILabel>();
            this.PlayerInfo[i].AtackLabel = this.PlayerInfo[i].Checkbox.transform.FindChild("AtackLabel").GetComponent<UILabel>();
            this.PlayerInfo[i].RankingLabel = this.PlayerInfo[i].Checkbox.transform.FindChild("RankLabel").GetComponent<UILabel>();
            this.PlayerInfo[i].SexICon = this.PlayerInfo[i].Checkbox.transform.FindChild("SexIcon").GetComponent<UISlicedSprite>();
            this.PlayerInfo[i].QIcon = this.PlayerInfo[i].Checkbox.transform.FindChild("QIcon").GetComponent<UISlicedSprite>();
            this.PlayerInfo[i].Checkbox.isChecked = false;
            this.PlayerInfo[i].Checkbox.gameObject.SetActive(false);
        }
    }

    public override void Show()
    {
        this.InitCompent();
        this.bShow = true;
        base.Show();
    }

    public override void Hide()
    {
        this.bShow = false;
        base.Hide();
    }

    public override void OnUIEvent(string name, EUIEvent envent)
    {
        EUIEvent eUIEvent = envent;
        if (eUIEvent <= EUIEvent.Released)
        {
            this.Onclick(name);
        }
    }

    /// <summary>
    /// Fills rows in message order with no sorting; Show runs first so the widgets are cached and
    /// bShow is set.
    /// </summary>
    public void InitSkyRank(MSGS2C_LEVELARENA_PLAYER_LIST msg)
    {
        this.Show();
        if (!this.bShow)
        {
            return;
        }
        this.RankLabel.text = msg.nSelfRank.ToString();
        for (int i = 0; i < (int)msg.nRanksNum; i++)
        {
            this.PlayerInfo[i].Checkbox.gameObject.SetActive(true);
            this.PlayerInfo[i].Playerid = msg.data[i].nPlayerID;
            this.PlayerInfo[i].NameLabel.text = msg.data[i].sPlayerName;
            this.PlayerInfo[i].AtackLabel.text = msg.data[i].nFightPower.ToString();
            this.PlayerInfo[i].LevelLabel.text = "LV." + msg.data[i].nLevel.ToString();
            this.PlayerInfo[i].RankingLabel.text = msg.data[i].nRank.ToString();
            // Sprite names are built by concatenation: Occ 2 gives "Icon_0002", and sex 1 gives 14
            // + 1, so "Icon_0015".
            this.PlayerInfo[i].QIcon.spriteName = "Icon_000" + msg.data[i].Occ.ToString();
            this.PlayerInfo[i].SexICon.spriteName = "Icon_00" + (14 + msg.data[i].sex).ToString();
        }
        // Rows past the entry count are hidden so players from an earlier list do not stay
        // visible.
        if (msg.nRanksNum < 20u)
        {
            for (int j = (int)msg.nRanksNum; j < 20; j++)
            {
                this.PlayerInfo[j].Checkbox.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only the close button is handled; any other name is ignored.
    /// </summary>
    private void Onclick(string name)
    {
        string text = name;
        if (text != null && text == "btn_SkyClose")
        {
            this.Hide();
        }
    }
}
