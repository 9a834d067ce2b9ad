using System.Xml.Serialization;

/// <summary>
/// 技能 (Skill.xml): a skill's type (a SkillType), icon and name (string id).
/// </summary>
public class SkillOne
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("SkillType")]
    public int SkillType;
    [XmlAttribute("IconName")]
    public string IconName = string.Empty;
    [XmlAttribute("SkillName")]
    public int SkillName;
}
