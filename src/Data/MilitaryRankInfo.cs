using System.Xml.Serialization;

/// <summary>
/// 军衔 (MilitaryRank.xml): the rank reached at Honour duel honour; NameIndex its string id.
/// </summary>
public class MilitaryRankInfo
{
    [XmlAttribute("Honour")]
    public int Honour;
    [XmlAttribute("NameIndex")]
    public int NameIndex;
}
