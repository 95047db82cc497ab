/*
 * Loads four abyss tables from CSV into typed records and answers lookups on them. The first
 * Instance() call creates the manager and runs InitCSVConfig, which fills the map dictionary keyed
 * by ID, the index dictionary keyed by Index, the chest dictionary keyed by ID, and a single
 * RandomConfig built from the first row of the random table. Each row goes through an Analyze
 * method that copies only non-empty cells, so a blank cell leaves that field at its default of 0
 * or null. After loading, the public getters only read these collections, and no code here reloads
 * them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// One row of the abyss index table, stored by the manager under its Index column; columns left
/// blank in the CSV stay 0.
/// </summary>
public class AbyssLevelIndexConfig
{
    public int Index { get; set; }

    public float PowerFactor { get; set; }

    public float GoldFactor { get; set; }

    public float SeeingFactor { get; set; }

    public int IncentivesProps { get; set; }

    public int amount { get; set; }

    public int GemPackage { get; set; }

    public int Item1 { get; set; }

    public int Item1Num { get; set; }

    public int VipClear { get; set; }
}

/// <summary>
/// One row of the abyss chest table; GetAbyssLevelChestConfig hands out all of them together, keyed
/// by ID.
/// </summary>
public class AbyssLevelChestConfig
{
    public int ID { get; set; }

    public int MinimumPower { get; set; }

    public int MaximumPower { get; set; }

    public int GemID { get; set; }
}

/// <summary>
/// Built from the first row of the random table; the three arrays come from list cells that
/// CSVHelper splits and converts to ints.
/// </summary>
public class AbyssLevelRandomConfig
{
    public int AbyssAchievementID { get; set; }

    public int[] BeforeAchievementOrder { get; set; }

    public int[] AfterAchievementRandomSrc1_7 { get; set; }

    public int[] AfterAchievementRandomSrc8_15 { get; set; }
}

public class AbyssLevelConfigManager
{
    #region Contants

    //包含具体内容的csv文件名
    private const string CSV_PATH = "abyssMap_mobile";
    private const string CSV_INDEX_PATH = "abyssIndex_mobile";
    private const string CSV_CHEST_PATH = "abyssChest_mobile";
    private const string CSV_RANDOM_PATH = "abyssRandom_mobile";
    #endregion
    
    #region Fields

    /// <summary>
    /// Singleton Instance of the Manager
    /// </summary>
    private static AbyssLevelConfigManager ms_Instance;

    /// <summary>
    /// 存储已读取到的表中的内容
    /// </summary>
    private Dictionary<int, AbyssLevelConfig> m_abyssConfigs;
    private Dictionary<int, AbyssLevelIndexConfig> m_abyssIndexConfigs;
    private Dictionary<int, AbyssLevelChestConfig> m_abyssChestConfigs;

    #endregion
    
    #region Properties

    /// <summary>
    /// Creates the single manager lazily, so all four tables are parsed on this first call. The
    /// first caller pays the load cost, and a parse error in any table is thrown from here.
    /// </summary>
    public static AbyssLevelConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new AbyssLevelConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    /// <summary>
    /// Returns the live map dictionary, not a copy, so a caller's edits change what
    /// GetAbyssLevelConfig returns afterwards.
    /// </summary>
    public Dictionary<int, AbyssLevelConfig> Dict
    {
        get
        {
            return m_abyssConfigs;
        }
    }

    /// <summary>
    /// Set only by InitRandomCSVConfig, during the first Instance() call.
    /// </summary>
    public AbyssLevelRandomConfig RandomConfig
    {
        get;
        private set;
    }

    #endregion

    #region Function

    /// <summary>
    /// Each loader fills its own field and none of them reads another's, so the order of these
    /// calls carries no dependency.
    /// </summary>
    private void InitCSVConfig()
    {
        InitMapCSVConfig();
        InitIndexCSVConfig();
        InitChestCSVConfig();
        InitRandomCSVConfig();
    }

    private void InitMapCSVConfig()
    {
        if (m_abyssConfigs == null)
            m_abyssConfigs = new Dictionary<int, AbyssLevelConfig>();

        SingleContent[] scArray = CSVHelper.ReadConfigFromCSV(CSV_PATH);

        foreach (SingleContent sc in scArray)
        {
            // The key is parsed here apart from AnalyzeConfig, so an empty or non-numeric ID cell
            // makes int.Parse throw and stops the whole load. If an ID repeats, the later row wins
            // because the indexer overwrites the earlier entry.
            int id = int.Parse(sc["ID"]);
            m_abyssConfigs[id] = AnalyzeConfig(sc);
        }
    }

    private void InitIndexCSVConfig()
    {
        if (m_abyssIndexConfigs == null)
            m_abyssIndexConfigs = new Dictionary<int, AbyssLevelIndexConfig>();

        SingleContent[] scArray = CSVHelper.ReadConfigFromCSV(CSV_INDEX_PATH);

        foreach (SingleContent sc in scArray)
        {
            // Same keying scheme, using the Index column; a repeated Index keeps the last row in
            // the file.
            int id = int.Parse(sc["Index"]);
            m_abyssIndexConfigs[id] = AnalyzeIndexConfig(sc);
        }
    }

    private void InitChestCSVConfig()
    {
        if (m_abyssChestConfigs == null)
            m_abyssChestConfigs = new Dictionary<int, AbyssLevelChestConfig>();

        SingleContent[] scArray = CSVHelper.ReadConfigFromCSV(CSV_CHEST_PATH);

        foreach (SingleContent sc in scArray)
        {
            // Chest rows are keyed by ID; a repeated ID keeps the last row.
            int id = int.Parse(sc["ID"]);
            m_abyssChestConfigs[id] = AnalyzeChestConfig(sc);
        }
    }

    private void InitRandomCSVConfig()
    {
        SingleContent[] scArray = CSVHelper.ReadConfigFromCSV(CSV_RANDOM_PATH);
        // Only the first data row of the random table is used, and an empty table makes this index
        // access throw.
        SingleContent sc = scArray[0];

        RandomConfig = new AbyssLevelRandomConfig();
        RandomConfig.AbyssAchievementID = int.Parse(sc["AbyssAchievement"]);
        // Each list cell is split into items by ConvertToArrayData and then turned into an int[]
        // by ArrayDataConvertToInt; the two Src arrays below follow the same path.
        RandomConfig.BeforeAchievementOrder = (CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["BeforeAchievementOrder"])));
        RandomConfig.AfterAchievementRandomSrc1_7 = (CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["AfterAchievementRandomSrc1_7"])));
        RandomConfig.AfterAchievementRandomSrc8_15 = (CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["AfterAchievementRandomSrc8_15"])));
    }

    /// <summary>
    /// Builds one map record. Every cell is tested with IsNullOrEmpty first, so optional columns
    /// may be left blank, but a filled numeric cell that does not parse throws.
    /// </summary>
    private AbyssLevelConfig AnalyzeConfig(SingleContent sc)
    {
        AbyssLevelConfig lvConfig = new AbyssLevelConfig();
        if (!string.IsNullOrEmpty(sc["ID"]))
        {
            lvConfig.ID = int.Parse(sc["ID"]);
        }

        if (!string.IsNullOrEmpty(sc["Name"]))
        {
            lvConfig.Name = sc["Name"];
        }

        if (!string.IsNullOrEmpty(sc["Desc"]))
        {
            lvConfig.Desc = sc["Desc"];
        }

        if (!string.IsNullOrEmpty(sc["Desc2"]))
        {
            lvConfig.Desc2 = sc["Desc2"];
        }

        if (!string.IsNullOrEmpty(sc["Desc3"]))
        {
            lvConfig.Desc3 = sc["Desc3"];
        }

        if (!string.IsNullOrEmpty(sc["BossDesc"]))
        {
            lvConfig.BossDesc = sc["BossDesc"];
        }

        if (!string.IsNullOrEmpty(sc["Type"]))
        {
            // The integer is cast straight to the enum without checking that it names a defined
            // member; for example, a cell of 7 is stored as (EAbyssLevelType)7 whether or not that
            // value is declared.
            lvConfig.LevelType = (EAbyssLevelType)(int.Parse(sc["Type"]));
        }

        if (!string.IsNullOrEmpty(sc["PowerFactor"]))
        {
            // float.Parse uses the invariant culture, so a decimal point is read the same on
            // devices that use a comma separator.
            lvConfig.PowerFactor = float.Parse(sc["PowerFactor"], CultureInfo.InvariantCulture);
        }
        
        if (!string.IsNullOrEmpty(sc["Time"]))
        {
            lvConfig.Time = int.Parse(sc["Time"]);
        }
        
        if (!string.IsNullOrEmpty(sc["IconAtlas"]))
        {
            lvConfig.IconAtlas = sc["IconAtlas"];
        }
        
        if (!string.IsNullOrEmpty(sc["Category"]))
        {
            lvConfig.Category = sc["Category"];
        }
        
        if (!string.IsNullOrEmpty(sc["LockIconName"]))
        {
            lvConfig.LockIconName = sc["LockIconName"];
        }

        if (!string.IsNullOrEmpty(sc["LevelID"]))
        {
            lvConfig.LevelID = int.Parse(sc["LevelID"]);
        }

        // The CSV columns cost2, cost3, buff2 and buff3 are stored in the FightAgain fields.
        if (!string.IsNullOrEmpty(sc["cost2"]))
        {
            lvConfig.FightAgainCost2 = int.Parse(sc["cost2"]);
        }

        if (!string.IsNullOrEmpty(sc["cost3"]))
        {
            lvConfig.FightAgainCost3 = int.Parse(sc["cost3"]);
        }

        if (!string.IsNullOrEmpty(sc["buff2"]))
        {
            lvConfig.FightAgainBuff2 = int.Parse(sc["buff2"]);
        }

        if (!string.IsNullOrEmpty(sc["buff3"]))
        {
            lvConfig.FightAgainBuff3 = int.Parse(sc["buff3"]);
        }
        if (!string.IsNullOrEmpty(sc["BossPic"]))
        {
            lvConfig.BossPic = sc["BossPic"];
        }

        if (!string.IsNullOrEmpty(sc["RevengeID"]))
        {
            lvConfig.RevengeID = int.Parse(sc["RevengeID"]);
        }
        if (!string.IsNullOrEmpty(sc["RevengeNum"]))
        {
            lvConfig.RevengeNum = int.Parse(sc["RevengeNum"]);
        }
        return lvConfig;
    }

    /// <summary>
    /// Parses one index row. The three factor columns use invariant-culture float parsing, as
    /// AnalyzeConfig does, and the other columns are read as ints.
    /// </summary>
    private AbyssLevelIndexConfig AnalyzeIndexConfig(SingleContent sc)
    {
        AbyssLevelIndexConfig indexConfig = new AbyssLevelIndexConfig();
        if (!string.IsNullOrEmpty(sc["Index"]))
        {
            indexConfig.Index = int.Parse(sc["Index"]);
        }

        if (!string.IsNullOrEmpty(sc["PowerFactor"]))
        {
            indexConfig.PowerFactor = float.Parse(sc["PowerFactor"], CultureInfo.InvariantCulture);
        }

        if (!string.IsNullOrEmpty(sc["GoldFactor"]))
        {
            indexConfig.GoldFactor = float.Parse(sc["GoldFactor"], CultureInfo.InvariantCulture);
        }

        if (!string.IsNullOrEmpty(sc["SeeingFactor"]))
        {
            indexConfig.SeeingFactor = float.Parse(sc["SeeingFactor"], CultureInfo.InvariantCulture);
        }

        if (!string.IsNullOrEmpty(sc["IncentivesProps"]))
        {
            indexConfig.IncentivesProps = int.Parse(sc["IncentivesProps"]);
        }
        if (!string.IsNullOrEmpty(sc["amount"]))
        {
            indexConfig.amount = int.Parse(sc["amount"]);
        }
        if (!string.IsNullOrEmpty(sc["GemPackage"]))
        {
            indexConfig.GemPackage = int.Parse(sc["GemPackage"]);
        }
        if (!string.IsNullOrEmpty(sc["Item1"]))
        {
            indexConfig.Item1 = int.Parse(sc["Item1"]);
        }
        if (!string.IsNullOrEmpty(sc["Item1Num"]))
        {
            indexConfig.Item1Num = int.Parse(sc["Item1Num"]);
        }
        if (!string.IsNullOrEmpty(sc["VipClear"]))
        {
            indexConfig.VipClear = int.Parse(sc["VipClear"]);
        }
        return indexConfig;
    }

    /// <summary>
    /// Parses one chest row; all four columns are read as ints, and blank cells stay 0.
    /// </summary>
    private AbyssLevelChestConfig AnalyzeChestConfig(SingleContent sc)
    {
        AbyssLevelChestConfig indexConfig = new AbyssLevelChestConfig();
        if (!string.IsNullOrEmpty(sc["ID"]))
        {
            indexConfig.ID = int.Parse(sc["ID"]);
        }

        if (!string.IsNullOrEmpty(sc["MinimumPower"]))
        {
            indexConfig.MinimumPower = int.Parse(sc["MinimumPower"]);
        }

        if (!string.IsNullOrEmpty(sc["MaximumPower"]))
        {
            indexConfig.MaximumPower = int.Parse(sc["MaximumPower"]);
        }

        if (!string.IsNullOrEmpty(sc["GemID"]))
        {
            indexConfig.GemID = int.Parse(sc["GemID"]);
        }

        return indexConfig;
    }

    /// <summary>
    /// Returns null when no map row has this ID, so callers must check before using the result.
    /// </summary>
    public AbyssLevelConfig GetAbyssLevelConfig(int iID)
    {
        AbyssLevelConfig config;
        if(m_abyssConfigs.TryGetValue(iID, out config))
        {
            return config;
        }

        return null;
    }

    /// <summary>
    /// Returns null when no index row has this Index.
    /// </summary>
    public AbyssLevelIndexConfig GetAbyssLevelIndexConfig(int iIndex)
    {
        AbyssLevelIndexConfig config;
        if (m_abyssIndexConfigs.TryGetValue(iIndex, out config))
        {
            return config;
        }

        return null;
    }

    /// <summary>
    /// Returns the internal dictionary itself, so changes made by callers are seen by every later
    /// caller.
    /// </summary>
    public Dictionary<int, AbyssLevelChestConfig> GetAbyssLevelChestConfig()
    {
        return m_abyssChestConfigs;
    }
    #endregion
}
