/*
 * XmlSerializer mappings for title configuration. A Root element holds title elements whose
 * attributes give index, prestige, name text index, rewards and icon. Each title has a list of
 * Property elements naming a stat and its integer value. Attribute names are matched
 * case-sensitively and mix cases here.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("Root")]
public class TitleConfige {
    [XmlElement("title")]
    public List<TitleInfo> TitleList = new List<TitleInfo>();
}

[XmlRoot("title")]
public class TitleInfo {
    [XmlAttribute("Index")]
    public int Index;

    [XmlAttribute("prestige")]
    public int Prestige;

    [XmlAttribute("NameIdx")]
    public int NameIdx;

    [XmlAttribute("RewardGold")]
    public int RewardGold;

    [XmlAttribute("RewardLilian")]
    public int RewardLilian;

    [XmlAttribute("totalExploit")]
    public int totalExploit;

    [XmlAttribute("IconName")]
    public string IconName;

    [XmlElement("Property")]
    public List<TitleProp> Prop = new List<TitleProp>();
}

[XmlRoot("Property")]
public class TitleProp {
    [XmlAttribute("name")]
    public string name;

    [XmlAttribute("Value")]
    public int Value;
}
