using System.Xml.Serialization;

/// <summary>
/// 随机名字 (RandName.xml): a family name (Sex 0) or a given name for sex 1 or 2.
/// </summary>
public class NameInfo
{
    [XmlAttribute("Sex")]
    public int Sex;
    [XmlAttribute("Text")]
    public string Text = string.Empty;
}
