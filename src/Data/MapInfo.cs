/*
 * XmlSerializer model of the map table: each Map element under the Maps root becomes one MapInfo,
 * with its attributes in fields and its Region element nested.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 地图表 (Resources/MapInfo.xml)
/// </summary>
[XmlRoot("Maps")]
public class MapConfig
{
    [XmlElement("Map")]
    public List<MapInfo> MapList = new List<MapInfo>();
}

[XmlRoot("Map")]
public class MapInfo
{
    [XmlAttribute("id")]
    public int MapID;

    [XmlAttribute("name")]
    public string MapName;

    [XmlAttribute("tip")]
    public string TipName;              //进入地图时的提示名

    [XmlAttribute("scene")]
    public string SceneName;

    /// <summary>
    /// Read by SCENETYPE member name; an unknown name fails deserialization.
    /// </summary>
    [XmlAttribute("type")]
    public SCENETYPE SceneType;

    [XmlElement("Rlist")]
    public RegionList Rlist = new RegionList();

    public class RegionList
    {
        [XmlElement("Region")]
        public RegionInfo regioninfo = new RegionInfo();
    }

    public class RegionInfo
    {
        /// <summary>
        /// Left 0 when the attribute is absent.
        /// </summary>
        [XmlAttribute("IsShow")]
        public int IsShow;              //1: 副本不显示剩余时间
    }
}
