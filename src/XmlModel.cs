/*
 * Maps the vitality and achievement config XML onto classes for XmlSerializer. VitalitySet nests
 * Vitality, then SetList, then SetReward. AchievementSet nests Achievement, which holds Special
 * and List children, and each List holds Queue entries with their rewards. Attributes map to
 * properties, and list fields marked XmlElement take repeated child elements with no wrapper
 * element. Missing int attributes stay 0 and missing string attributes stay null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("VitalityStage")]
public class VitalityStage
{
	/// <summary>
	/// Each List child of the root becomes one StageList; when there are none the list stays empty.
	/// </summary>
	[XmlElement("List")]
	public List<StageList> list = new List<StageList>();
}

[XmlRoot("List")]
public class StageList
{
	[XmlAttribute("Index")]
	public int Index { get; set; }
	[XmlAttribute("Goal")]
	public int Goal { get; set; }
	[XmlAttribute("Auto")]
	public int Auto { get; set; }
	[XmlElement("Reward")]
	public List<StageReward> reward = new List<StageReward>();
}

[XmlRoot("Reward")]
public class StageReward
{
	[XmlAttribute("Index")]
	public int Index { get; set; }
	[XmlAttribute("Name")]
	public string Name { get; set; }
	[XmlAttribute("Count")]
	public int Count { get; set; }
}

[XmlRoot("VitalitySet")]
public class VitalitySet
{
	[XmlElement("Vitality")]
	public List<Vitality> vitalist = new List<Vitality>();
}

[XmlRoot("Vitality")]
public class Vitality
{
	[XmlAttribute("Type")]
	public int Type { get; set; }
	[XmlAttribute("StringID")]
	public int StringID { get; set; }
	[XmlAttribute("Icon")]
	public string Icon { get; set; }
	[XmlElement("List")]
	public List<SetList> list = new List<SetList>();
}
		
[XmlRoot("List")]
public class SetList
{
	[XmlAttribute("Index")]
	public int Index { get; set; }
	[XmlAttribute("ScriptName")]
	public string ScriptName { get; set; }
	/// <summary>
	/// Kept as text and parsed on each read by activeIdx.
	/// </summary>
	[XmlAttribute("ScriptIdx")]
	public string ScriptIdx { get; set; }

	[XmlAttribute("ScriptEnum")]
	public int ScriptEnum { get; set; }

	[XmlAttribute("ScriptParams")]
	public int ScriptParams { get; set; }
	[XmlAttribute("RewardValue")]
	public int RewardValue { get; set; }
	[XmlAttribute("StringID")]
	public int StringID { get; set; }
	[XmlAttribute("Auto")]
	public int Auto { get; set; }
	[XmlAttribute("StarLevel")]
	public int StarLevel { get; set; }
	[XmlAttribute("LinkID")]
	public int LinkID { get; set; }
	[XmlAttribute("LinkType")]
	public int LinkType { get; set; }
	[XmlAttribute("LinkTarget")]
	public string LinkTarget { get; set; }

	/// <summary>
	/// Item_Active reads only reward[0], so every SetList it displays needs at least one Reward
	/// child.
	/// </summary>
	[XmlElement("Reward")]
	public List<SetReward> reward = new List<SetReward>();


	/// <summary>
	/// Parses ScriptIdx on every read and throws if the text is null or is not an EVTLLST name or
	/// number. XmlSerializer skips this property because it has no setter.
	/// </summary>
	public EVTLLST activeIdx
	{
		get
		{
			return (EVTLLST)Enum.Parse(typeof(EVTLLST), ScriptIdx);
		}
	}
}
		
[XmlRoot("Reward")]
public class SetReward
{
	[XmlAttribute("Index")]
	public int Index { get; set; }
	[XmlAttribute("Name")]
	public string Name { get; set; }
	[XmlAttribute("Count")]
	public int Count { get; set; }
}

[XmlRoot("AchievementSet")]
public class AchievementSet
{
	[XmlElement("Achievement")]
	public List<Achievement> achievement = new List<Achievement>();
}
		
/// <summary>
/// The XmlElement on AchievementSet.achievement gives this type its element name.
/// </summary>
public class Achievement
{
	[XmlAttribute("Type")]
	public int Type { get; set; }
	[XmlAttribute("StringID")]
	public int StringID { get; set; }
	[XmlAttribute("Icon")]
	public int Icon { get; set; }
	/// <summary>
	/// Attribute names are case-sensitive, so stringid is separate from StringID; Item_Reward uses
	/// it for the tip text.
	/// </summary>
	[XmlAttribute("stringid")]
	public int stringid { get; set; }

	/// <summary>
	/// Each Special child becomes one AchievementSpecial.
	/// </summary>
	[XmlElement("Special")]
	public List<AchievementSpecial> pecial = new List<AchievementSpecial>();

	[XmlElement("List")]
	public List<AchievementList> list = new List<AchievementList>();
}
		
[XmlRoot("Special")]
public class AchievementSpecial
{
	[XmlAttribute("Index")]
	public int Index { get; set; }
	[XmlAttribute("StringID")]
	public int StringID { get; set; }
	[XmlAttribute("level")]
	public int level { get; set; }
	[XmlAttribute("ScriptName")]
	public string ScriptName { get; set; }
	[XmlAttribute("Icon")]
	public int Icon { get; set; }
	[XmlAttribute("HeadID")]
	public int HeadID { get; set; }

	[XmlElement("Reward")]
	public List<SpecialReward> pecialReward = new List<SpecialReward>();
}

[XmlRoot("Reward")]
public class SpecialReward
{
	[XmlAttribute("Index")]
	public int Index { get; set; }
	[XmlAttribute("Name")]
	public string Name { get; set; }
}

[XmlRoot("List")]
public class AchievementList
{
	[XmlAttribute("Index")]
	public int Index { get; set; }
	[XmlAttribute("ScriptName")]
	public string ScriptName { get; set; }
	[XmlAttribute("ScriptIdx")]
	public string ScriptIdx { get; set; }
	[XmlAttribute("ScriptEnum")]
	public int ScriptEnum { get; set; }
	[XmlAttribute("HeadID")]
	public int HeadID { get; set; }
	[XmlAttribute("IsSpecialDsp")]
	public int IsSpecialDsp { get; set; }

	[XmlElement("Queue")]
	public List<AchievementQueue> queue = new List<AchievementQueue>();

	/// <summary>
	/// Same on-read parse as SetList.activeIdx, against ACHIEVEVEMENTTYPE.
	/// </summary>
	public ACHIEVEVEMENTTYPE achievementType
	{
		get
		{
			return (ACHIEVEVEMENTTYPE)Enum.Parse(typeof(ACHIEVEVEMENTTYPE), ScriptIdx);
		}
	}
}
		
[XmlRoot("Queue")]
public class AchievementQueue
{
	[XmlAttribute("Idx")]
	public int Idx { get; set; }
	[XmlAttribute("ScriptParams")]
	public int ScriptParams { get; set; }
	[XmlAttribute("StringID")]
	public int StringID { get; set; }

	[XmlElement("Reward")]
	public List<AchievementReward> reward = new List<AchievementReward>();
}

[XmlRoot("Reward")]
public class AchievementReward
{
	[XmlAttribute("Index")]
	public int Index { get; set; }
	[XmlAttribute("Name")]
	public string Name { get; set; }
	[XmlAttribute("Count")]
	public int Count { get; set; }
}
