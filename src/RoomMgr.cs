/*
 * XmlSerializer mappings for the dungeon configuration. A GameCopies root holds CopyInfo elements,
 * each carrying attributes for entry limits, rewards and display. Each also holds a nested list of
 * required entry goods, opening times and the goods dropped on victory. RoomName turns a room's
 * type into a colored display name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


/// <summary>
/// 副本信息
/// </summary>
[XmlRoot("GameCopies")]
public class RoomConfige {
    /// <summary>
    /// XmlElement on a list means CopyInfo elements sit directly under the root, with no wrapper
    /// element. Attribute and element names are matched case-sensitively, as with Single below.
    /// </summary>
    [XmlElement("CopyInfo")]
    public List<RoomInfo> RoomList = new List<RoomInfo>();
}

[XmlRoot("CopyInfo")]
public class RoomInfo {
    [XmlAttribute("id")]
    public int RoomID;

    [XmlAttribute("nameid")]
    public int NameIndex;

    [XmlAttribute("levellimit")]
    public int Levellimit;

    [XmlAttribute("recommendlevel")]
    public int Recommendlevel;
    [XmlAttribute("roomtype")]
    public int Roomtype;
    [XmlAttribute("recommendvalue")]
    public int Recommendvalue;
    [XmlAttribute("timedescid")]
    public int timedescid;
    [XmlAttribute("star")]
    public int star;
    [XmlAttribute("enternumlimit")]
    public int Enternumlimit;
    [XmlAttribute("costpower")]
    public int Costpower;
    [XmlAttribute("Single")]
    public int Single;

    [XmlAttribute("rolenum")]
    public int RoleNum;
    [XmlAttribute("scriptname")]
    public string ScriptName;
    [XmlAttribute("texturename")]
    public string TextureName;
    [XmlAttribute("enternumscript")]
    public string EnterNumScript;

    /// <summary>
    /// No initializer, so enterList stays null when a CopyInfo has no EnterGoodsList element. By
    /// contrast, time and GoodsList are created up front and start non-null.
    /// </summary>
    [XmlElement("EnterGoodsList")]
    public EnterCopyGoods enterList;//进入副本需要物品

    [XmlAttribute("partakenumindex")]
    public int PartakeNumIndex; //n次副本（文本索引）
    [XmlAttribute("partaketimes")]
    public int PartakeTimes;    //储存n次副本的次数
    [XmlAttribute("lasttimeindex")]
    public int LastTimeIndex;   //剩余时间索引
    [XmlAttribute("lasttime")]
    public int LastTime;        //剩余时间
    [XmlAttribute("timedescindex")]
    public int TimeDescIndex;   //几点开启（描述文本索引）

    [XmlElement("Times")]
    public Times time = new Times();//开启时间

    [XmlAttribute("winaward")]
    public int WinaWard;                //胜利产出
    [XmlAttribute("loseaward")]
    public int LoseaWard;               //失败产出
    [XmlAttribute("wardesc")]
    public int WarDesc;                 //战局说明
    [XmlElement("DropGoods")]
    public List<ProductGoods> GoodsList = new List<ProductGoods>();//胜利产出物品

    /// <summary>
    /// Looks up the name text by NameIndex and wraps it with Helper.SetColor, using a hex color
    /// chosen by Roomtype. Types 1, 2 or 7, 3, and 5 or 6 each map to one color. Any other type,
    /// for example 4, returns an empty string without looking up the name.
    /// </summary>
    public string RoomName() {
        if (Roomtype == 1) {
            return Helper.SetColor(UnitySingleton<DataManager>.Instance.GetString(NameIndex), "0070dd");
        } else if (Roomtype == 2 || Roomtype == 7) {
            return Helper.SetColor(UnitySingleton<DataManager>.Instance.GetString(NameIndex), "a335ee");
        } else if (Roomtype == 3) {
            return Helper.SetColor(UnitySingleton<DataManager>.Instance.GetString(NameIndex), "ff8000");
        } else if (Roomtype == 5 || Roomtype == 6) {
            return Helper.SetColor(UnitySingleton<DataManager>.Instance.GetString(NameIndex), "1eff00");
        } else {
            return string.Empty;
        }

    }
}
[XmlRoot("DropGoods")]
public class ProductGoods {
    [XmlAttribute("index")]
    public int Goodsindex;
    [XmlAttribute("num")]
    public int GoodsNum;
}

[XmlRoot("EnterGoodsList")]
public class EnterCopyGoods {
    [XmlElement("EnterGoods")]
    public List<EnterCopyGoodInfo> goodInfo = new List<EnterCopyGoodInfo>();
}

[XmlRoot("EnterGoods")]
public class EnterCopyGoodInfo {
    [XmlAttribute("goodsIndex")]
    public int goodIndex;              //进入副本所需material index
    [XmlAttribute("goodsNum")]
    public int goodsNum;               //进入副本所需material num    
}
