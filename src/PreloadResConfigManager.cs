/*
 * The private constructor reads three preload tables. Common prefab names go into a list, skill
 * rows by ID with their prefab and reactable name lists, and level rows by ID with name-to-count
 * maps. Skill lists are never left null, and level maps are always created even for empty cells,
 * so callers can iterate them without null checks. CommonPrefab and SkillRes hand out the live
 * collections. The two getters return null for an unknown ID.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Loads the battle preload tables: the prefabs every battle needs (PreloadCommon_mobile), each
/// skill's resources and each level's resources. A name repeated in a level's list is loaded that
/// many times.
/// </summary>
public class PreloadResConfigManager : TSingleton<PreloadResConfigManager>
{
    private const string COMMON_PATH = "PreloadCommon_mobile";
    private const string SKILL_PATH = "PreloadSkill_mobile";
    private const string LEVEL_PATH = "PreloadLevel_mobile";

    private List<string> m_CommonPrefab = new List<string>();
    private Dictionary<int, SkillPreloadResConfig> m_SkillRes = new Dictionary<int, SkillPreloadResConfig>();
    private Dictionary<int, LevelPreloadResConfig> m_LevelRes = new Dictionary<int, LevelPreloadResConfig>();

    private PreloadResConfigManager()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(COMMON_PATH, true))
        {
            // Rows with a blank Prefab cell are skipped, so the list never holds empty names.
            if (!string.IsNullOrEmpty(sc["Prefab"]))
            {
                m_CommonPrefab.Add(sc["Prefab"]);
            }
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(SKILL_PATH, true))
        {
            SkillPreloadResConfig cfg = AnalyzeSkillPreloadResConfig(sc);
            // Empty cells leave these lists null, so they are replaced with empty lists here.
            if (cfg.Prefabs == null)
            {
                cfg.Prefabs = new List<string>();
            }
            if (cfg.Reactables == null)
            {
                cfg.Reactables = new List<string>();
            }
            // A repeated skill ID keeps the last row.
            m_SkillRes[cfg.ID] = cfg;
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(LEVEL_PATH, true))
        {
            LevelPreloadResConfig cfg = new LevelPreloadResConfig();
            // The level ID is parsed without an empty check, so an empty or non-numeric ID throws
            // and stops the load.
            cfg.ID = int.Parse(sc["ID"]);
            cfg.Prefabs = CountNames(sc["Prefabs"]);
            cfg.Reactable = CountNames(sc["Reactable"]);
            m_LevelRes[cfg.ID] = cfg;
        }
    }

    private static SkillPreloadResConfig AnalyzeSkillPreloadResConfig(SingleContent sc)
    {
        SkillPreloadResConfig cfg = new SkillPreloadResConfig();
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = int.Parse(sc["ID"]);
        if (!string.IsNullOrEmpty(sc["Job"])) cfg.Job = (E_JOB_TYPE)Enum.Parse(typeof(E_JOB_TYPE), sc["Job"], true);
        // Any non-zero integer means true, and 0 means false.
        if (!string.IsNullOrEmpty(sc["NormalAttack"])) cfg.NormalAttack = int.Parse(sc["NormalAttack"]) != 0;
        if (!string.IsNullOrEmpty(sc["Prefabs"])) cfg.Prefabs = new List<string>(CSVHelper.ConvertToArrayData(sc["Prefabs"]));
        if (!string.IsNullOrEmpty(sc["Reactables"])) cfg.Reactables = new List<string>(CSVHelper.ConvertToArrayData(sc["Reactables"]));
        return cfg;
    }

    private static Dictionary<string,int> CountNames(string strCell)
    {
        Dictionary<string,int> dict = new Dictionary<string, int>();
        string[] names = CSVHelper.ConvertToArrayData(strCell);
        // A null split result gives an empty map rather than null.
        if (names != null)
        {
            foreach (string name in names)
            {
                int iCount;
                // TryGetValue leaves iCount at 0 for a new name, so the first sighting stores 1.
                // Names ["a", "a", "b"] give {a: 2, b: 1}.
                dict.TryGetValue(name, out iCount);
                dict[name] = iCount + 1;
            }
        }
        return dict;
    }

    public List<string> CommonPrefab
    {
        // Returns the stored list itself, so a change made by a caller is seen by every later
        // reader.
        get { return m_CommonPrefab; }
    }

    public Dictionary<int, SkillPreloadResConfig> SkillRes
    {
        get { return m_SkillRes; }
    }

    public SkillPreloadResConfig GetSkillRes(int iSkillID)
    {
        SkillPreloadResConfig cfg;
        m_SkillRes.TryGetValue(iSkillID, out cfg);
        return cfg;
    }

    public LevelPreloadResConfig GetLevelRes(int iLevelID)
    {
        LevelPreloadResConfig cfg;
        m_LevelRes.TryGetValue(iLevelID, out cfg);
        return cfg;
    }
}
