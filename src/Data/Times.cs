using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Opening times of a room or an activity: one Time element per weekly start.
/// </summary>
[XmlRoot("Times")]
public class Times
{
    [XmlElement("Time")]
    public List<TimeInfo> timeinfo = new List<TimeInfo>();
}
