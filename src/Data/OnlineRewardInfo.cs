using System.Xml.Serialization;

/// <summary>
/// An online reward: the seconds online it needs.
/// </summary>
public class OnlineRewardInfo
{
    [XmlAttribute("Time")]
    public int Time;
}
