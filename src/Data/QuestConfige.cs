/*
 * XmlSerializer model of the quest table; each Quest element becomes one QuestInfo.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 任务表 (Resources/QuestList.xml).
/// </summary>
[XmlRoot("QuestList")]
public class QuestConfige
{
    [XmlElement("Quest")]
    public List<QuestInfo> QuestList = new List<QuestInfo>();
}
