using System.Xml.Serialization;

/// <summary>
/// 物品表 (GoodsList.xml) 一行: index and original name are the keys; textname is the string id of
/// the shown name.
/// </summary>
public class GoodsData
{
    [XmlAttribute("index")]
    public int GoodIndex;
    [XmlAttribute("name")]
    public string OrgName = string.Empty;
    [XmlAttribute("textname")]
    public int TextName;
    [XmlAttribute("icon")]
    public string IconName = string.Empty;
    [XmlAttribute("quality")]
    public int Quality;
    [XmlAttribute("usetype")]
    public int UseType;
    [XmlAttribute("level")]
    public int GoodLevel;
}
