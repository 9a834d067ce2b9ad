using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家: the main player or another player in view. The server's messages write this state and
/// the windows read it.
/// </summary>
public class Player : Role
{
    private const float AEFFECT_TIME = 3f;

    public byte byHead;
    public byte m_btCamp;
    public int Prestige;
    public uint TitleID;
    public int PowerValue;
    public int pGem;
    public int pMorale;
    public int VipLevel;
    public uint m_Vip;
    public int m_nContinuousNewSign;
    public PlayerTradeInfo myTrade = new PlayerTradeInfo();
    public uint[] HotKey = new uint[20];    // 17 流量开关, 18 药品

    // 翅膀
    public byte m_nWingsState;
    public uint m_nWingsExp;
    public uint m_nWings;
    public int m_nWingIllusion;

    // 元神
    public byte UnlockDaimonNum;
    public int NextNeedLevel;
    public byte CurDaimonCellNum;
    public List<Daimon> DaimonList = new List<Daimon>();

    // 运镖
    public uint m_BiaoCheID;
    public bool bProtectCar;

    // 竞技
    public int duelWinNum;
    public int duelFailNum;
    public int duelHonour;
    public int duelContineWinNum;
    public List<DuelRecod> duelFightRecord = new List<DuelRecod>();

    // 社交资料
    public string socialName = string.Empty;
    public byte socialAge;
    public byte socialSex;
    public string socialAddress = string.Empty;
    public string socialWX = string.Empty;
    public string socialQQ = string.Empty;
    public string socialSina = string.Empty;
    public byte byConstellation;

    // 物品: package goods, worn equipment by EquipmentBodyType, goods indexes whose look is shown
    public List<Goods> PackageGoods = new List<Goods>();
    public Dictionary<int, Goods> Equipments = new Dictionary<int, Goods>();
    public List<int> ShowEquipments = new List<int>();

    // 神殿抽奖记录 (goods index, count), newest first
    public List<KeyValuePair<int, int>> TempleRecord = new List<KeyValuePair<int, int>>();

    // 活跃度 (script index -> 0 claimable / else claimed) and the script variables
    public Dictionary<int, int> playerActives = new Dictionary<int, int>();
    private Dictionary<string, int> intData = new Dictionary<string, int>();
    private Dictionary<string, string> scriptData = new Dictionary<string, string>();

    // 寻路目标 (FindRole), head board shown, name colour (an EntityType), effect playing
    public string findRoleName = string.Empty;
    public string findTargetName = string.Empty;
    public int findNum;
    public int findGroupID;
    public int findQuestID;
    public bool bShowHead = true;
    public int nameColorType = (int)EntityType.EntityType_Player;
    public bool bPlayAEffect;

    public override OBJECT_TYPE Type
    {
        get { return OBJECT_TYPE.NTYPE_PLAYER; }
    }

    public int GetIntData(string key)
    {
        int value;
        return intData.TryGetValue(key, out value) ? value : 0;
    }

    public void SetIntData(string key, int value)
    {
        intData[key] = value;
    }

    public string GetScriptDataValue(string key)
    {
        string value;
        return scriptData.TryGetValue(key, out value) ? value : string.Empty;
    }

    public void SetScriptDataValue(string key, string value)
    {
        scriptData[key] = value;
    }

    /// <summary>
    /// 寻路 to a role by name (there is no scene to walk in: the target is recorded).
    /// </summary>
    public void FindRole(string roleName)
    {
        FindRole(roleName, roleName, 0, 0, 0);
    }

    /// <summary>
    /// 任务寻路: roleName the role to reach, targetName the quest's target, num how many are left.
    /// </summary>
    public void FindRole(string roleName, string targetName, int num, int groupID, int questID)
    {
        findRoleName = roleName;
        findTargetName = targetName;
        findNum = num;
        findGroupID = groupID;
        findQuestID = questID;
    }

    public void ChangeWingLv(uint nWings)
    {
        m_nWings = nWings;
    }

    public void ChangeWingState(byte state)
    {
        m_nWingsState = state;
    }

    public void SetWingIllusion(int illusionID)
    {
        m_nWingIllusion = illusionID;
    }

    public IEnumerator PlayAEffect()
    {
        bPlayAEffect = true;
        yield return new WaitForSeconds(AEFFECT_TIME);
        bPlayAEffect = false;
    }

    private Daimon GetDaimon(uint id)
    {
        return DaimonList.Find(d => d.id == id);
    }

    public void AddDaimon(Daimon daimon)
    {
        DeleteDaimon(daimon.id);
        DaimonList.Add(daimon);
    }

    public void DeleteDaimon(uint id)
    {
        DaimonList.RemoveAll(d => d.id == id);
    }

    public void ChangeDaimonProp(MSGS2C_DAIMON_MOD msg)
    {
        Daimon daimon = GetDaimon(msg.id);
        if (daimon != null)
        {
            daimon.curexp = msg.curexp;
            daimon.level = msg.level;
            daimon.procState = msg.procState;
        }
    }

    public void UpDaimonPos(MSGS2C_DAIMON_EQUIPUPDATELIST msg)
    {
        for (int i = 0; i < msg.num; i++)
        {
            Daimon daimon = GetDaimon(msg.data[i].id);
            if (daimon != null)
            {
                daimon.pos = msg.data[i].pos;
            }
        }
    }

    public void AddTempleRecord(int index, int count)
    {
        TempleRecord.Insert(0, new KeyValuePair<int, int>(index, count));
    }

    public Goods GetEquipment(int bodyType)
    {
        Goods goods;
        return Equipments.TryGetValue(bodyType, out goods) ? goods : null;
    }

    public Goods GetGoods(uint id)
    {
        return PackageGoods.Find(g => g.ID == id);
    }

    /// <summary>
    /// The number of package goods of one kind (original name).
    /// </summary>
    public int GetSameGoodsNum(string orgName)
    {
        int num = 0;
        foreach (Goods goods in PackageGoods)
        {
            if (goods.OrgName == orgName)
            {
                num += goods.Num;
            }
        }
        return num;
    }

    /// <summary>
    /// Shows or takes off the look of the goods with this goods index.
    /// </summary>
    public void ChangeEquipmentShow(int goodsIndex, bool bShow)
    {
        ShowEquipments.Remove(goodsIndex);
        if (bShow)
        {
            ShowEquipments.Add(goodsIndex);
        }
    }

    public void SetProtectCarState()
    {
        bProtectCar = m_BiaoCheID != 0;
    }

    /// <summary>
    /// 名字颜色: the name shown and the EntityType its colour follows.
    /// </summary>
    public void UpdateNameColor(string name, int entityType)
    {
        DisName = name;
        nameColorType = entityType;
    }
}
