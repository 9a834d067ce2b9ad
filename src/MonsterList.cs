/// <summary>
/// Maps a MonsterList XML root holding one Monster element.
/// </summary>
[System.Xml.Serialization.XmlRootAttribute("MonsterList")]
public class MonsterList {

    /// <summary>
    /// Starts non-null, so a missing Monster element leaves defaults.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("Monster")]
    public MonsterRole monster = new MonsterRole();
}
