/*
 * XmlSerializer model of the goods table; each Goods element becomes one GoodsData.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 物品表 (Resources/GoodsList.xml).
/// </summary>
[XmlRoot("GoodsList")]
public class GoodsConfige
{
    [XmlElement("Goods")]
    public List<GoodsData> GoodsList = new List<GoodsData>();
}
