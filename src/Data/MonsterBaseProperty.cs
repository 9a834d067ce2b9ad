using System.Xml.Serialization;

/// <summary>
/// A monster's base properties; NClass is its MONSTER_CLASS, which picks its target-frame icon.
/// </summary>
public class MonsterBaseProperty
{
    [XmlAttribute("NClass")]
    public byte NClass;
}
