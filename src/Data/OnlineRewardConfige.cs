using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 在线奖励 (OnlineReward.xml), in the order they are given (the player's OnlineRewardID).
/// </summary>
[XmlRoot("OnlineReward")]
public class OnlineRewardConfige
{
    [XmlElement("Reward")]
    public List<OnlineRewardInfo> onlinereward = new List<OnlineRewardInfo>();
}
