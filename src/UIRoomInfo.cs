/*
 * Fills list rows for rooms and reward goods from table data, and drives a room panel that shows a
 * count and a countdown of the room's remaining time. RoomItem and ProductItem are plain holders
 * whose widget fields must be assigned before SetInfo is called. UIRoomInfo finds its child
 * widgets lazily in InitCompent, so SetData and RoomLifeTime also work before Show. RoomLifeTime
 * seeds the countdown that FixedUpdate then decrements.
 */
using ProtoBuf;
using UnityEngine;

public class RoomItem
{
    public int roomindex;
    public UILabel NameLabel;
    public UICheckbox Check;
    public UILabel LevelLabel;

    public int level;
    public int power;

    public RoomItem()
    {
    }

    public void SetInfo(RoomInfo info)
    {
        roomindex = info.RoomID;
        NameLabel.text = UnitySingleton<DataManager>.Instance.GetString(info.NameIndex);
        LevelLabel.text = UnitySingleton<DataManager>.Instance.GetString(100261) + ":" + info.Levellimit;
        // Each refill clears the checkbox, so a reused row never keeps an earlier selection.
        Check.isChecked = false;
        level = info.Levellimit;
        power = info.Recommendvalue;

        // Rows above the main player's level turn red, e.g. a limit of 30 with the player at level
        // 25. Rows at or below the player's level are white.
        if (info.Levellimit > UnitySingleton<PlayerManager>.Instance.GetMainPlayer().byLevel)
        {
            NameLabel.color = Color.red;
            LevelLabel.color = Color.red;
        }
        else
        {
            NameLabel.color = Color.white;
            LevelLabel.color = Color.white;
        }
    }
}

public class ProductItem
{
    public int index;
    public GameObject GoodsItem;
    public UISlicedSprite Icon;
    public UISlicedSprite Level;
    public UILabel NameLabel;
    public UILabel Numlabel;

    public ProductItem()
    {
    }

    public void SetInfo(int goodsindex, int num)
    {
        // The slot is shown before the lookup, so an unknown goods index leaves it visible with
        // whatever it held before.
        GoodsItem.SetActive(true);
        GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(goodsindex);
        if (goods != null)
        {
            index = goodsindex;
            Icon.spriteName = goods.IconName;
            NameLabel.text = UnitySingleton<DataManager>.Instance.GetNameColor(goods.Quality) +
                             UnitySingleton<DataManager>.Instance.GetString(goods.TextName) + "[-]";
            // The count label appears only for stacks above one, and the quality badge only for
            // quality above 1.
            if (num > 1)
            {
                Numlabel.gameObject.SetActive(true);
                Numlabel.text = num.ToString();
            }
            else
            {
                Numlabel.gameObject.SetActive(false);
            }

            if (goods.Quality > 1)
            {
                Level.gameObject.SetActive(true);
                Level.spriteName = UnitySingleton<GoodsManager>.Instance.GetLevelIconName(goods.Quality);
            }
            else
            {
                Level.gameObject.SetActive(false);
            }
        }
    }

    public void Close()
    {
        GoodsItem.SetActive(false);
    }
}

public class UIRoomInfo : UIWindow
{
    bool bInit = false;
    UILabel numLab;
    TweenScale tweenS;
    private Spin spin;

    private UILabel RoomTimeLable;
    private float ShowTime = 0f;
    private long lifetime = 0;

    private void InitCompent()
    {
        if (bInit)
            return;
        bInit = true;
        numLab = transform.FindChild("NumLab").GetComponent<UILabel>();
        tweenS = transform.GetComponent<TweenScale>();
        spin = transform.GetComponent<Spin>();
        RoomTimeLable = transform.FindChild("RoomTimeLable").GetComponent<UILabel>();
    }

    public override void Show()
    {
        InitCompent();
        base.Show();
    }

    public void SetData(int num)
    {
        InitCompent();
        numLab.text = UnitySingleton<DataManager>.Instance.GetString(151022) + "：" + num;
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void RoomLifeTime(long time)
    {
        InitCompent();
        RoomTimeLable.text = MySingleton<Helper>.Instance.SetLastTimeShow((int)time, 2);
        lifetime = time;
    }

    private void FixedUpdate()
    {
        ShowTime += Time.fixedDeltaTime;
        // Once more than one second has built up, lifetime drops by one and the accumulator
        // restarts at zero, dropping any overshoot.
        if(ShowTime > 1)
        {
            lifetime--;
            RoomTimeLable.text = MySingleton<Helper>.Instance.SetLastTimeShow((int)lifetime, 2);
            ShowTime = 0;
        }
    }
}
