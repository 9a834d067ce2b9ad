using System.Xml.Serialization;

/// <summary>
/// VIP 特权 (Vip.xml): the arena fights a VIP level may buy each day beyond the common limit.
/// </summary>
public class VipInfo
{
    [XmlAttribute("Level")]
    public int Level;
    [XmlAttribute("SkyFightNum")]
    public int SkyFightNum;
}
