using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 商战奖励 (TradeWarGoods.xml), at most two.
/// </summary>
[XmlRoot("TradeWarGoods")]
public class TradeWarGoodsConfige
{
    [XmlElement("Goods")]
    public List<TradeGoodsInfo> TradeGoodsList = new List<TradeGoodsInfo>();
}
