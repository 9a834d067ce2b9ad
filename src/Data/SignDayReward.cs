using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The rewards of one day of continuous sign-in (at most six goods).
/// </summary>
public class SignDayReward
{
    [XmlElement("Goods")]
    public List<SignGoods> dayrewardlist = new List<SignGoods>();
}
