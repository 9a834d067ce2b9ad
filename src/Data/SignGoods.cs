using System.Xml.Serialization;

/// <summary>
/// A sign-in reward goods: goods index and count.
/// </summary>
public class SignGoods
{
    [XmlAttribute("index")]
    public int index;
    [XmlAttribute("count")]
    public int count;
}
