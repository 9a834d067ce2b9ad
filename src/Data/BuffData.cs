using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 增益 (Buff.xml): a buff and its levels.
/// </summary>
public class BuffData
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlElement("Level")]
    public List<BuffLevel> levels = new List<BuffLevel>();

    /// <summary>
    /// Null when the buff has no such level.
    /// </summary>
    public BuffLevel GetLevel(int lv)
    {
        return levels.Find(l => l.Lv == lv);
    }
}
