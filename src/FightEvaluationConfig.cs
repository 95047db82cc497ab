/*
 * Stores fight evaluation rows from the FightEvaluation_mobile table, each with an ID, a
 * LevelMin..LevelMax band, a MaxPower and display fields. The manager loads all rows into one list
 * on the first Instance() call. Lookups filter that list by ID with GetConfigsByID, then pick a
 * row either by level band (GetConfigByIDAndLevel) or by position (GetPetWingConfigByLevel for
 * non-pet types). GetConfig chooses between these from the player's state in MyPlayerInfo, and
 * GetSystemFirstCfg calls GetConfig for each type number to build one entry per type.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightEvaluationConfig
{
    public FightEvaluationConfig()
    { }

    public int ID { set; get; }
    public string Name { set; get; }
    public string Icon { set; get; }
    public int LevelMin { set; get; }
    public int LevelMax { set; get; }
    public int MaxPower { set; get; }
}


/// <summary>
/// 战斗评价配置管理器
/// </summary>
public class FightEvaluationConfigManager
{
    #region 配置
    const string CONFIG_NAME = "FightEvaluation_mobile";

    #region 单例代码

    private static FightEvaluationConfigManager m_instance = null;
    public static FightEvaluationConfigManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new FightEvaluationConfigManager();

            m_instance.InitCSVConfig();
        }

        return m_instance;
    }

    #endregion

    private List<FightEvaluationConfig> m_lstConfig;

    public List<FightEvaluationConfig> m_Configs
    {
        get
        {
            return this.m_lstConfig;
        }
    }

    /// <summary>
    /// 初始化配置信息
    /// </summary>
    private void InitCSVConfig()
    {
        if (this.m_lstConfig == null)
        {
            this.m_lstConfig = new List<FightEvaluationConfig>();
        }

        SingleContent[] contents = CSVHelper.ReadConfigFromCSV(CONFIG_NAME, true);
        foreach (SingleContent sc in contents)
        {
            this.m_lstConfig.Add(this.AnalyzaConfig(sc));
        }
    }

    /// <summary>
    /// Returns all rows with this ID in table order, an empty list when none match, and null only
    /// if the list was never created.
    /// </summary>
    public List<FightEvaluationConfig> GetConfigsByID(int ID)
    {
        if (null != this.m_lstConfig)
        {
            return this.m_lstConfig.FindAll(x => x.ID == ID);
        }
        return null;
    }

    /// <summary>
    /// For PET, level selects a row by level band. For any other type it is a 1-based row position
    /// among that type's rows, and the row is returned only if the player's level has reached its
    /// LevelMin. For example, with three WING rows, level 2 returns the second row if its LevelMin
    /// is at most the player's level, and level 4 returns null.
    /// </summary>
    public FightEvaluationConfig GetPetWingConfigByLevel(E_FIGHTEVALUATION_TYPE type,int level)
    {
        if (type == E_FIGHTEVALUATION_TYPE.PET)
        {
            return GetConfigByIDAndLevel((int)type, level);
        }
        else
        {
            List<FightEvaluationConfig> list = GetConfigsByID((int)type);
            if (null != list && list.Count > 0)
            {
                if (list.Count >= level && list[level-1].LevelMin <= MyPlayerInfo.Instance().Level)
                {
                    return list[level-1];
                }
                return null;
            }
            return null;
        }
    }

    /// <summary>
    /// Pet and wing results need the player to have pet or wing data with a cfg, otherwise the
    /// result is null. Pets look up by the player's level, wings use the wing rank as a row
    /// position, and other types match the player's level against each row's band.
    /// </summary>
    public FightEvaluationConfig GetConfig(E_FIGHTEVALUATION_TYPE type)
    {
        FightEvaluationConfig config = null;
        if (type == E_FIGHTEVALUATION_TYPE.PET)
        {
            if (null != MyPlayerInfo.Instance().PetData && null != MyPlayerInfo.Instance().PetData.cfg)
            {
                config = FightEvaluationConfigManager.Instance().GetPetWingConfigByLevel(E_FIGHTEVALUATION_TYPE.PET, MyPlayerInfo.Instance().Level);
            }
            else
            {
                config = null;
            }
        }
        else if (type == E_FIGHTEVALUATION_TYPE.WING)
        {
            if (null != MyPlayerInfo.Instance().wingData && null != MyPlayerInfo.Instance().wingData.cfg)
            {
                config = FightEvaluationConfigManager.Instance().GetPetWingConfigByLevel(E_FIGHTEVALUATION_TYPE.WING, MyPlayerInfo.Instance().wingData.cfg.rank);
            }
            else
            {
                config = null;
            }
        }
        else
        {
            config = FightEvaluationConfigManager.Instance().GetConfigByIDAndLevel((int)type, MyPlayerInfo.Instance().Level);
        }

        return config;
    }

    /// <summary>
    /// The first row whose inclusive band contains level wins, so overlapping bands resolve in
    /// table order. A level outside every band gives null.
    /// </summary>
    public FightEvaluationConfig GetConfigByIDAndLevel(int ID, int level)
    {
        List<FightEvaluationConfig> list = GetConfigsByID(ID);
        if (null != list)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i].LevelMin <= level && level <= list[i].LevelMax)
                {
                    return list[i];
                }
            }
            return null;
        }
        return null;
    }

    /// <summary>
    /// 获取每个系统最开始的那个
    /// </summary>
    /// <returns></returns>
    public FightEvaluationConfig[] GetSystemFirstCfg()
    {
        // The array has SYSTEMLENGTH - 1 slots, and slot i holds type number i + 1, so type 0 gets
        // no slot. A type with no current config falls back to its first table row. A type with no
        // rows leaves its slot null.
        FightEvaluationConfig[] cfgs = new FightEvaluationConfig[FightEvaluationManager.SYSTEMLENGTH - 1];
        for (int i = 0; i < cfgs.Length; ++i)
        {
            FightEvaluationConfig config = GetConfig((E_FIGHTEVALUATION_TYPE)(i + 1));
            if (null != config)
            {
                cfgs[i] = config;
            }
            else if (null != GetConfigsByID(i + 1) && GetConfigsByID(i + 1).Count > 0)
            {
                cfgs[i] = GetConfigsByID(i + 1)[0];
            }

        }

        return cfgs;
    }

    /// <summary>
    /// 分析配置表中的数据
    /// </summary>
    /// <param name="sc">配置数据</param>
    /// <returns>分析出来的数据</returns>
    private FightEvaluationConfig AnalyzaConfig(SingleContent sc)
    {
        FightEvaluationConfig config = new FightEvaluationConfig();

        if (!string.IsNullOrEmpty(sc["ID"]))
        {
            config.ID = int.Parse(sc["ID"]);
        }

        if (!string.IsNullOrEmpty(sc["Name"]))
        {
            config.Name = sc["Name"];
        }

        if (!string.IsNullOrEmpty(sc["LevelMin"]))
        {
            config.LevelMin = int.Parse(sc["LevelMin"]);
        }

        if (!string.IsNullOrEmpty(sc["LevelMax"]))
        {
            config.LevelMax = int.Parse(sc["LevelMax"]);
        }

        if (!string.IsNullOrEmpty(sc["MaxPower"]))
        {
            config.MaxPower = int.Parse(sc["MaxPower"]);
        }

        if (!string.IsNullOrEmpty(sc["Icon"]))
        {
            config.Icon = sc["Icon"];
        }

        return config;
    }
    #endregion
}
