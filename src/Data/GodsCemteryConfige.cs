using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The gods cemetery table (GodsCemtery.xml): its info and its floors, from floor 0 (the entrance)
/// up, so the last floor is number Count-1.
/// </summary>
[XmlRoot("GodsCemtery")]
public class GodsCemteryConfige
{
    [XmlElement("Info")]
    public GodsCemteryInfo godsCemtery = new GodsCemteryInfo();
    [XmlElement("Floor")]
    public List<GodsReward> floors = new List<GodsReward>();
}
