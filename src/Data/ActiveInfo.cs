using System.Xml.Serialization;

/// <summary>
/// 活动 (Activities.xml Active): the activity button's name and icon, its weekly start times and
/// length (LastTime, seconds). BShow 1: hidden while the country state of ID is set; BaoKu 14: the
/// vault, hidden once its script variable reaches Max; TradeWar 1: the trade war.
/// </summary>
public class ActiveInfo
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("NameIndex")]
    public int NameIndex;
    [XmlAttribute("Icon")]
    public string Icon = string.Empty;
    [XmlAttribute("BShow")]
    public int BShow;
    [XmlAttribute("BaoKu")]
    public int BaoKu;
    [XmlAttribute("TradeWar")]
    public int TradeWar;
    [XmlAttribute("LastTime")]
    public int LastTime;
    [XmlElement("Times")]
    public Times time = new Times();
    [XmlElement("ScriptVar")]
    public ScriptVar scripvar = new ScriptVar();
}
