using System.Xml.Serialization;

/// <summary>
/// A player script variable of an activity and its daily maximum.
/// </summary>
public class ScriptVar
{
    [XmlAttribute("Name")]
    public string Name = string.Empty;
    [XmlAttribute("Max")]
    public int Max;
}
