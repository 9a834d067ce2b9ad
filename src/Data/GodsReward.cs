using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 神之墓地 floor: the power it asks for and what clearing it gives (exp, 历练, goods).
/// </summary>
public class GodsReward
{
    [XmlAttribute("Level")]
    public int Level;
    [XmlAttribute("power")]
    public int power;
    [XmlAttribute("Exp")]
    public int Exp;
    [XmlAttribute("Lilian")]
    public int Lilian;
    [XmlElement("Goods")]
    public List<GodsGoods> godsGoods = new List<GodsGoods>();
}
