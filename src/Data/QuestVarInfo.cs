using System.Xml.Serialization;

/// <summary>
/// 任务目标 (a Var element of QuestList.xml): desc is the string id of its text.
/// </summary>
public class QuestVarInfo
{
    [XmlAttribute("name")]
    public string name = string.Empty;
    [XmlAttribute("desc")]
    public string desc = string.Empty;
    [XmlAttribute("final")]
    public int final;
}
