using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 数据管理: the data tables (texts, rewards, activities, ranks, skills, ...), read from Resources
/// when the manager starts, and the session data the message handlers keep for the windows.
/// </summary>
public class DataManager : UnitySingleton<DataManager>, IManager
{
    // 会话数据: filled by the message handlers, read by the windows
    public List<stEventLog> EventLogList = new List<stEventLog>();
    public List<TeamMemberInfo> teamMember = new List<TeamMemberInfo>();
    public List<MSGS2C_QUESTIFAGREED2LETMEIN> teamquest = new List<MSGS2C_QUESTIFAGREED2LETMEIN>();
    public uint teamLeaderID;
    public Dictionary<uint, string> campFightJoinPlayer = new Dictionary<uint, string>();
    public Dictionary<uint, string> leaderwarjoinplayers = new Dictionary<uint, string>();
    public Dictionary<uint, RideIllusionInfo> mainIllusionIndex = new Dictionary<uint, RideIllusionInfo>();
    public List<Goods> templeStorageGoods = new List<Goods>();
    public List<Goods> storeGoods = new List<Goods>();      // 仓库
    public List<FriendInfo> friendList = new List<FriendInfo>();
    public Dictionary<uint, bool> emailList = new Dictionary<uint, bool>();  // 邮件id -> 已读
    public FamilyInfo MyTradeInfo = new FamilyInfo();
    public List<MemberListInfo> tradeMemberList = new List<MemberListInfo>();    // 商战成员列表
    // achievement type -> script index -> the player's current achievement of that chain
    public Dictionary<int, Dictionary<int, Achieves>> myAchievement = new Dictionary<int, Dictionary<int, Achieves>>();
    // achievements done but not claimed, per category (types 1-4)
    public int dayNum;
    public int growUpNum;
    public int roomNum;
    public int relaxationNum;
    public int GoDuplicateTime;
    public bool bLimitFunction = true;     // 新手功能限制, until the server cancels it
    public bool CanTouchMove = true;

    // 数据表
    public ActiveReward activeReward = new ActiveReward();
    // script index -> idx -> the achievement of the table
    public Dictionary<int, Dictionary<int, Achieves>> achieves = new Dictionary<int, Dictionary<int, Achieves>>();
    public SignInConfige SinginRewardInfo;
    public List<AreanRewardInfo> AreanDayReward;
    public OnlineRewardConfige OnlineReward;
    public GodsCemteryConfige godsCemtery;
    public Dictionary<int, GodsReward> godsInfo = new Dictionary<int, GodsReward>();   // floor -> reward
    public TradeWarGoodsConfige tradeWarGoods;
    public ActiveConfige ActivitiesInfo;

    private Dictionary<int, string[]> strings = new Dictionary<int, string[]>();
    private Dictionary<string, MonsterRole> monsters = new Dictionary<string, MonsterRole>();
    private List<TitleInfo> titles;
    private List<MilitaryRankInfo> militaryRanks;
    private List<SkillOne> skills;
    private List<BuffData> buffs;
    private List<DaimonInfo> daimons;
    private List<FunctionInfo> functions;
    private List<VipInfo> vips;
    private List<NameInfo> names;

    // 品质颜色, by goods quality
    private static readonly string[] qualityColors = { "ffffff", "ffffff", "1eff00", "0070dd", "a335ee", "ff8000" };

    void Awake()
    {
        LoadStrings();
        activeReward.achievementSet = MyXML.LoadXml<AchievementSet>(Load("AchievementSet"));
        activeReward.vitalitySet = MyXML.LoadXml<VitalitySet>(Load("VitalitySet"));
        SinginRewardInfo = MyXML.LoadXml<SignInConfige>(Load("SignInReward"));
        OnlineReward = MyXML.LoadXml<OnlineRewardConfige>(Load("OnlineReward"));
        godsCemtery = MyXML.LoadXml<GodsCemteryConfige>(Load("GodsCemtery"));
        tradeWarGoods = MyXML.LoadXml<TradeWarGoodsConfige>(Load("TradeWarGoods"));
        ActivitiesInfo = MyXML.LoadXml<ActiveConfige>(Load("Activities"));
        titles = MyXML.LoadXml<TitleConfige>(Load("Title")).TitleList;
        AreanDayReward = LoadList<AreanRewardInfo>("AreanDayReward");
        militaryRanks = LoadList<MilitaryRankInfo>("MilitaryRank");
        skills = LoadList<SkillOne>("Skill");
        buffs = LoadList<BuffData>("Buff");
        daimons = LoadList<DaimonInfo>("Daimon");
        functions = LoadList<FunctionInfo>("FunctionOpen");
        vips = LoadList<VipInfo>("Vip");
        names = LoadList<NameInfo>("RandName");
        foreach (GodsReward floor in godsCemtery.floors)
        {
            godsInfo[floor.Level] = floor;
        }
        LoadAchieves();
    }

    private static TextAsset Load(string name)
    {
        return Resources.Load(name) as TextAsset;
    }

    /// <summary>
    /// A table of rows of one kind: root element name, one element per row named after T.
    /// </summary>
    private static List<T> LoadList<T>(string name)
    {
        using (MemoryStream stream = new MemoryStream(Load(name).bytes))
        {
            return (List<T>)new XmlSerializer(typeof(List<T>), new XmlRootAttribute(name)).Deserialize(stream);
        }
    }

    /// <summary>
    /// StringTable.txt: id TAB text [TAB original name of the role the text points at]; lines
    /// whose first field is not a number are comments.
    /// </summary>
    private void LoadStrings()
    {
        foreach (string line in Load("StringTable").text.Split('\n'))
        {
            string[] cols = line.TrimEnd('\r').Split('\t');
            int id;
            if (cols.Length > 1 && int.TryParse(cols[0], out id))
            {
                strings[id] = cols;
            }
        }
    }

    /// <summary>
    /// Indexes the achievement table's chains by script index and step.
    /// </summary>
    private void LoadAchieves()
    {
        foreach (Achievement achv in activeReward.achievementSet.achievement)
        {
            foreach (AchievementList list in achv.list)
            {
                int scriptIdx = (int)list.achievementType;
                if (!achieves.ContainsKey(scriptIdx))
                {
                    achieves[scriptIdx] = new Dictionary<int, Achieves>();
                }
                foreach (AchievementQueue queue in list.queue)
                {
                    Achieves ach = new Achieves();
                    ach.type = achv.Type;
                    ach.idx = queue.Idx;
                    ach.scriptIdx = scriptIdx;
                    ach.headID = list.HeadID;
                    ach.isSpecialDsp = list.IsSpecialDsp;
                    ach.scriptName = list.ScriptName;
                    achieves[scriptIdx][queue.Idx] = ach;
                }
            }
        }
    }

    /// <summary>
    /// The text of id as the table holds it, marks such as #goods index# kept; empty when missing.
    /// </summary>
    public string GetOrgString(int id)
    {
        string[] cols;
        if (!strings.TryGetValue(id, out cols))
        {
            Helper.LogError("no string " + id);
            return string.Empty;
        }
        return cols[1];
    }

    /// <summary>
    /// The text of id as shown: each #goods index# becomes that goods' name, and args fill {0},
    /// {1}, ... (with no args the text is given as it is, placeholders kept).
    /// </summary>
    public string GetString(int id, params string[] args)
    {
        string str = Regex.Replace(GetOrgString(id), "#(\\d+)#", GoodsName);
        return args.Length == 0 ? str : string.Format(str, args);
    }

    private string GoodsName(Match m)
    {
        GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(int.Parse(m.Groups[1].Value));
        return goods == null ? m.Value : GetString(goods.TextName);
    }

    /// <summary>
    /// The original name (OrgName) of the role the text of id points at, which the pathfinding
    /// takes: the table's third column, or else the text itself.
    /// </summary>
    public string GetOldName(int id)
    {
        string[] cols;
        if (strings.TryGetValue(id, out cols) && cols.Length > 2)
        {
            return cols[2];
        }
        return GetOrgString(id);
    }

    /// <summary>
    /// The vitality goal index of category type; null when there is none.
    /// </summary>
    public SetList GetSetList(int type, int index)
    {
        Vitality vita = activeReward.vitalitySet.vitalist.Find(v => v.Type == type);
        return vita == null ? null : vita.list.Find(l => l.Index == index);
    }

    public Achieves GetAchieves(int scriptIdx, int idx)
    {
        Dictionary<int, Achieves> chain;
        Achieves ach;
        if (achieves.TryGetValue(scriptIdx, out chain) && chain.TryGetValue(idx, out ach))
        {
            return ach;
        }
        return null;
    }

    /// <summary>
    /// Achievements done but not claimed, all categories.
    /// </summary>
    public int NotAllReward()
    {
        return dayNum + growUpNum + roomNum + relaxationNum;
    }

    /// <summary>
    /// Vitality goals the main player may claim now (state 0).
    /// </summary>
    public int GetActivesNum()
    {
        int num = 0;
        foreach (int state in UnitySingleton<PlayerManager>.Instance.GetMainPlayer().playerActives.Values)
        {
            if (state == 0)
            {
                num++;
            }
        }
        return num;
    }

    public GodsReward GetGodsInfo(int level)
    {
        GodsReward reward;
        return godsInfo.TryGetValue(level, out reward) ? reward : null;
    }

    public BuffData GetBuffData(int id)
    {
        return buffs.Find(b => b.ID == id);
    }

    /// <summary>
    /// The highest rank honour reaches; null below the first.
    /// </summary>
    public MilitaryRankInfo GetMilitaryRankName(int honour)
    {
        MilitaryRankInfo rank = null;
        foreach (MilitaryRankInfo info in militaryRanks)
        {
            if (info.Honour <= honour)
            {
                rank = info;
            }
        }
        return rank;
    }

    public string GetTitleName(int id)
    {
        TitleInfo title = titles.Find(t => t.Index == id);
        return title == null ? string.Empty : GetString(title.NameIdx);
    }

    public string GetTitleIconName(int id)
    {
        TitleInfo title = titles.Find(t => t.Index == id);
        return title == null ? string.Empty : title.IconName;
    }

    public SkillOne GetSkillByID(int id)
    {
        return skills.Find(s => s.ID == id);
    }

    public DaimonInfo GetDaimonInfoByIndex(int index)
    {
        return daimons.Find(d => d.Index == index);
    }

    /// <summary>
    /// A monster's entry: Resources/Monster/&lt;orgName&gt;.xml, read once; null when it has none.
    /// </summary>
    public MonsterRole GetMonster(string orgName)
    {
        MonsterRole role;
        if (!monsters.TryGetValue(orgName, out role))
        {
            MonsterList list = MyXML.LoadXml<MonsterList>(Load("Monster/" + orgName));
            role = list == null ? null : list.monster;
            monsters[orgName] = role;
        }
        return role;
    }

    /// <summary>
    /// The goods of the store (仓库) with this id, or null.
    /// </summary>
    public Goods GetSGoods(uint id)
    {
        return storeGoods.Find(g => g.ID == id);
    }

    /// <summary>
    /// The table data of the temple storage goods with this id, or null.
    /// </summary>
    public GoodsData GetTempleGoods(uint id)
    {
        Goods goods = templeStorageGoods.Find(g => g.ID == id);
        return goods == null ? null : UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName);
    }

    public void DeleteTempleGoods(uint id)
    {
        templeStorageGoods.RemoveAll(g => g.ID == id);
    }

    public void ChangeTemGoodsPos(uint id, byte pos)
    {
        Goods goods = templeStorageGoods.Find(g => g.ID == id);
        if (goods != null)
        {
            goods.Pos = pos;
        }
    }

    /// <summary>
    /// Orders the temple storage by slot.
    /// </summary>
    public void SortTemStorage()
    {
        templeStorageGoods.Sort((a, b) => a.Pos.CompareTo(b.Pos));
    }

    /// <summary>
    /// Whether the main player's level opens function id (functions not in the table are open);
    /// a closed one shows at which level it opens.
    /// </summary>
    public bool FunctionCanUse(int id)
    {
        FunctionInfo func = functions.Find(f => f.ID == id);
        if (func == null || UnitySingleton<PlayerManager>.Instance.GetMainPlayer().byLevel >= func.Level)
        {
            return true;
        }
        UnitySingleton<UIManager>.Instance.ShowTip(0, GetString(180003, func.Level.ToString()));
        return false;
    }

    /// <summary>
    /// The arena fights the main player's VIP level may buy each day beyond the common limit.
    /// </summary>
    public int GetMyVipSkyFightNum()
    {
        int vip = UnitySingleton<PlayerManager>.Instance.GetMainPlayer().VipLevel;
        VipInfo info = vips.Find(v => v.Level == vip);
        return info == null ? 0 : info.SkyFightNum;
    }

    /// <summary>
    /// The colour mark that opens a goods name of quality ("[-]" closes it).
    /// </summary>
    public string GetNameColor(int quality)
    {
        return "[" + qualityColors[quality] + "]";
    }

    /// <summary>
    /// A random name for sex (1 or 2): a family name and a given name.
    /// </summary>
    public string GetName(byte sex)
    {
        List<NameInfo> family = names.FindAll(n => n.Sex == 0);
        List<NameInfo> given = names.FindAll(n => n.Sex == sex);
        return family[Random.Range(0, family.Count)].Text + given[Random.Range(0, given.Count)].Text;
    }

    public FriendInfo GetFriend(string name)
    {
        return friendList.Find(f => f.szName == name);
    }

    /// <summary>
    /// Mails not read yet.
    /// </summary>
    public int GetNewEmailNum()
    {
        int num = 0;
        foreach (bool read in emailList.Values)
        {
            if (!read)
            {
                num++;
            }
        }
        return num;
    }
}
