/*
 * Parses the skill table into ReactSkillConfig objects and indexes them three ways: by skill ID,
 * by group (ClearSkillID) and level, and, for the three normal-attack chains, by the reactable
 * asset paths they use. Instance() constructs the manager and runs InitCSVConfig once. Parsing a
 * row also places it in its group array, and passive skills build up their property values across
 * levels through shared running totals, so the row order in the table matters. After all rows are
 * loaded, getAllNormalSkill walks each class's normal-attack root through its ExtraSkill links to
 * collect asset paths, and getNormalReactList hands these out per job type.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one skill row. The constructor's values are defaults that stay in place whenever the
/// matching cell is blank: for example, a blank CDTime leaves 2 and a blank Buff leaves -1.
/// </summary>
public class ReactSkillConfig
{
    /// <summary>
    /// Snapshot of six fields, built by _GenerateSkillCfgCpp when SkillCfgCpp is read.
    /// </summary>
    stSkillConfigCpp m_CfgCpp;

    public ReactSkillConfig()
    {
        CDTime = 2f;
        Buff = -1;
        ExtraBuff0 = -1;
        ExtraBuff1 = -1;
        ExtraBuff2 = -1;
        Accuracy = 10f;
        HitTimeScale = 0.1f;
        HitTimeScaleFrames = 2;
        HitBackDistance = 0;
    }

    public uint ID { get; set; } //技能ID
    public string Name { get; set; } //技能名
    public string Reactable { get; set; } //技能反应包的名字
    public float Range { get; set; } //技能有效范围
    public float CDTime { get; set; } //技能 CD时间
    public int MP { get; set; } //消耗MP
    public int Level { get; set; } //技能等级
    public int SkillPower { get; set; } //技能战斗力
    public float Accuracy { get; set; } //命中率
    public int Buff { get; set; } //技能 Buff
    public int ExtraBuff0 { get; set; } //技能衍生Buff
    public int ExtraBuff1 { get; set; } //技能衍生Buff
    public int ExtraBuff2 { get; set; } //技能衍生Buff
    public uint ExtraSkill0 { get; set; } //技能衍生技（不同概率）
    public uint ExtraSkill1 { get; set; }
    public uint ExtraSkill2 { get; set; }
    public bool IsNormalAttack { get; set; } //是否为普攻
    public bool NativeSkill { get; set; }
    public bool IsBurstSkill { get; set; } //是否为大招
    public float BaseDamage { get; set; } //基础伤害
    public float DamageFactor { get; set; } //伤害公式系数
    public float CritRate { get; set; } //玩家暴击概率
    public float CritMultiply { get; set; } //暴击伤害加成
    public ESkillDirection Direction { get; set; } //技能方向
    public float HitRate { get; set; } //受击概率
    public float HitBackDuration { get; set; } //击飞持续时间
    public float HitBackSpeed { get; set; } //击飞速度
    public float HitBackRate { get; set; } //击飞概率
    public float HitDownRate { get; set; } //击倒概率
    public float HitFlyDuration { get; set; } //击退持续时间
    public float HitFlySpeed { get; set; } //击退速度
    public float HitFlyRate { get; set; } //击退概率
    public string HitVFX { get; set; } //受击特效
    public float HitVFXDuration { get; set; } //受击特效时长
    public string HitBackVFX { get; set; } //击飞特效
    public float HitBackVFXDuration { get; set; } //击飞特效时长
    public string HitDownVFX { get; set; } //倒地特效
    public float HitDownVFXDuration { get; set; } //倒地特效时长
    public string[] BeginVoice { get; set; } //技能起手语音
    public float BeginVoiceRate { get; set; } //起手语音概率
    public string HitSFX { get; set; } //受击音效
    public uint UpgradeID { get; set; } //升级下一级ID
    public string Icon { get; set; } //技能图标
    public int Learn_Level { get; set; } //学习等级
    public int SkillType { get; set; } //技能类型
    public uint ClearSkillID { get; set; } //clear技能ID
    public string Desc { get; set; } //技能描述
    /// <summary>
    /// Filled only for SkillType 1; for other skills both arrays stay null. The two arrays are
    /// parallel, so PSkillAttrVals[i] is the value for PSkillAttrs[i].
    /// </summary>
    public E_PROPERTY[] PSkillAttrs { get; set; } //被动技能属性
    public float[] PSkillAttrVals { get; set; } //被动技能属性值
    public uint PetProperty { get; set; } //宠物对应属性
    public uint PetLevelExp { get; set; } //宠物协助提升等级
    public int SkillLock { get; set; } //技能锁
    public string SkillTips { get; set; } //技能解锁信息	
    public bool Clone { get; set; } //是否镜相
    public float CloneFactor { get; set; } //镜相系数
    public float CloneDuration { get; set; } //镜相持续时间
    public float HitTimeScale { get; set; } //命中帧顿时间缩放系数（默认为0.1f）
    public int HitTimeScaleFrames { get; set; } //命中帧顿时间缩放时长（默认为2frames）
    public float HitBackDistance { get; set; } //击退距离
    public int HitShakeEffect { get; set; } // 顿帧震动特效开关

    private void _GenerateSkillCfgCpp()
    {
        m_CfgCpp = new stSkillConfigCpp();
        m_CfgCpp.m_uiID = ID;
        m_CfgCpp.m_fBaseDamage = BaseDamage;
        m_CfgCpp.m_fDamageFactor = DamageFactor;
        m_CfgCpp.m_fAccuracy = Accuracy;
        m_CfgCpp.m_CritRate = CritRate;
        m_CfgCpp.m_CritMultiply = CritMultiply;
    }

    public stSkillConfigCpp SkillCfgCpp
    {
        get
        {
            // An ID of 0 marks the snapshot as not yet built. A skill whose own ID is 0 therefore
            // rebuilds it on every read, while any other skill keeps the values copied on its
            // first read, even if its properties change later.
            if (m_CfgCpp.m_uiID == 0)
            {
                _GenerateSkillCfgCpp();
            }
            return m_CfgCpp;
        }
    }
};

public class SkillConfigManager
{
    /// <summary>
    /// Highest level stored per group. Group arrays get SKILL_LEVEL + 1 = 36 slots, so levels 0
    /// through 35 index them directly.
    /// </summary>
    const int SKILL_LEVEL = 35;
    const string REACT_SKILL_CONFIG = "Skill_mobile";
    private Dictionary<uint, ReactSkillConfig> m_ReactSkillConfigs;
    /// <summary>
    /// Group arrays keyed by ClearSkillID and indexed by Level; slots for levels with no row stay
    /// null.
    /// </summary>
    private Dictionary<uint, ReactSkillConfig[]> m_skillGroupConfigs;

    /// <summary>
    /// Running totals for the two passive property slots, shared across all rows during parsing.
    /// pskillPropertyInit resets them at each group's base row and adds to them for the rows that
    /// follow.
    /// </summary>
    private float[] m_pskillInitFactor;

    private SkillConfigManager()
    {
        m_pskillInitFactor = new float[2];

        m_ReactSkillConfigs = new Dictionary<uint, ReactSkillConfig>();
        m_skillGroupConfigs = new Dictionary<uint, ReactSkillConfig[]>();
    }

    private static SkillConfigManager ms_Instance = null;

    public Dictionary<uint, ReactSkillConfig> ReactSkillConfigs
    {
        get
        {
            return m_ReactSkillConfigs;
        }
    }

    public static SkillConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new SkillConfigManager();
            ms_Instance.InitCSVConfig();
        }

        return ms_Instance;
    }
    /// <summary>
    /// Returns null for an unknown ID. getAllNormalSkill uses this lookup once all rows are stored.
    /// </summary>
    public ReactSkillConfig GetSkillConfig(uint uiID)
    {
        if (m_ReactSkillConfigs.ContainsKey(uiID))
            return m_ReactSkillConfigs[uiID];
        else
            return null;
    }
    /// <summary>
    /// Levels above 35 are clamped to the top slot: for example, level 40 returns skillGroup[35]. A
    /// slot with no row yields null, and a negative level falls outside the array and throws.
    /// </summary>
    public ReactSkillConfig GetSkillConfigByLevel(uint clearId, int level)
    {
        ReactSkillConfig[] skillGroup = null;
        m_skillGroupConfigs.TryGetValue(clearId, out skillGroup);
        if (skillGroup != null)
        {
            if (level <= SKILL_LEVEL)
                return skillGroup[level];
            else
                return skillGroup[SKILL_LEVEL];
        }
        else
            return null;
    }

    /// <summary>
    /// Returns the group's array itself, null slots included, or null when the ClearSkillID has no
    /// rows.
    /// </summary>
    public ReactSkillConfig[] GetSkillConfigsByClearID(uint clearID)
    {
        if (m_skillGroupConfigs.ContainsKey(clearID))
            return m_skillGroupConfigs[clearID];
        else
            return null;
    }
    public void InitCSVConfig()
    {
        SingleContent[] allData = CSVHelper.ReadConfigFromCSV(REACT_SKILL_CONFIG, true);
        ReactSkillConfig wNormalInitConfig = null;
        ReactSkillConfig aNormalInitConfig = null;
        ReactSkillConfig mNormalInitConfig = null;

        for (int i = 0; i < allData.Length; i++)
        {
            SingleContent sc = allData[i];
            ReactSkillConfig config = AnalyzeReactSkillConfig(sc);

            // The indexer assignment keeps the last row for a repeated ID. The group array filled
            // during parsing likewise keeps the last row for each level.
            m_ReactSkillConfigs[config.ID] = config;

            // Remembers the root normal attack for each of the three classes. If a class's root ID
            // has no row, its variable stays null.
            if (config.ID == GamePlayConfig.W_NORMAL_AKT_SKILL)
                wNormalInitConfig = config;
            else if (config.ID == GamePlayConfig.A_NORMAL_AKT_SKILL)
                aNormalInitConfig = config;
            else if (config.ID == GamePlayConfig.M_NORMAL_AKT_SKILL)
                mNormalInitConfig = config;
        }
        // The walks run only after every row is stored, because getAllNormalSkill resolves
        // ExtraSkill IDs through GetSkillConfig and would miss any row not yet parsed.
        mWNormalReactList = new List<string>();
        mANormalReactList = new List<string>();
        mMNormalReactList = new List<string>();
        // mNormalReactList is a temporary target. It is pointed at each class's list before that
        // class's walk so the recursion appends there, and it is cleared afterwards so no later
        // call writes into a class list.
        mNormalReactList = mWNormalReactList;
        getAllNormalSkill(wNormalInitConfig);
        mNormalReactList = mANormalReactList;
        getAllNormalSkill(aNormalInitConfig);
        mNormalReactList = mMNormalReactList;
        getAllNormalSkill(mNormalInitConfig);
        mNormalReactList = null;
    }

    private ReactSkillConfig AnalyzeReactSkillConfig(SingleContent sc)
    {
        // The group registration at the end of this method needs ClearSkillID and Level, so both
        // must be parsed before it.
        ReactSkillConfig config = new ReactSkillConfig();
        if (!string.IsNullOrEmpty(sc["ID"]))
        {
            config.ID = uint.Parse(sc["ID"]);
        }
        if (!string.IsNullOrEmpty(sc["Name"]))
        {
            config.Name = sc["Name"];
        }
        if (!string.IsNullOrEmpty(sc["Reactable"]))
        {
            config.Reactable = sc["Reactable"];
        }
        if (!string.IsNullOrEmpty(sc["Range"]))
        {
            // Floats use InvariantCulture, so a '.' decimal point parses the same way whatever the
            // device locale.
            config.Range = float.Parse(sc["Range"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["CDTime"]))
        {
            config.CDTime = float.Parse(sc["CDTime"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["Mp"]))
        {
            config.MP = int.Parse(sc["Mp"]);
        }
        if (!string.IsNullOrEmpty(sc["SkillLevel"]))
        {
            config.Level = int.Parse(sc["SkillLevel"]);
        }
        if (!string.IsNullOrEmpty(sc["SkillPower"]))
        {
            config.SkillPower = int.Parse(sc["SkillPower"]);
        }
        if (!string.IsNullOrEmpty(sc["Accuracy"]))
        {
            config.Accuracy = float.Parse(sc["Accuracy"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["Buff"]))
        {
            config.Buff = int.Parse(sc["Buff"]);
        }
        if (!string.IsNullOrEmpty(sc["ExtraBuff0"]))
        {
            config.ExtraBuff0 = int.Parse(sc["ExtraBuff0"]);
        }
        if (!string.IsNullOrEmpty(sc["ExtraBuff1"]))
        {
            config.ExtraBuff1 = int.Parse(sc["ExtraBuff1"]);
        }
        if (!string.IsNullOrEmpty(sc["ExtraBuff2"]))
        {
            config.ExtraBuff2 = int.Parse(sc["ExtraBuff2"]);
        }
        if (!string.IsNullOrEmpty(sc["ExtraSkill0"]))
        {
            config.ExtraSkill0 = uint.Parse(sc["ExtraSkill0"]);
        }
        if (!string.IsNullOrEmpty(sc["ExtraSkill1"]))
        {
            config.ExtraSkill1 = uint.Parse(sc["ExtraSkill1"]);
        }
        if (!string.IsNullOrEmpty(sc["ExtraSkill2"]))
        {
            config.ExtraSkill2 = uint.Parse(sc["ExtraSkill2"]);
        }
        if (!string.IsNullOrEmpty(sc["NormalAttack"]))
        {
            // Flag columns hold integers: any value above 0 means true, while 0 or a negative
            // value means false.
            config.IsNormalAttack = (int.Parse(sc["NormalAttack"]) > 0);
        }
        if (!string.IsNullOrEmpty(sc["NativeSkill"]))
        {
            config.NativeSkill = (int.Parse(sc["NativeSkill"]) > 0);
        }
        if (!string.IsNullOrEmpty(sc["BurstSkill"]))
        {
            config.IsBurstSkill = (int.Parse(sc["BurstSkill"]) > 0);
        }
        if (!string.IsNullOrEmpty(sc["BaseDamage"]))
        {
            config.BaseDamage = float.Parse(sc["BaseDamage"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["DamageFactor"]))
        {
            config.DamageFactor = float.Parse(sc["DamageFactor"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["CritRate"]))
        {
            config.CritRate = float.Parse(sc["CritRate"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["CritMultiply"]))
        {
            config.CritMultiply = float.Parse(sc["CritMultiply"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["SkillDirection"]))
        {
            // The integer is cast to ESkillDirection without checking that it names a defined
            // member.
            config.Direction = (ESkillDirection)(int.Parse(sc["SkillDirection"]));
        }
        if (!string.IsNullOrEmpty(sc["HitRate"]))
        {
            config.HitRate = float.Parse(sc["HitRate"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["HitBackDuration"]))
        {
            config.HitBackDuration = float.Parse(sc["HitBackDuration"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["HitBackSpeed"]))
        {
            config.HitBackSpeed = float.Parse(sc["HitBackSpeed"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["HitBackRate"]))
        {
            config.HitBackRate = float.Parse(sc["HitBackRate"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["HitDownRate"]))
        {
            config.HitDownRate = float.Parse(sc["HitDownRate"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["HitFlyDuration"]))
        {
            config.HitFlyDuration = float.Parse(sc["HitFlyDuration"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["HitFlySpeed"]))
        {
            config.HitFlySpeed = float.Parse(sc["HitFlySpeed"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["HitFlyRate"]))
        {
            config.HitFlyRate = float.Parse(sc["HitFlyRate"], System.Globalization.CultureInfo.InvariantCulture);
        }

        if (!string.IsNullOrEmpty(sc["UpgradeID"]))
        {
            config.UpgradeID = uint.Parse(sc["UpgradeID"]);
        }
        if (!string.IsNullOrEmpty(sc["Icon"]))
        {
            config.Icon = sc["Icon"];
        }
        if (!string.IsNullOrEmpty(sc["HitVFX"]))
        {
            config.HitVFX = sc["HitVFX"];
        }
        if (!string.IsNullOrEmpty(sc["HitVFXDuration"]))
        {
            config.HitVFXDuration = float.Parse(sc["HitVFXDuration"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["HitBackVFX"]))
        {
            config.HitBackVFX = sc["HitBackVFX"];
        }
        if (!string.IsNullOrEmpty(sc["HitBackVFXDuration"]))
        {
            config.HitBackVFXDuration = float.Parse(sc["HitBackVFXDuration"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["HitDownVFX"]))
        {
            config.HitDownVFX = sc["HitDownVFX"];
        }
        if (!string.IsNullOrEmpty(sc["HitDownVFXDuration"]))
        {
            config.HitDownVFXDuration = float.Parse(sc["HitDownVFXDuration"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["Learn"]))
        {
            config.Learn_Level = int.Parse(sc["Learn"]);
        }
        if (!string.IsNullOrEmpty(sc["skilltype"]))
        {
            config.SkillType = int.Parse(sc["skilltype"]);
        }
        if (!string.IsNullOrEmpty(sc["clearskill"]))
        {
            config.ClearSkillID = uint.Parse(sc["clearskill"]);
        }
        if (!string.IsNullOrEmpty(sc["describe"]))
        {
            config.Desc = sc["describe"];
        }
        if (!string.IsNullOrEmpty(sc["PetProperty"]))
        {
            config.PetProperty = uint.Parse(sc["PetProperty"]);
        }
        if (!string.IsNullOrEmpty(sc["PetLevelExp"]))
        {
            config.PetLevelExp = uint.Parse(sc["PetLevelExp"]);
        }
        if (!string.IsNullOrEmpty(sc["SkillLock"]))
        {
            config.SkillLock = int.Parse(sc["SkillLock"]);
        }
        if (!string.IsNullOrEmpty(sc["SkillTips"]))
        {
            config.SkillTips = sc["SkillTips"];
        }
        if (!string.IsNullOrEmpty(sc["Clone"]))
        {
            config.Clone = (int.Parse(sc["Clone"]) > 0);
        }
        if (!string.IsNullOrEmpty(sc["CloneFactor"]))
        {
            config.CloneFactor = float.Parse(sc["CloneFactor"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["CloneDuration"]))
        {
            config.CloneDuration = float.Parse(sc["CloneDuration"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["HitTimeScale"]))
        {
            config.HitTimeScale = float.Parse(sc["HitTimeScale"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["HitTimeScaleFrames"]))
        {
            config.HitTimeScaleFrames = int.Parse(sc["HitTimeScaleFrames"]);
        }
        if (!string.IsNullOrEmpty(sc["HitBackDistance"]))
        {
            config.HitBackDistance = float.Parse(sc["HitBackDistance"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["HitShakeEffect"]))
        {
            config.HitShakeEffect = int.Parse(sc["HitShakeEffect"]);
        }

        // Only SkillType 1 rows get the two passive property slots. pskillPropertyInit reads
        // Property1, Value1 and Factor1, then Property2, Value2 and Factor2.
        if (config.SkillType == 1)
        {
            config.PSkillAttrs = new E_PROPERTY[2];
            config.PSkillAttrVals = new float[config.PSkillAttrs.Length];

            pskillPropertyInit(config, sc, 1);
            pskillPropertyInit(config, sc, 2);
        }

        string strVoice = null;
        if (!string.IsNullOrEmpty(sc["BeginVoice"]))
        {
            strVoice = sc["BeginVoice"];
        }
        // BeginVoice stays null when the cell is blank, because strVoice is only set from a
        // non-blank cell.
        if (strVoice != null)
        {
            config.BeginVoice = CSVHelper.ConvertToArrayData(strVoice);
        }
        if (!string.IsNullOrEmpty(sc["BeginVoiceRate"]))
        {
            config.BeginVoiceRate = float.Parse(sc["BeginVoiceRate"], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["HitSFX"]))
        {
            config.HitSFX = sc["HitSFX"];
        }

        // Rows with ClearSkillID 0 belong to no group. Any other row lands at index Level in its
        // group's 36-slot array, so Level must be 0 to 35 or the assignment throws
        // IndexOutOfRangeException.
        if (config.ClearSkillID != 0)
        {
            ReactSkillConfig[] skillGroup = null;
            m_skillGroupConfigs.TryGetValue(config.ClearSkillID, out skillGroup);
            if (skillGroup == null)
            {
                skillGroup = new ReactSkillConfig[SKILL_LEVEL + 1];
                m_skillGroupConfigs.Add(config.ClearSkillID, skillGroup);
            }
            skillGroup[config.Level] = config;
        }

        return config;
    }

    /// <summary>
    /// Fills one passive slot; index is 1 or 2 and is stored at position index - 1.
    /// </summary>
    private void pskillPropertyInit(ReactSkillConfig cfg, SingleContent sc, int index)
    {
        int prop = 0;
        float val = 0f;
        float factor = 0f;
        float prop_factor;

        if (!string.IsNullOrEmpty(sc["Property" + index]))
        {
            prop = int.Parse(sc["Property" + index]);
        }
        if (!string.IsNullOrEmpty(sc["Value" + index]))
        {
            val = float.Parse(sc["Value" + index], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["Factor" + index]))
        {
            factor = float.Parse(sc["Factor" + index], System.Globalization.CultureInfo.InvariantCulture);
        }
        cfg.PSkillAttrs[index - 1] = changeProperty(prop);
        // A nonzero Value wins; otherwise Factor is read as a percentage, so Factor 5 gives 0.05.
        // When both are 0, the slot keeps its property but has value 0, and the running total is
        // left unchanged.
        prop_factor = val != 0f ? val : (factor / 100f);
        if (prop_factor == 0.0f)
            return;
        // The group's base row (ID equal to ClearSkillID) restarts the running total, and later
        // rows add to it, so each level stores a cumulative value. For example, Factor 5 on the
        // base row and on each of the next two rows gives 0.05, 0.10 and 0.15. This needs each
        // group's base row to come first and its rows to stay together, because the totals are
        // shared across groups.
        if (cfg.ID == cfg.ClearSkillID)
        {
            m_pskillInitFactor[index - 1] = prop_factor;
            cfg.PSkillAttrVals[index - 1] = prop_factor;
        }
        else
        {
            m_pskillInitFactor[index - 1] += prop_factor;
            cfg.PSkillAttrVals[index - 1] = m_pskillInitFactor[index - 1];
        }
    }

    /// <summary>
    /// Maps table property codes to E_PROPERTY. Codes 1 to 8 and 53 to 56 are recognized; any other
    /// code, including 0 from a blank cell, gives NONE.
    /// </summary>
    private E_PROPERTY changeProperty(int prop)
    {
        E_PROPERTY prop_val = E_PROPERTY.NONE;
        switch (prop)
        {
            case 1:
                prop_val = E_PROPERTY.HP_PERCENT; break;
            case 2:
                prop_val = E_PROPERTY.MP_PERCENT; break;
            case 3:
                prop_val = E_PROPERTY.HIT; break;
            case 4:
                prop_val = E_PROPERTY.DODGE; break;
            case 5:
                prop_val = E_PROPERTY.SPEED_PERCENT; break;
            case 6:
                prop_val = E_PROPERTY.MP_RECOVER; break;
            case 7:
                prop_val = E_PROPERTY.HP_RECOVER; break;
            case 8: // 神佑·巧艺
                prop_val = E_PROPERTY.GOLD_ADD; break;
            case 53: // 神佑·狼魂
                prop_val = E_PROPERTY.DMG_TO_HP; break;
            case 54: // 神佑·被动冥想标志位
                prop_val = E_PROPERTY.MEDITATION; break;
            case 55: // 神佑·战魂
                prop_val = E_PROPERTY.RAGE; break;
            case 56: //神佑·疗伤
                prop_val = E_PROPERTY.COUNTER_ATTACK; break;
        }
        return prop_val;
    }

    /// <summary>
    /// Depth-first walk from a skill through its nonzero ExtraSkill0, ExtraSkill1 and ExtraSkill2
    /// links, adding each reached skill's reactable asset path to mNormalReactList only once. Paths
    /// are de-duplicated but skills are not tracked, so the links reachable from a root must never
    /// lead back to a skill on the current path. Every root and linked ID must also have a row,
    /// because the config is dereferenced without a null check.
    /// </summary>
    private void getAllNormalSkill(ReactSkillConfig initCfg)
    {
        string nreact = AssetBundleHelper.getReactableABPath(initCfg.Reactable);
        if (!mNormalReactList.Contains(nreact))
            mNormalReactList.Add(nreact);
        ReactSkillConfig combatcfg = null;
        if (initCfg.ExtraSkill0 != 0)
        {
            combatcfg = GetSkillConfig(initCfg.ExtraSkill0);
            getAllNormalSkill(combatcfg);
        }
        if (initCfg.ExtraSkill1 != 0)
        {
            combatcfg = GetSkillConfig(initCfg.ExtraSkill1);
            getAllNormalSkill(combatcfg);
        }
        if (initCfg.ExtraSkill2 != 0)
        {
            combatcfg = GetSkillConfig(initCfg.ExtraSkill2);
            getAllNormalSkill(combatcfg);
        }
    }

    #region save Normal Common APreaction list path
    /// <summary>
    /// One list per class of reactable asset paths, filled by InitCSVConfig.
    /// </summary>
    private List<string> mWNormalReactList;
    private List<string> mANormalReactList;
    private List<string> mMNormalReactList;
    private List<string> mNormalReactList;
    /// <summary>
    /// The lists are built inside Instance(), which is the only way to obtain the manager, so they
    /// are filled whenever this is callable. Job types other than the three listed return null.
    /// </summary>
    public List<string> getNormalReactList(E_JOB_TYPE type)
    {
        switch (type)
        {
            case E_JOB_TYPE.WARRIOR:
                {
                    return mWNormalReactList;
                }
            case E_JOB_TYPE.ARCHER:
                {
                    return mANormalReactList;
                }
            case E_JOB_TYPE.MAGICIAN:
                {
                    return mMNormalReactList;
                }
            default:
                return null;
        }
    }
    #endregion
}
