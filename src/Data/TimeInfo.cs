using System.Xml.Serialization;

/// <summary>
/// A weekly start time; Week counts as DayOfWeek does (Sunday 0).
/// </summary>
[XmlRoot("Time")]
public class TimeInfo
{
    [XmlAttribute("Week")]
    public int Week;

    [XmlAttribute("Hour")]
    public int Hour;

    [XmlAttribute("Min")]
    public int Min;
}
