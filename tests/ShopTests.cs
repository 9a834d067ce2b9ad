/*
 * Drives the shop, storage, settings, feedback, social profile and the remaining message families
 * through TestGame's clicks, typed input and server pushes, opening some windows through their
 * entry points. The constructor keeps the data directory that EnterGame returns, which the
 * settings test uses to read the saved preferences. GoodsBytes encodes a goods record as the
 * comma-separated byte list a server command accepts, and AddGoods pushes it into a chosen
 * container; tests wait for the package count or a goods lookup before relying on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using static TestGame;

/// <summary>
/// Shop, storage, settings, feedback, social profile and the remaining message families, driven as
/// the Player drives them; the windows nothing in the game opens yet are opened through their own
/// entry points, as their callers would.
/// </summary>
public class ShopTests
{
    /// <summary>
    /// Directory returned by EnterGame; PlayerPrefs.json is read from it and copied from it.
    /// </summary>
    readonly string data;

    public ShopTests()
    {
        data = EnterGame();
    }

    static UIManager UI
    {
        get { return UnitySingleton<UIManager>.Instance; }
    }

    static Player Main
    {
        get { return UnitySingleton<PlayerManager>.Instance.GetMainPlayer(); }
    }

    /// <summary>Byte list for a `server` command: the goods record Goods.GoodsUpdate reads.</summary>
    static string GoodsBytes(uint id, string orgName, int num, byte pos)
    {
        // Layout: 4-byte id, 4-byte name length in bytes, the UTF-8 name, 4-byte count, then one
        // slot byte; BitConverter uses the machine's byte order, so on little-endian hosts id 21
        // starts as 21,0,0,0.
        List<byte> bytes = new List<byte>(BitConverter.GetBytes(id));
        byte[] name = Encoding.UTF8.GetBytes(orgName);
        bytes.AddRange(BitConverter.GetBytes(name.Length));
        bytes.AddRange(name);
        bytes.AddRange(BitConverter.GetBytes(num));
        bytes.Add(pos);
        return string.Join(",", bytes);
    }

    static void AddGoods(EClientContainer container, uint id, string orgName, int num, byte pos)
    {
        // The container enum is sent as its integer value.
        Server("MSGS2C_ADDGOOD nContainerType=" + (int)container + " data=" + GoodsBytes(id, orgName, num, pos));
    }

    [Fact]
    public void Buy_SendsQuantityAndTotal_ZeroTakesTheMaximum()
    {
        ShopGoods offer = new ShopGoods { posindex = 4, index = 20001, dwPrice = 30, pricetype = 0 };
        UI.GetWindow<UIBuy>().ShowBuy(offer, 7);
        // Two Add clicks raise the quantity from 1 to 3, and the total is 3 × 30 = 90.
        Do("click Btn_Add", "click Btn_Add", "wait 0.1");
        Assert.Equal("3", Find<UIInput>("InputNum").text);
        Assert.Equal("90", Label("AllCostNum"));
        Assert.Equal("Icon_0032", Find<UISlicedSprite>("MoneyIcon1").spriteName);
        Do("click UIBuy/Btn_OK");
        MSGC2S_SHOPBUY buy = WaitSent<MSGC2S_SHOPBUY>();
        // The 7 passed to ShowBuy comes back as nNpcID.
        Assert.Equal(new object[] { 4, 20001u, 7, 3u }, new object[] { buy.posindex, buy.dwIdx, buy.nNpcID, buy.unAmount });
        Assert.False(UI.FindWindow<UIBuy>().showWindow);

        // Zero is no quantity: the input jumps to the limit; an emptied input keeps the last one.
        UI.GetWindow<UIBuy>().ShowBuy(offer, 7);
        // Zero jumps to the limit of 99, costing 99 × 30 = 2970.
        Do("type InputNum 0", "wait 0.1");
        Assert.Equal("99", Find<UIInput>("InputNum").text);
        Assert.Equal("2970", Label("AllCostNum"));
        // Emptying the input keeps 99; WaitSent(2) waits for the second SHOPBUY.
        Do("type InputNum \"\"", "click UIBuy/Btn_OK");
        Assert.Equal(99u, WaitSent<MSGC2S_SHOPBUY>(2).unAmount);

        // A shop's confirmation box answers to UIBuy: OK buys the shown quantity.
        UI.GetWindow<UIBuy>().ShowBuy(offer, 7);
        Do("click Btn_Add", "wait 0.1");
        // The message box is created with UIBuy as its owner, so its OK buys the 2 shown after one
        // Add.
        UI.CreateTip(false, 0, "?", UI.GetWindow<UIBuy>());
        Do("click UIMessageBox/Btn_OK");
        Assert.Equal(2u, WaitSent<MSGC2S_SHOPBUY>(3).unAmount);
        Assert.False(UI.FindWindow<UIBuy>().showWindow);

        // The mall: goods of use type 6 go up to 999, priced by newprice.
        MallGoods mall = new MallGoods { type = 2, posindex = 1, index = 40001, newprice = 5, pricetype = 1 };
        UI.GetWindow<UIBuy>().ShowBuy(mall);
        // 1500 is capped at 999, and 999 × newprice 5 = 4995.
        Do("type InputNum 1500", "wait 0.1");
        Assert.Equal("999", Find<UIInput>("InputNum").text);
        Assert.Equal("4995", Label("AllCostNum"));
        Do("click UIBuy/Btn_OK");
        MSGC2S_INCREMENTSHOPBUY inc = WaitSent<MSGC2S_INCREMENTSHOPBUY>();
        Assert.Equal(new object[] { 2, 1, 999u, 40001u }, new object[] { inc.nType, inc.posindex, inc.unAmount, inc.dwIndex });
    }

    [Fact]
    public void DrugList_PackageDrugsByIndex_PickSetsHotkey18_NoneOffersTheShop()
    {
        AddGoods(EClientContainer.PACKAGE_CONTAINER, 21, "大还丹", 3, 0);
        AddGoods(EClientContainer.PACKAGE_CONTAINER, 22, "小还丹", 1, 1);
        AddGoods(EClientContainer.PACKAGE_CONTAINER, 23, "霓裳时装", 1, 2);
        // Waits until all three goods pushes have reached the package.
        Assert.True(WaitFor(() => Main.PackageGoods.Count == 3, 2f));
        Main.byLevel = 6;
        UI.GetWindow<UIDrugList>().ShowUIDrugList();
        // At level 6 the drug list does not open; at level 7 it does.
        Assert.False(UI.FindWindow<UIDrugList>().showWindow);

        Main.byLevel = 7;
        UI.GetWindow<UIDrugList>().ShowUIDrugList();
        Do("wait 0.1");
        Assert.Equal("Icon_20001", Find<UISlicedSprite>("goods0/IconSpr").spriteName);
        // Listing follows goods index, not slot: index 20001 comes first, and 20002 with count 3
        // comes second although it sits in slot 0; the fashion item is left out, so goods2 stays
        // hidden.
        Assert.Equal("3", Label("goods1/GoodsNumLabel"));
        Assert.False(Shown("goods2"));
        Do("click goods1");
        MSGC2S_SETHOTKEY key = WaitSent<MSGC2S_SETHOTKEY>();
        // Picking an entry sets hotkey 18 to that goods index and closes the list.
        Assert.Equal(new object[] { (byte)18, 20002u }, new object[] { key.ucIndex, key.unKeyVal });
        Assert.False(UI.FindWindow<UIDrugList>().showWindow);

        Main.PackageGoods.Clear();
        Main.VipLevel = 2;
        UI.GetWindow<UIDrugList>().ShowUIDrugList();
        // With no drugs, a box built from string 160149 and the VIP level appears; OK opens the
        // shop with npc id 0.
        Assert.Equal(Str(160149, "2"), Label("UIMessageBox/Label_Text"));
        Do("click UIMessageBox/Btn_OK");
        Assert.Equal(0, WaitSent<MSGC2S_SHOPOPEN>().nNpcID);
    }

    [Fact]
    public void TempleRank_CloseButtonHides()
    {
        UI.GetWindow<UITempleRank>().Show();
        Do("click UITempleRank/Btn_Close");
        Assert.False(UI.FindWindow<UITempleRank>().showWindow);
    }

    [Fact]
    public void TempleStorage_RemoveAndSortFromMessages_SortWaitsItsCooldown()
    {
        // Three goods are placed in the temple storage container before it is opened.
        AddGoods(EClientContainer.TEMPLEFAIR_CONTAINER, 11, "圣殿令牌", 2, 2);
        AddGoods(EClientContainer.TEMPLEFAIR_CONTAINER, 12, "小还丹", 5, 1);
        AddGoods(EClientContainer.TEMPLEFAIR_CONTAINER, 13, "大还丹", 1, 0);
        Server("MSGS2C_TEMPLESTORAGE_OPEN", () => UI.FindWindow<UITempleStorage>() != null && UI.FindWindow<UITempleStorage>().showWindow);
        Assert.Equal("3 / 32", Label("Label_Capacity"));
        Assert.Equal("Icon_30001", Find<UISlicedSprite>("Box_PackageItem0/IconSpr").spriteName);

        // Removing goods 11 from container type 4 brings the capacity label to "2/32".
        Server("MSGS2C_REMOVEGOOD nContainerType=4 nID=11", () => Label("Label_Capacity") == "2/32");
        Assert.Null(Find<UISlicedSprite>("Box_PackageItem0/IconSpr"));

        // Two clicks 1.1 s apart; the sort request carries nType 4, and the button label turns red
        // while the cooldown runs.
        Do("click Btn_ClearUp", "wait 1.1", "click Btn_ClearUp");
        Assert.Equal(4u, WaitSent<MSGC2S_CLEARUPPACKET>().nType);
        Assert.StartsWith("[ff0000]", Label("Btn_ClearUp/Label"));

        // The answer: two goods with their new slots; the storage is drawn in slot order.
        Server("MSGS2C_CLEARUPPACKET data=2,0,0,0,12,0,0,0,1,13,0,0,0,0", () => UnitySingleton<DataManager>.Instance.templeStorageGoods[0].ID == 13);
        Assert.Equal("Icon_20002", Find<UISlicedSprite>("Box_PackageItem0/IconSpr").spriteName);
        Assert.Equal("5", Label("Box_PackageItem1/GoodsNumLabel"));
        Do("wait 10");
        // Ten seconds later the cooldown is over and the label shows string 100139 again.
        Assert.Equal(Str(100139), Label("Btn_ClearUp/Label"));
    }

    [Fact]
    public void SystemSetting_SavedAsTenFields_RestoredAtTheNextStart()
    {
        Do("click Btn_Function", "click Btn_Setting");
        Assert.True(UI.FindWindow<UISystemSetting>().showWindow);
        Do("click HOC", "click HOE", "click CM", "click Q3", "click CL", "click BtnClose");
        string prefs = Path.Combine(data, "PlayerPrefs.json");
        // The settings are saved as ten underscore-separated fields in PlayerPrefs.json.
        Assert.Contains("\"1_0_0_0_0_1_1_10_3_0\"", File.ReadAllText(prefs));

        LocalSetting.SysSetting.SetString(string.Empty);
        // Clearing the settings and starting again with the saved file copied in restores all ten
        // fields.
        Start(true, d => File.Copy(prefs, Path.Combine(d, "PlayerPrefs.json")));
        Assert.Equal("1_0_0_0_0_1_1_10_3_0", LocalSetting.SysSetting.GetData());
        Assert.True(LocalSetting.SysSetting.HideOtherCamp && LocalSetting.SysSetting.CloseMusic);
    }

    [Fact]
    public void OneKeyShield_HidesAllOrRestoresTheOwnChoice_FlipsWhenAllAgree()
    {
        LocalSetting.SysSetting.SetString("1_0_0_0_1_0_0_10_1_1");
        // Shielding sets all the hide flags and shows tip 160131.
        LocalSetting.SysSetting.OneKeyShield(true);
        Assert.True(LocalSetting.SysSetting.HideSameCamp && LocalSetting.SysSetting.HideNotFriend && LocalSetting.SysSetting.HideOtherEffect);
        Assert.Equal(Str(160131), Label("Label_Tip"));
        // Unshielding goes back to the player's own choice: field 0 was 1, so HideOtherCamp stays
        // on while the rest clear.
        LocalSetting.SysSetting.OneKeyShield(false);
        Assert.True(LocalSetting.SysSetting.HideOtherCamp);
        Assert.False(LocalSetting.SysSetting.HideSameCamp || LocalSetting.SysSetting.HideOtherEffect);
        Assert.Equal(Str(160132), Label("Label_Tip"));

        // Head display (slot 4) does not count: the other five agree, so each is flipped.
        LocalSetting.SysSetting.SetString("0_0_0_0_1_0_0_10_1_1");
        LocalSetting.SysSetting.OneKeyShield(false);
        Assert.True(LocalSetting.SysSetting.HideOtherCamp && LocalSetting.SysSetting.HideSameFamily);
        // With everything hidden, a second call flips all of them back, leaving nothing shielded.
        LocalSetting.SysSetting.OneKeyShield(false);
        Assert.False(LocalSetting.SysSetting.bSheildSomething());
    }

    [Fact]
    public void SaveCooldown_FromSetSettingCD_CountsDownOnTheSaveButton()
    {
        UI.ShowSysSetting();
        Do("wait 0.1");
        Assert.Equal(Str(100245), Label("BtnToSave/label"));
        Do("click CR");
        MSGC2S_SETHOTKEY key = WaitSent<MSGC2S_SETHOTKEY>();
        // Checking CR sends hotkey 17 with value 1, and the server echo writes it into HotKey[17].
        Assert.Equal(new object[] { (byte)17, 1u }, new object[] { key.ucIndex, key.unKeyVal });
        Server("MSGS2C_SETHOTKEY ucIndex=17 unKeyVal=1", () => Main.HotKey[17] == 1);
        Do("click BtnToSave");
        WaitSent<MSGC2S_ESCAPESYSSETTING>();
        uint until = (uint)(UnitySingleton<GameApp>.Instance.ServerTime / 1000) + 3;
        // The reply carries the 4 bytes of an end time 3 s ahead, so the label counts 00:03 or
        // 00:02.
        Server("MSGS2C_ESCAPESYSSETTING data=" + string.Join(",", BitConverter.GetBytes(until)), () => Label("BtnToSave/label") != Str(100245));
        Assert.Matches("^00:0[23]$", Label("BtnToSave/label"));
        Assert.True(Find<UICheckbox>("CR").isChecked);
        // After 4 s the cooldown has run out and the label is back to string 100245.
        Do("wait 4");
        Assert.Equal(Str(100245), Label("BtnToSave/label"));
    }

    [Fact]
    public void FeedBack_SentAsCharacters_TheResultClearsTheInput()
    {
        UI.ShowSysSetting();
        // Sending empty feedback only shows tip 160139.
        Do("click BtnGM", "click BtnSend");
        Assert.Equal(Str(160139), Label("Label_Tip"));
        Do("type ContentInput \"lag at 8\"", "click BtnSend");
        EventLogSuggest msg = WaitSent<EventLogSuggest>();
        Assert.Equal(Main.ID, msg.uid);
        // num is the character count: "lag at 8" has 8 characters.
        Assert.Equal(8, msg.num);
        Assert.Equal("lag at 8", string.Concat(msg.data));

        // A refusal keeps the text (the log entry behind it only marks that the answer was read).
        Do("server EventLogSuggestResult result=1");
        Server("MSGS2C_EVENTLOG_ADD data.nEventTime=1", () => UnitySingleton<DataManager>.Instance.EventLogList.Count == 1);
        Assert.Equal("lag at 8", Find<UIInput>("ContentInput").text);
        // Result 0 clears the input and shows tip 160143.
        Server("EventLogSuggestResult result=0", () => Find<UIInput>("ContentInput").text == "");
        Assert.Equal(Str(160143), Label("Label_Tip"));
    }

    [Fact]
    public void SocialInfo_OwnProfileSavedOnTheAnswer_AnotherPlayersShownReadOnly()
    {
        Main.socialName = "Old";
        Main.socialSex = 2;
        Main.byConstellation = 3;
        UI.GetWindow<UISocialInfo>().ShowType(1);
        Do("wait 0.1");
        Assert.Equal("Old", Find<UIInput>("NameInput").text);
        // socialSex 2 checks the women box.
        Assert.True(Find<UICheckbox>("womenencheck").isChecked);
        Assert.Equal(Str(160064), Label("ConstellationLabel1"));

        Do("type NameInput Lin", "type AgeInput 130", "click menCheck", "wait 0.1", "click btn_OK");
        MSGC2S_SOCIAL_MOD mod = WaitSent<MSGC2S_SOCIAL_MOD>();
        // Age 130 is sent capped at 99, and the name stays "Old" until the server answers.
        Assert.Equal(new object[] { "Lin", (byte)1, (byte)99 }, new object[] { mod.spName, mod.spGender, mod.spAge });
        Assert.Equal("Old", Main.socialName);
        // Only nResult=1 writes the new name, age and sex into the player and closes the window.
        Server("MSGS2C_SOCIAL_MOD nResult=1", () => Main.socialName == "Lin");
        Assert.Equal(new object[] { (byte)99, (byte)1 }, new object[] { Main.socialAge, Main.socialSex });
        Assert.False(UI.FindWindow<UISocialInfo>().showWindow);

        Player other = UnitySingleton<PlayerManager>.Instance.AddPlayer(2002);
        other.socialName = "Mei";
        other.socialAge = 20;
        UI.GetWindow<UISocialInfo>().ShowOther(other);
        // Type 2 shows another player's profile without inputs; OK just closes it, so the single
        // SOCIAL_MOD is still the earlier one.
        UI.GetWindow<UISocialInfo>().ShowType(2);
        Do("wait 0.1");
        Assert.Equal("Mei", Label("otherName"));
        Assert.Null(Find<UIInput>("NameInput"));
        Do("click btn_OK");
        Assert.False(UI.FindWindow<UISocialInfo>().showWindow);
        Assert.Single(Sent<MSGC2S_SOCIAL_MOD>());
    }

    [Fact]
    public void EventLog_ListSortedNewestFirst_AnAddedEntryGoesInFront()
    {
        List<stEventLog> log = UnitySingleton<DataManager>.Instance.EventLogList;
        Server("MSGS2C_EVENTLOG_LIST data[0].nEventTime=5 data[1].nEventTime=9 data[2].nEventTime=7", () => log.Count == 3);
        Server("MSGS2C_EVENTLOG_ADD data.nEventTime=12", () => log.Count == 4);
        // The list 5, 9, 7 is sorted to 9, 7, 5, and the added 12 goes in front.
        Assert.Equal(new uint[] { 12, 9, 7, 5 }, log.Select(e => e.nEventTime));
    }

    [Fact]
    public void WingIllusion_UnlockThenRebuy_KeepsTheRenewID()
    {
        Dictionary<uint, RideIllusionInfo> illusions = UnitySingleton<DataManager>.Instance.mainIllusionIndex;
        Server("MSGS2C_WINGS_ILLUSION_UNLOCK nIllusionID=3 nSecond=100 nLinkID=7", () => illusions.ContainsKey(3));
        // A rebuy updates the seconds to 500 but keeps renewID 7 from the unlock.
        Server("MSGS2C_WINGS_ILLUSION_REBUY nIllusionID=3 nSecond=500", () => illusions[3].LastSecond == 500);
        Assert.Equal(7u, illusions[3].renewID);
    }

    [Fact]
    public void CompanionAndVipMessages_ReachTheMainPlayer()
    {
        Server("MSGS2C_DAIMON_ADD id=5 baseIndex=2 level=3", () => Main.DaimonList.Count == 1);
        // The companion's baseIndex 2 becomes its Index, and deleting id 5 empties the list.
        Assert.Equal(2, Main.DaimonList[0].daimoninfo.Index);
        Server("MSGS2C_DAIMON_DEL id=5", () => Main.DaimonList.Count == 0);
        // The VIP family reads the copy-room enter value as its VIP update.
        Server("MSGS2C_UPDATEVIPVALUE value=120", () => Main.m_Vip == 120);
    }

    [Fact]
    public void Fashion_UpdateInThePackage_RewritesTheGoods()
    {
        AddGoods(EClientContainer.PACKAGE_CONTAINER, 77, "霓裳时装", 1, 5);
        Assert.True(WaitFor(() => Main.GetGoods(77) != null, 2f));
        // Fashion place 2 rewrites goods 77 with the new record, moving it from slot 5 to 9.
        Server("MSGS2C_MISC_FASHION nPlace=2 nGoodID=77 data=" + GoodsBytes(77, "霓裳时装", 1, 9), () => Main.GetGoods(77).Pos == 9);
        // The stored place reads back as the package.
        Assert.Equal(ItemMoveType.Package, (ItemMoveType)Main.GetGoods(77).nPlace);
    }
}
