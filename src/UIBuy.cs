/*
 * Runs a purchase dialog that lets the player choose a quantity of one item and sends a buy
 * request to the game server. One of two ShowBuy overloads opens it. The shop overload fills in
 * the item's display, price icons and unit price, and the mall overload does the same with fewer
 * price icons. Update then re-reads the quantity text box every frame and refreshes the total. The
 * add, cut and OK buttons rely on that per-frame parse. The add and cut buttons only rewrite the
 * text, and OK sends whatever Curnum the last frame parsed, using the message type recorded in the
 * type field.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// 道具的数量,这个决定了购买的个数
/// </summary>
public class UIBuy : UIWindow
{
    private UIInput InNum;

    private GoodsData goodsdata;

    private MallGoods buyMallGoods;
    private ShopGoods buyShopGoods;
    /// <summary>
    /// Sent as nNpcID in shop purchases. It keeps the value 1 until the shop overload of ShowBuy
    /// overwrites it, and is not reset when the dialog reopens.
    /// </summary>
    private int ShopType = 1;

    /// <summary>
    /// MaxNum is the upper bound on the quantity, reset to 99 on every open and raised to 999 for
    /// one UseType. Curnum is the last quantity successfully parsed from InNum.
    /// </summary>
    private int MaxNum;
    private int Curnum;
    /// <summary>
    /// 2 means a mall purchase and 3 means a shop purchase. It stays 0 until a ShowBuy runs; in
    /// that state Update draws no total and BtnOk sends nothing and only hides.
    /// </summary>
    private int type;

    private UILabel TotleLabel;
    private UILabel pricelabel;
    private UILabel NameLabel;
    private UISlicedSprite GoodsIcon;
    private UISlicedSprite GoodsLevel;
    private UISprite LevelIcon;
    private UISlicedSprite priceIcon;
    private UISlicedSprite totlepriceIcon;
    private bool bInit;



    /// <summary>
    /// Child lookups happen once, guarded by bInit. The quantity text and bounds are reset on every
    /// call, so each opening starts at quantity 1.
    /// </summary>
    private void InitCompent()
    {
        if (!bInit)
        {
            bInit = true;
            TotleLabel = transform.FindChild("AllCostNum").GetComponent<UILabel>();
            pricelabel = transform.FindChild("CostNum").GetComponent<UILabel>();
            NameLabel = transform.FindChild("GoodsName").GetComponent<UILabel>();
            GoodsIcon = transform.FindChild("GoodsIcon").GetComponent<UISlicedSprite>();
            GoodsLevel = transform.FindChild("GoodsLevel").GetComponent<UISlicedSprite>();
            LevelIcon = transform.FindChild("LevelIcon").GetComponent<UISprite>();
            InNum = transform.FindChild("InputNum").GetComponent<UIInput>();
            priceIcon = transform.FindChild("MoneyIcon").GetComponent<UISlicedSprite>();
            totlepriceIcon = transform.FindChild("MoneyIcon1").GetComponent<UISlicedSprite>();
        }

        //每次打开都重置一些数据
        InNum.text = "1";
        MaxNum = 99;
        Curnum = 1;
    }

    /// <summary>
    /// Does nothing when goodsdata is null. Otherwise it colours the name by quality and shows the
    /// grade sprite only when Quality is above 1.
    /// </summary>
    private void SetInfo()
    {
        if (goodsdata != null)
        {
            NameLabel.text = UnitySingleton<DataManager>.Instance.GetNameColor(goodsdata.Quality) + UnitySingleton<DataManager>.Instance.GetString(goodsdata.TextName) + "[-]";
            GoodsIcon.spriteName = goodsdata.IconName;

            if (goodsdata.Quality > 1)
            {
                GoodsLevel.spriteName = UnitySingleton<GoodsManager>.Instance.GetLevelIconName(goodsdata.Quality);
                GoodsLevel.gameObject.SetActive(true);
            }
            else
            {
                GoodsLevel.gameObject.SetActive(false);
            }

            if (goodsdata.UseType == 6 || goodsdata.UseType == 9 || goodsdata.UseType == 5 || goodsdata.UseType == 8)
            {
                // The sprite name is computed from GoodLevel; for example, GoodLevel 2 gives 34 +
                // 2 = 36 and the name "Icon_0036".
                LevelIcon.spriteName = "Icon_00" + (34 + goodsdata.GoodLevel).ToString();
                LevelIcon.MakePixelPerfect();
                LevelIcon.gameObject.SetActive(true);
            }
            else
            {
                LevelIcon.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Components must be resolved before base.Show, because both ShowBuy overloads call Show and
    /// then write to the labels at once.
    /// </summary>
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
                _OnClick(name);
                break;
        }
    }

    /// <summary>
    /// Add and Cut only change the text box. Curnum itself is updated by the next Update parse, so
    /// the bounds here check against the value from the previous frame.
    /// </summary>
    private void _OnClick(string name)
    {
        switch (name)
        {
            //设定数量
            case "Btn_Add":
                if (Curnum < MaxNum)
                {
                    InNum.text = (Curnum + 1).ToString();
                }
                break;
            case "Btn_Cut":
                if (Curnum > 1)
                {
                    InNum.text = (Curnum - 1).ToString();
                }
                break;
            case "Btn_Close":
                Hide();
                break;
            case "Btn_OK":
                BtnOk();
                break;
        }
    }

    public override EUIType GetUIType()
    {
        return EUIType.UIBUY;
    }

    /// <summary>
    /// 根据输入框输入的数字 计算总价格
    /// </summary>
    private void Update()
    {
        // An empty box is left alone, so Curnum keeps its previous value while the player is
        // typing.
        if (InNum.text != string.Empty)
        {


            // TryParse writes straight into Curnum, so the quantity sent by BtnOk always comes
            // from the most recent successful parse.
            if (int.TryParse(InNum.text, out Curnum))
            {
                // Values out of range are replaced by the maximum rather than clamped. With MaxNum
                // 99, typing 0 or 150 both become "99", which the next frame parses as 99.
                if (Curnum > MaxNum || Curnum <= 0)
                {
                    InNum.text = MaxNum.ToString();
                }

                if (type == 2)
                {
                    TotleLabel.text = (buyMallGoods.newprice * Curnum).ToString();
                }
                else if (type == 3)
                {
                    TotleLabel.text = (buyShopGoods.dwPrice * Curnum).ToString();
                }
            }
            else
            {
                // Text that is not a number, such as "1a", is likewise replaced with MaxNum.
                InNum.text = MaxNum.ToString();
            }

        }
    }

    /// <summary>
    /// 商场的购买
    /// </summary>
    public void ShowBuy(ShopGoods shopgoods, int shoptype)
    {
        // Show runs first so that InitCompent has reset MaxNum and the text box before this
        // overload sets its own values.
        Show();
        type = 3;
        buyShopGoods = shopgoods;
        ShopType = shoptype;
        MaxNum = 99;
        goodsdata = UnitySingleton<GoodsManager>.Instance.GetGoods((int)shopgoods.index);
        if (goodsdata.UseType == 6)
        {
            MaxNum = 999;
        }
        SetInfo();
        #region 设定总价格,单价
        // A pricetype outside the five listed values leaves both price icons with whatever sprite
        // they showed last.
        if (shopgoods.pricetype == 1)
        {
            priceIcon.spriteName = totlepriceIcon.spriteName = "Icon_0070";
        }
        else if (shopgoods.pricetype == 0)
        {
            priceIcon.spriteName = totlepriceIcon.spriteName = "Icon_0032";
        }
        else if (shopgoods.pricetype == 10)
        {
            priceIcon.spriteName = totlepriceIcon.spriteName = "Icon_0085";
        }
        else if (shopgoods.pricetype == 11)
        {
            priceIcon.spriteName = totlepriceIcon.spriteName = "Icon_0136";
        }
        else if (shopgoods.pricetype == 100)
        {
            priceIcon.spriteName = totlepriceIcon.spriteName = "Icon_0058";
        }

        InNum.text = "1";
        Curnum = 1;
        // With the quantity at 1, the total equals the unit price, so both labels start with
        // dwPrice.
        TotleLabel.text = pricelabel.text = shopgoods.dwPrice.ToString();

        #endregion
    }


    /// <param name="mallgoods">购买的商品类型</param>
    public void ShowBuy(MallGoods mallgoods)
    {
        Show();
        type = 2;
        buyMallGoods = mallgoods;
        MaxNum = 99;
        goodsdata = UnitySingleton<GoodsManager>.Instance.GetGoods((int)mallgoods.index);
        if (goodsdata.UseType == 6)
        {
            MaxNum = 999;
        }
        SetInfo();
        #region 设定总价格,单价
        if (mallgoods.pricetype == 1)
        {
            priceIcon.spriteName = totlepriceIcon.spriteName = "Icon_0070";
        }
        else if (mallgoods.pricetype == 0)
        {
            priceIcon.spriteName = totlepriceIcon.spriteName = "Icon_0032";
        }

        InNum.text = "1";
        Curnum = 1;
        // Only the unit price is set here. The total label is filled in by Update on the next
        // frame, from newprice times Curnum.
        pricelabel.text = mallgoods.newprice.ToString();

        #endregion
    }


    /// <summary>
    /// 点击"确定"按钮响应的函数
    /// </summary>
    private void BtnOk()
    {
        // Each branch serialises its own message type and sends it over the game connection. The
        // dialog hides afterwards in every case.
        if (type == 2)
        {
            MSGC2S_INCREMENTSHOPBUY msg = new MSGC2S_INCREMENTSHOPBUY();
            msg.nType = buyMallGoods.type;
            msg.posindex = buyMallGoods.posindex;
            msg.unAmount = (uint)Curnum;
            msg.dwIndex = buyMallGoods.index;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
        else if (type == 3)
        {
            MSGC2S_SHOPBUY msg = new MSGC2S_SHOPBUY();
            msg.posindex = buyShopGoods.posindex;
            msg.dwIdx = buyShopGoods.index;
            msg.nNpcID = ShopType;
            msg.unAmount = (uint)Curnum;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
        Hide();
    }

    /// <summary>
    /// Any OK button press builds a shop purchase from buyShopGoods, whatever the value of type.
    /// Every button, OK or not, then hides the dialog.
    /// </summary>
    public override void OnMessageBox(int index, EBtnType btnType)
    {
        switch (btnType)
        {
            case EBtnType.OK:
                MSGC2S_SHOPBUY msg = new MSGC2S_SHOPBUY();
                msg.posindex = buyShopGoods.posindex;
                msg.dwIdx = buyShopGoods.index;
                msg.nNpcID = ShopType;
                msg.unAmount = (uint)Curnum;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));

                break;
            case EBtnType.Cancel:
                break;
        }
        Hide();
    }

}
