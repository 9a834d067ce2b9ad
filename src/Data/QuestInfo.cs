using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 任务表 (QuestList.xml) 一行: a quest of a group; pre is the quest of the same group that must be
/// finished first (0: none), npc the name of the role that gives it, link an INTERFACE_TYPE opened
/// instead of walking (empty: none), Var its targets.
/// </summary>
public class QuestInfo
{
    [XmlAttribute("id")]
    public int QuestID;
    [XmlAttribute("group")]
    public int groupID;
    [XmlAttribute("type")]
    public EQuestType nQuestType;
    [XmlAttribute("name")]
    public string questName = string.Empty;
    [XmlAttribute("dist")]
    public string questDist = string.Empty;
    [XmlAttribute("level")]
    public int nQuestLevel;
    [XmlAttribute("pre")]
    public int preQuestID;
    [XmlAttribute("npc")]
    public string npcGet = string.Empty;
    [XmlAttribute("link")]
    public string linkUI = string.Empty;
    [XmlElement("Var")]
    public List<QuestVarInfo> vars = new List<QuestVarInfo>();
}
