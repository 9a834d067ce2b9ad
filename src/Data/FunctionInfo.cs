using System.Xml.Serialization;

/// <summary>
/// 功能开放 (FunctionOpen.xml): the level at which function ID opens.
/// </summary>
public class FunctionInfo
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("Level")]
    public int Level;
}
