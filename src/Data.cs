/// <summary>
/// 基础类型、自定义数据
/// 客户端、服务器通用
/// 配置文件的自定义类型需添加到GameDefine_Table.xls文件，并运行工具生成
/// 内存镜像数据表、脚本数据结构、客户端数据、服务器数据格式要通过此文件统一分配，程序不得使用其他数据类型
/// 注意和原始数据表配置char类型要配合string
/// </summary>
public class PlayerDisplay {
    public byte Sex = 1;
    public byte Occupation = 1;
    public byte Head;
    public byte Stature = 100;
    public byte Constellation = 1;
    /// <summary>
    /// Wings, UnWings and Fashion are set by neither constructor and stay 0 until assigned
    /// directly.
    /// </summary>
    public uint Wings;
    public uint UnWings;
    public uint Fashion;

    /// <summary>
    /// Copies the five appearance bytes. The parameters share the field names, so the this. prefix
    /// is what makes each assignment reach the field. The parameterless constructor passes 1, 1, 0,
    /// 100, 1, the same values as the field initializers, so both creation paths start from the
    /// same look.
    /// </summary>
    public PlayerDisplay(byte Sex, byte Occupation, byte Head, byte Stature, byte Constellation) {
        this.Sex = Sex;
        this.Occupation = Occupation;
        this.Head = Head;
        this.Stature = Stature;
        this.Constellation = Constellation;
    }
    public PlayerDisplay():this(1,1,0,100,1) {
        
    }
}
/// <summary>
/// Each instance is filled from a byte buffer by the public constructor. The groups of six use one
/// element order throughout: physical, fire, cold, lightning, chaos, wind.
/// </summary>
public class PropertiesUpgrade {
    public int dwBasePhyAtkMin;			//基础物理攻击力
    public int dwBaseFireAtkMin;          //基础火焰攻击力
    public int dwBaseColdAtkMin;          //基础冰冷攻击力
    public int dwBaseLightningMin;       //基础闪电攻击力
    public int dwBaseChaosMin;           //基础混沌攻击力
    public int dwBaseWindMin;            //基础风属性攻击力
    public int dwBasePhyAtkMax;          //基础物理攻击力
    public int dwBaseFireAtkMax;          //基础火焰攻击力
    public int dwBaseColdAtkMax;          //基础冰冷攻击力
    public int dwBaseLightningMax;       //基础闪电攻击力
    public int dwBaseChaosMax;           //基础混沌攻击力
    public int dwBaseWindMax;            //基础风属性攻击力

    public int dwBasePhyCtValue;			//基础物理暴击率
    public int dwBaseFireCtValue;         //基础火焰暴击率
    public int dwBaseColdCtValue;         //基础冰冷暴击率
    public int dwBaseLightningCtValue;	 //基础闪电暴击率
    public int dwBaseChaosCtValue;        //基础混沌暴击率
    public int dwBaseWindCtValue;        //基础风属性暴击率

    public int dwBasePhyCtPowerValue;		//基础物理暴击伤害
    public int dwBaseFireCtPowerValue;    //基础火焰暴击伤害
    public int dwBaseColdCtPowerValue;    //基础冰冷暴击伤害
    public int dwBaseLightningCtPowerValue;//基础闪电暴击伤害
    public int dwBaseChaosCtPowerValue;   //基础混沌暴击伤害
    public int dwBaseWindCtPowerValue;   //基础风属性暴击伤害

    public int dwBasePhyHitValue;			//基础物理命中
    public int dwBaseFireHitValue;        //基础火焰命中
    public int dwBaseColdHitValue;        //基础冰冷命中
    public int dwBaseLightningHitValue;	//基础闪电命中
    public int dwBaseChaosHitValue;       //基础混沌命中
    public int dwBaseWindHitValue;       //基础风属性命中

    public int dwBasePhyDodge;			//基础物理闪避
    public int dwBaseFireDodge;           //基础火焰闪避
    public int dwBaseColdDodge;           //基础冰冷闪避
    public int dwBaseLightningDodge;		//基础闪电闪避
    public int dwBaseChaosDodge;          //基础混沌闪避
    public int dwBaseWindDodge;          //基础风属性闪避
    public int dwBaseMaxHp;      //基础生命值
    public int dwBaseMaxMp;      //基础魔法值
    public int dwBaseMaxEp;		//基础气劲值（内力值）
    public int dwBaseStr;       //基础力量攻击力
    public int dwBaseDex;       //基础敏捷攻击力
    public int dwBaseCon;       //基础体制攻击力
    public int dwBaseInt;       //基础智力攻击力
    public int dwBaseLuc;       //基础幸运攻击力
    public int dwBaseBurden;		//负重上限
    public int dwBasePhyArmor;			//基础物理护甲
    public int dwBaseFireResistant;       //基础火焰抵抗
    public int dwBaseColdResistant;       //基础冰冷抵抗
    public int dwBaseLightningResistant;	//基础闪电抵抗
    public int dwBaseChaosResistant;      //基础混沌抵抗
    public int dwBaseWindResistant;      //基础风属性抵抵抗
    public int dwBaseElementResistant;      //元素抵抗
    public int dwBaseBlockValue;         // 格化几率
    public int dwBaseBlockReduce;        // 格化减免
    /// <summary>
    /// Private, so outside this class an instance can only come from a byte buffer. It zeroes every
    /// stat including dwSkillPoint, but leaves strNotification null.
    /// </summary>
    private PropertiesUpgrade() {
        dwBasePhyAtkMin = 0;			//基础物理攻击力
        dwBaseFireAtkMin = 0;          //基础火焰攻击力
        dwBaseColdAtkMin = 0;          //基础冰冷攻击力
        dwBaseLightningMin = 0;       //基础闪电攻击力
        dwBaseChaosMin = 0;           //基础混沌攻击力
        dwBaseWindMin = 0;            //基础风属性攻击力
        dwBasePhyAtkMax = 0;          //基础物理攻击力
        dwBaseFireAtkMax = 0;          //基础火焰攻击力
        dwBaseColdAtkMax = 0;          //基础冰冷攻击力
        dwBaseLightningMax = 0;       //基础闪电攻击力
        dwBaseChaosMax = 0;           //基础混沌攻击力
        dwBaseWindMax = 0;            //基础风属性攻击力

        dwBasePhyCtValue = 0;			//基础物理暴击率
        dwBaseFireCtValue = 0;         //基础火焰暴击率
        dwBaseColdCtValue = 0;         //基础冰冷暴击率
        dwBaseLightningCtValue = 0;	 //基础闪电暴击率
        dwBaseChaosCtValue = 0;        //基础混沌暴击率
        dwBaseWindCtValue = 0;        //基础风属性暴击率

        dwBasePhyCtPowerValue = 0;		//基础物理暴击伤害
        dwBaseFireCtPowerValue = 0;    //基础火焰暴击伤害
        dwBaseColdCtPowerValue = 0;    //基础冰冷暴击伤害
        dwBaseLightningCtPowerValue = 0;//基础闪电暴击伤害
        dwBaseChaosCtPowerValue = 0;   //基础混沌暴击伤害
        dwBaseWindCtPowerValue = 0;   //基础风属性暴击伤害

        dwBasePhyHitValue = 0;			//基础物理命中
        dwBaseFireHitValue = 0;        //基础火焰命中
        dwBaseColdHitValue = 0;        //基础冰冷命中
        dwBaseLightningHitValue = 0;	//基础闪电命中
        dwBaseChaosHitValue = 0;       //基础混沌命中
        dwBaseWindHitValue = 0;       //基础风属性命中

        dwBasePhyDodge = 0;			//基础物理闪避
        dwBaseFireDodge = 0;           //基础火焰闪避
        dwBaseColdDodge = 0;           //基础冰冷闪避
        dwBaseLightningDodge = 0;		//基础闪电闪避
        dwBaseChaosDodge = 0;          //基础混沌闪避
        dwBaseWindDodge = 0;          //基础风属性闪避
        dwBaseMaxHp = 0;      //基础生命值
        dwBaseMaxMp = 0;      //基础魔法值
        dwBaseMaxEp = 0;		//基础气劲值（内力值）
        dwBaseStr = 0;       //基础力量攻击力
        dwBaseDex = 0;       //基础敏捷攻击力
        dwBaseCon = 0;       //基础体制攻击力
        dwBaseInt = 0;       //基础智力攻击力
        dwBaseLuc = 0;       //基础幸运攻击力
        dwBaseBurden = 0;		//负重上限
        dwBasePhyArmor = 0;			//基础物理护甲
        dwBaseFireResistant = 0;       //基础火焰抵抗
        dwBaseColdResistant = 0;       //基础冰冷抵抗
        dwBaseLightningResistant = 0;	//基础闪电抵抗
        dwBaseChaosResistant = 0;      //基础混沌抵抗
        dwBaseWindResistant = 0;      //基础风属性抵抵抗
        dwBaseElementResistant = 0;      //元素抵抗
        dwBaseBlockValue = 0;// 格化几率
        dwBaseBlockReduce = 0;// 格化减免

        dwSkillPoint = 0;
    }
    /// <summary>
    /// Reads 55 ints and then one string, strictly in sequence, so the order of these calls defines
    /// the buffer layout. The buffer must hold the fields in exactly this order, and inserting,
    /// removing or reordering a read shifts every later value.
    /// </summary>
    public PropertiesUpgrade(byte[] bytes) {
        BinarySerializer serializer = new BinarySerializer(bytes);
        dwBasePhyAtkMin = serializer.ReadInt();
        dwBaseFireAtkMin = serializer.ReadInt();
        dwBaseColdAtkMin = serializer.ReadInt();
        dwBaseLightningMin = serializer.ReadInt();
        dwBaseChaosMin = serializer.ReadInt();
        dwBaseWindMin = serializer.ReadInt();

        dwBasePhyAtkMax = serializer.ReadInt();
        dwBaseFireAtkMax = serializer.ReadInt();
        dwBaseColdAtkMax = serializer.ReadInt();
        dwBaseLightningMax = serializer.ReadInt();
        dwBaseChaosMax = serializer.ReadInt();
        dwBaseWindMax = serializer.ReadInt();

        dwBasePhyCtValue = serializer.ReadInt();
        dwBaseFireCtValue = serializer.ReadInt();
        dwBaseColdCtValue = serializer.ReadInt();
        dwBaseLightningCtValue = serializer.ReadInt();
        dwBaseChaosCtValue = serializer.ReadInt();
        dwBaseWindCtValue = serializer.ReadInt();

        dwBasePhyCtPowerValue = serializer.ReadInt();
        dwBaseFireCtPowerValue = serializer.ReadInt();
        dwBaseColdCtPowerValue = serializer.ReadInt();
        dwBaseLightningCtPowerValue = serializer.ReadInt();
        dwBaseChaosCtPowerValue = serializer.ReadInt();
        dwBaseWindCtPowerValue = serializer.ReadInt();

        dwBasePhyHitValue = serializer.ReadInt();
        dwBaseFireHitValue = serializer.ReadInt();
        dwBaseColdHitValue = serializer.ReadInt();
        dwBaseLightningHitValue = serializer.ReadInt();
        dwBaseChaosHitValue = serializer.ReadInt();
        dwBaseWindHitValue = serializer.ReadInt();

        dwBasePhyDodge = serializer.ReadInt();
        dwBaseFireDodge = serializer.ReadInt();
        dwBaseColdDodge = serializer.ReadInt();
        dwBaseLightningDodge = serializer.ReadInt();
        dwBaseChaosDodge = serializer.ReadInt();
        dwBaseWindDodge = serializer.ReadInt();

        // After the six groups of six (36 ints), ints 37 to 39 are the HP, MP and EP ceilings,
        // followed by the five attributes as ints 40 to 44.
        dwBaseMaxHp = serializer.ReadInt();
        dwBaseMaxMp = serializer.ReadInt();
        dwBaseMaxEp = serializer.ReadInt();

        dwBaseStr = serializer.ReadInt();
        dwBaseDex = serializer.ReadInt();
        dwBaseCon = serializer.ReadInt();
        dwBaseInt = serializer.ReadInt();
        dwBaseLuc = serializer.ReadInt();

        dwBaseBurden = serializer.ReadInt();

        // Burden was int 45, so armor and the five resistances take ints 46 to 51.
        dwBasePhyArmor = serializer.ReadInt();
        dwBaseFireResistant = serializer.ReadInt();
        dwBaseColdResistant = serializer.ReadInt();
        dwBaseLightningResistant = serializer.ReadInt();
        dwBaseChaosResistant = serializer.ReadInt();
        dwBaseWindResistant = serializer.ReadInt();

        // Elemental resist, block chance and block reduction are ints 52 to 54.
        dwBaseElementResistant = serializer.ReadInt();
        dwBaseBlockValue = serializer.ReadInt();
        dwBaseBlockReduce = serializer.ReadInt();

        // The skill point count is the 55th and last int; the notification string follows it.
        dwSkillPoint = serializer.ReadInt();
        strNotification = serializer.ReadString();
        serializer = null;
    }

    /// <summary>
    /// Declared after the constructors but read as the 55th int. Where it sits in the class has no
    /// effect on the buffer order.
    /// </summary>
    public int dwSkillPoint; // 可用技能点数
    /// <summary>
    /// Set only by the byte-buffer constructor, from the string that ends the buffer.
    /// </summary>
    public string strNotification; // NPC广告词
}
/// <summary>
/// Keeps one byte per ESHAPE_STATE_LIMIT value; a nonzero byte means that action is currently
/// forbidden.
/// </summary>
public class LimitStateFlag {
    /// <summary>
    /// Six slots indexed by the enum cast to int, so every limit value used must be between 0 and
    /// 5, or the access throws IndexOutOfRangeException.
    /// </summary>
    public byte[] m_Flags = new byte[6];

    /// <summary>
    /// Stores the byte exactly as given; GetState later reads any nonzero value as forbidden and 0
    /// as allowed.
    /// </summary>
    public void SetState(ESHAPE_STATE_LIMIT flag, byte _value) {
        m_Flags[(int)flag] = _value;
    }

    /// <summary>
    /// Turns the stored byte into a flag: 0 gives false, while for example 1 or 255 both give true.
    /// </summary>
    public bool GetState(ESHAPE_STATE_LIMIT flag) {
        return m_Flags[(int)flag] != 0;
    }

    /// <summary>
    /// Movement forbidden. The other Get*Limit helpers below each test one fixed enum member in the
    /// same way.
    /// </summary>
    public bool GetMoveLimit() {
        return GetState(ESHAPE_STATE_LIMIT.SHAPE_SC_MOVE_FORBID);
    }

    // 不能攻击
    public bool GetAttackLimit() {
        return GetState(ESHAPE_STATE_LIMIT.SHAPE_SC_ATTACK_FORBID);
    }

    // 不能使用技能
    public bool GetSkillLimit() {
        return GetState(ESHAPE_STATE_LIMIT.SHAPE_SC_SKILL_FORBID);
    }

    // 不能使用药品
    public bool GetUseitemLimit() {
        return GetState(ESHAPE_STATE_LIMIT.SHAPE_SC_USEITEM_FORBID);
    }

    // 不能被看见
    public bool GetHideLimit() {
        return GetState(ESHAPE_STATE_LIMIT.SHAPE_SC_HIDE_FORBID);
    }

}
/// <summary>
/// A value type holding final combat figures: ten integer stats followed by seven float
/// coefficients.
/// </summary>
public struct NBattleProperty {
    public int Battle_MaxHp;
    public int Battle_MaxMp;
    public int Battle_PhyAtk;
    public int Battle_EleAtk;
    public int Battle_Armor;
    public int Battle_Resist;
    public int Battle_HitValue;
    public int Battle_DodgeValue;
    public int Battle_CtValue;
    public int Battle_TenValue;
    public float Battle_PhyPen;           // 物理穿透系数
    public float Battle_ElePen;           // 魔法穿透系数
    public float Battle_PhyReduce;        // 物理减免系数
    public float Battle_EleReduce;        // 魔法减免系数
    public float Battle_PhyRebound;       // 物理反弹伤害系数
    public float Battle_EleRebound;       // 魔法反弹伤害系数
    public float Battle_CtPowerValue; //暴击伤害

    /// <summary>
    /// Reads 10 ints and then 7 floats in declaration order, assigning every field. The buffer must
    /// hold them in exactly this sequence, so a new field needs its read placed where the data
    /// source writes it.
    /// </summary>
    public NBattleProperty(byte[] data) {
        BinarySerializer serializer = new BinarySerializer(data);
        Battle_MaxHp = serializer.ReadInt();
        Battle_MaxMp = serializer.ReadInt();
        Battle_PhyAtk = serializer.ReadInt();
        Battle_EleAtk = serializer.ReadInt();
        Battle_Armor = serializer.ReadInt();
        Battle_Resist = serializer.ReadInt();
        Battle_HitValue = serializer.ReadInt();
        Battle_DodgeValue = serializer.ReadInt();
        Battle_CtValue = serializer.ReadInt();
        Battle_TenValue = serializer.ReadInt();
        Battle_PhyPen = serializer.ReadFloat();
        Battle_ElePen = serializer.ReadFloat();
        Battle_PhyReduce = serializer.ReadFloat();
        Battle_EleReduce = serializer.ReadFloat();
        Battle_PhyRebound = serializer.ReadFloat();
        Battle_EleRebound = serializer.ReadFloat();

        // Crit damage is the seventh and last float, read after the six penetration, reduction and
        // rebound coefficients.
        Battle_CtPowerValue = serializer.ReadFloat();
        serializer = null;
    }
}
