using System.Xml.Serialization;

/// <summary>
/// A trade war reward: goods index and the string id of its description.
/// </summary>
public class TradeGoodsInfo
{
    [XmlAttribute("Index")]
    public int Index;
    [XmlAttribute("GoodDescIndex")]
    public int GoodDescIndex;
}
