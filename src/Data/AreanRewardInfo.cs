using System.Xml.Serialization;

/// <summary>
/// 竞技场每日奖励 (AreanDayReward.xml): gold and 威望 for a rank from minrank to maxrank.
/// </summary>
public class AreanRewardInfo
{
    [XmlAttribute("minrank")]
    public int minrank;
    [XmlAttribute("maxrank")]
    public int maxrank;
    [XmlAttribute("gold")]
    public int gold;
    [XmlAttribute("weiwang")]
    public int weiwang;
}
