using System.Xml.Serialization;

/// <summary>
/// The gods cemetery's texts (string ids) and the buff (Buff.xml ID) bought inside it.
/// </summary>
public class GodsCemteryInfo
{
    [XmlAttribute("Desc")]
    public int Desc;
    [XmlAttribute("EndDesc")]
    public int EndDesc;
    [XmlAttribute("buff")]
    public int buff;
}
