using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The activity table (Activities.xml).
/// </summary>
[XmlRoot("Activities")]
public class ActiveConfige
{
    [XmlElement("Active")]
    public List<ActiveInfo> activeiList = new List<ActiveInfo>();
}
