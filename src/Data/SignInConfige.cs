using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 签到奖励 (SignInReward.xml): one Day element per day of continuous sign-in, the first day first.
/// </summary>
[XmlRoot("SignInReward")]
public class SignInConfige
{
    [XmlElement("Day")]
    public List<SignDayReward> rewardlist = new List<SignDayReward>();
}
