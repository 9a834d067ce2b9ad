using System.Xml.Serialization;

/// <summary>
/// A monster's table entry (the Monster element of its MonsterList file).
/// </summary>
public class MonsterRole
{
    [XmlElement("BaseProperty")]
    public MonsterBaseProperty baseProperty = new MonsterBaseProperty();
}
