using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// A level of a buff and the properties it raises.
/// </summary>
public class BuffLevel
{
    [XmlAttribute("Lv")]
    public int Lv;
    [XmlElement("Prop")]
    public List<BuffProp> props = new List<BuffProp>();

    /// <summary>
    /// 0 when this level does not raise type.
    /// </summary>
    public float GetValue(BuffTYPE type)
    {
        BuffProp prop = props.Find(p => p.Type == type);
        return prop == null ? 0f : prop.Value;
    }
}
