using System.Xml.Serialization;

/// <summary>
/// 元神 table entry (Daimon.xml) by base index; NameIndex is its name's string id.
/// </summary>
public class DaimonInfo
{
    [XmlAttribute("Index")]
    public int Index;
    [XmlAttribute("NameIndex")]
    public int NameIndex;
}
