/*
 * Defines the row types for the UnionTerritory_mobile and UnionFight_mobile tables, plus a manager
 * that loads both when it is constructed. The constructor runs _Init. _Init reads the territory
 * table into one dictionary and then the fight table into another, each keyed by the row's ID
 * column. Callers look rows up by ID through the two getters, which return null for unknown ids.
 * UnionFights enumerates every fight row.
 */
using System.Collections.Generic;

/// <summary>
/// One territory row. Award and AwardNum are parallel arrays: index i holds the values of columns
/// Award{i+1} and AwardNum{i+1}.
/// </summary>
public class UnionManorConfig
{
    public UnionManorConfig() { }

    public int ID { get; set; }
    public string Name { get; set; }
    public string Icon { get; set; }
    public int Quality { get; set; }
    public int Day1 { get; set; }                  // 周一到周天
    public int Time1 { get; set; }                  // 24小时制
    public int Day2 { get; set; }                  // 周一到周天
    public int Time2 { get; set; }                  // 24小时制

    public int BidStartTime { get; set; }      //集会报名开始
    public int BidKeepTime { get; set; }  
    public int[] Award { get; set; }
    public int[] AwardNum { get; set; }
}

/// <summary>
/// One fight row as read from UnionFight_mobile; numeric fields stay 0 when their cell is empty.
/// </summary>
public class UnionFightConfig
{
    public UnionFightConfig() { }

    public int ID { get; set; }
    public int LevelID { get; set; }    // 对应地图配置表
    public int AttendNum { get; set; }  // 报名人数
    public int Start { get; set; }  // 开始时间
    public int PrepareDuration { get; set; }  // 准备阶段持续时间(单位为秒)
    public int FightDuration { get; set; }  // 战斗阶段持续时间(单位为秒)
    public int KillNum { get; set; }
    public int Score { get; set; }
    public string Explain { get; set; }
    public int Group { get; set; }
}

public class UnionFightConfigManager : TSingleton<UnionFightConfigManager>
{
    private const string UNION_TERRITORY_CFG = "UnionTerritory_mobile";
    private const string UNION_FIGHT_CFG = "UnionFight_mobile";

    /// <summary>
    /// Keyed by ID. Because rows are stored by indexer assignment, a later row with the same ID
    /// replaces the earlier one. All rows with an empty ID share key 0.
    /// </summary>
    private Dictionary<int, UnionManorConfig> m_dictManor = new Dictionary<int, UnionManorConfig>();
    private Dictionary<int, UnionFightConfig> m_dictUnionFight = new Dictionary<int, UnionFightConfig>();

    /// <summary>
    /// Loading happens in the constructor, so both tables are read as soon as the instance is
    /// created.
    /// </summary>
    public UnionFightConfigManager()
    {
        _Init();
    }

    private void _Init()
    {
        SingleContent[] vResults = CSVHelper.ReadConfigFromCSV(UNION_TERRITORY_CFG, true);
        foreach (SingleContent vSingleContent in vResults)
        {
            UnionManorConfig config = new UnionManorConfig();
            // An empty cell leaves the property at its default. A non-numeric cell in a numeric
            // column makes int.Parse throw, which aborts the rest of the load, including the fight
            // table.
            if (!string.IsNullOrEmpty(vSingleContent["ID"]))
            {
                config.ID = int.Parse(vSingleContent["ID"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["Icon"]))
            {
                config.Icon = vSingleContent["Icon"];
            }
            if (!string.IsNullOrEmpty(vSingleContent["Name"]))
            {
                config.Name = vSingleContent["Name"];
            }
            if (!string.IsNullOrEmpty(vSingleContent["Quality"]))
            {
                config.Quality = int.Parse(vSingleContent["Quality"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["Day1"]))
            {
                config.Day1 =int.Parse(vSingleContent["Day1"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["Time1"]))
            {
                config.Time1 = int.Parse(vSingleContent["Time1"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["Day2"]))
            {
                config.Day2 = int.Parse(vSingleContent["Day2"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["Time2"]))
            {
                config.Time2 = int.Parse(vSingleContent["Time2"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["BidStartTime"]))
            {
                config.BidStartTime = int.Parse(vSingleContent["BidStartTime"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["BidKeepTime"]))
            {
                config.BidKeepTime = int.Parse(vSingleContent["BidKeepTime"]);
            }
            // Both arrays always get five slots, so readers can index 0 to 4 without null checks,
            // and a slot whose column is empty stays 0. For example, Award2=3001 with AwardNum2
            // empty gives Award[1]=3001 and AwardNum[1]=0.
            config.Award = new int[5];
            config.AwardNum = new int[5];
            if (!string.IsNullOrEmpty(vSingleContent["Award1"]))
            {
                config.Award[0] = int.Parse(vSingleContent["Award1"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["AwardNum1"]))
            {
                config.AwardNum[0] = int.Parse(vSingleContent["AwardNum1"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["Award2"]))
            {
                config.Award[1] = int.Parse(vSingleContent["Award2"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["AwardNum2"]))
            {
                config.AwardNum[1] = int.Parse(vSingleContent["AwardNum2"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["Award3"]))
            {
                config.Award[2] = int.Parse(vSingleContent["Award3"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["AwardNum3"]))
            {
                config.AwardNum[2] = int.Parse(vSingleContent["AwardNum3"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["Award4"]))
            {
                config.Award[3] = int.Parse(vSingleContent["Award4"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["AwardNum4"]))
            {
                config.AwardNum[3] = int.Parse(vSingleContent["AwardNum4"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["Award5"]))
            {
                config.Award[4] = int.Parse(vSingleContent["Award5"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["AwardNum5"]))
            {
                config.AwardNum[4] = int.Parse(vSingleContent["AwardNum5"]);
            }
            m_dictManor[config.ID] = config;
        }

        // The vResults variable is reused for the second table. The territory rows are already
        // stored in m_dictManor, so nothing is lost.
        vResults = CSVHelper.ReadConfigFromCSV(UNION_FIGHT_CFG, true);
        foreach (SingleContent vSingleContent in vResults)
        {
            UnionFightConfig config = new UnionFightConfig();

            if (!string.IsNullOrEmpty(vSingleContent["ID"]))
            {
                config.ID = int.Parse(vSingleContent["ID"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["LevelID"]))
            {
                config.LevelID = int.Parse(vSingleContent["LevelID"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["AttendNum"]))
            {
                config.AttendNum = int.Parse(vSingleContent["AttendNum"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["Start"]))
            {
                config.Start = int.Parse(vSingleContent["Start"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["PrepareDuration"]))
            {
                config.PrepareDuration = int.Parse(vSingleContent["PrepareDuration"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["FightDuration"]))
            {
                config.FightDuration = int.Parse(vSingleContent["FightDuration"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["KillNum"]))
            {
                config.KillNum = int.Parse(vSingleContent["KillNum"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["Score"]))
            {
                config.Score = int.Parse(vSingleContent["Score"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["Explain"]))
            {
                config.Explain = vSingleContent["Explain"];
            }
            if (!string.IsNullOrEmpty(vSingleContent["Group"]))
            {
                config.Group = int.Parse(vSingleContent["Group"]);
            }
            m_dictUnionFight[config.ID] = config;
        }
        
    }

    /// <summary>
    /// TryGetValue leaves cfg null when the id is missing, so the method returns null instead of
    /// throwing.
    /// </summary>
    public UnionManorConfig GetUnionManorConfig(int iID)
    {
        UnionManorConfig cfg = null;
        m_dictManor.TryGetValue(iID, out cfg);
        return cfg;
    }

    /// <summary>
    /// A live view over the dictionary's values. It reflects later changes, and its order is not
    /// tied to the file order.
    /// </summary>
    public ICollection<UnionFightConfig> UnionFights
    {
        get { return m_dictUnionFight.Values; }
    }

    /// <summary>
    /// The same null-on-miss lookup as GetUnionManorConfig, over the fight table.
    /// </summary>
    public UnionFightConfig GetUnionFightConfig(int iID)
    {
        UnionFightConfig cfg = null;
        m_dictUnionFight.TryGetValue(iID, out cfg);
        return cfg;
    }
}
