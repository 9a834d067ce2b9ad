using System.Xml.Serialization;

/// <summary>
/// A reward goods of a gods-cemetery floor: goods index and count.
/// </summary>
public class GodsGoods
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("Count")]
    public int Count;
}
