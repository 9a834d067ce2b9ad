using System.Xml.Serialization;

/// <summary>
/// One property a buff level raises, as a ratio (0.05 is 5%).
/// </summary>
public class BuffProp
{
    [XmlAttribute("Type")]
    public BuffTYPE Type;
    [XmlAttribute("Value")]
    public float Value;
}
