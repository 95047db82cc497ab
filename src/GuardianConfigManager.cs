/*
 * Lazily creates one manager that reads the guardian and wing CSV tables into id-keyed
 * dictionaries on the first Instance() call, so every later lookup works on memory. Each row is
 * copied field by field; a blank cell leaves that field at its default. Lookups by id return null
 * for unknown ids, and the rank lookup scans the wing rows for the lowest level.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the guardian and wing tables once and serves their rows.
/// </summary>
public class GuardianConfigManager
{
    private const string GUARDIAN_PATH = "Guardian_mobile";
    private const string WING_PATH = "Wing_mobile";

    /// <summary>
    /// Stays null until the first Instance() call, which both creates the manager and fills it.
    /// </summary>
    private static GuardianConfigManager ms_Instance;

    public static GuardianConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new GuardianConfigManager();
            // Loading runs before the first return, so callers only ever receive a manager whose
            // tables have been read.
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<int, GuardianConfig> m_GuardianConfigs = new Dictionary<int, GuardianConfig>();
    private Dictionary<int, WingConfig> m_WingConfigs = new Dictionary<int, WingConfig>();

    /// <summary>
    /// This returns the live dictionary, so a caller that changes it changes what every later
    /// lookup sees. The wing table has no such accessor.
    /// </summary>
    public Dictionary<int, GuardianConfig> GuardianConfigs
    {
        get { return m_GuardianConfigs; }
    }

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(GUARDIAN_PATH, true))
        {
            GuardianConfig cfg = AnalyzeGuardianConfig(sc);
            // An indexer assignment rather than Add, so a repeated id replaces the earlier row
            // instead of throwing.
            m_GuardianConfigs[cfg.id] = cfg;
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(WING_PATH, true))
        {
            WingConfig cfg = AnalyzeWingConfig(sc);
            m_WingConfigs[cfg.id] = cfg;
        }
    }

    private static GuardianConfig AnalyzeGuardianConfig(SingleContent sc)
    {
        GuardianConfig cfg = new GuardianConfig();
        // A row with no id keeps id 0 and is stored under key 0. A non-numeric value makes
        // int.Parse throw, which stops the whole load.
        if (!string.IsNullOrEmpty(sc["id"])) cfg.id = int.Parse(sc["id"]);
        if (!string.IsNullOrEmpty(sc["name"])) cfg.name = sc["name"];
        if (!string.IsNullOrEmpty(sc["model"])) cfg.model = sc["model"];
        if (!string.IsNullOrEmpty(sc["effectType"])) cfg.effectType = int.Parse(sc["effectType"]);
        if (!string.IsNullOrEmpty(sc["effectValue"])) cfg.effectValue = int.Parse(sc["effectValue"]);
        if (!string.IsNullOrEmpty(sc["effect_intro"])) cfg.effect_intro = sc["effect_intro"];
        return cfg;
    }

    private static WingConfig AnalyzeWingConfig(SingleContent sc)
    {
        WingConfig cfg = new WingConfig();
        if (!string.IsNullOrEmpty(sc["id"])) cfg.id = int.Parse(sc["id"]);
        if (!string.IsNullOrEmpty(sc["name"])) cfg.name = sc["name"];
        if (!string.IsNullOrEmpty(sc["model"])) cfg.model = sc["model"];
        if (!string.IsNullOrEmpty(sc["rank"])) cfg.rank = int.Parse(sc["rank"]);
        if (!string.IsNullOrEmpty(sc["level"])) cfg.level = int.Parse(sc["level"]);
        if (!string.IsNullOrEmpty(sc["next_id"])) cfg.next_id = int.Parse(sc["next_id"]);
        // The cell is split into array data by CSVHelper and then converted element by element to
        // floats.
        if (!string.IsNullOrEmpty(sc["propValueList"])) cfg.propValueList = CSVHelper.ArrayDataConvertToFloat(CSVHelper.ConvertToArrayData(sc["propValueList"]));
        if (!string.IsNullOrEmpty(sc["cost_wing_soul"])) cfg.cost_wing_soul = int.Parse(sc["cost_wing_soul"]);
        if (!string.IsNullOrEmpty(sc["cost_wing_gold"])) cfg.cost_wing_gold = int.Parse(sc["cost_wing_gold"]);
        if (!string.IsNullOrEmpty(sc["cost_ranking_item_num"])) cfg.cost_ranking_item_num = int.Parse(sc["cost_ranking_item_num"]);
        if (!string.IsNullOrEmpty(sc["active_wing_soul"])) cfg.active_wing_soul = int.Parse(sc["active_wing_soul"]);
        if (!string.IsNullOrEmpty(sc["success_prab"])) cfg.success_prab = int.Parse(sc["success_prab"]);
        if (!string.IsNullOrEmpty(sc["base_success_prab"])) cfg.base_success_prab = int.Parse(sc["base_success_prab"]);
        return cfg;
    }

    public GuardianConfig GetGuardianCfg(int iID)
    {
        GuardianConfig cfg;
        // TryGetValue leaves cfg null when the id is missing, so an unknown id yields null rather
        // than an exception.
        m_GuardianConfigs.TryGetValue(iID, out cfg);
        return cfg;
    }

    public WingConfig GetWingCFG(int iID)
    {
        WingConfig cfg;
        m_WingConfigs.TryGetValue(iID, out cfg);
        return cfg;
    }

    /// <summary>
    /// The first level of that rank, or null past the last rank.
    /// </summary>
    public WingConfig GetWingConfigByRank(int iRank)
    {
        // This is a linear scan over all wing rows that keeps the row with the lowest level among
        // those of the requested rank. For example, with rank 2 rows at levels 3, 1 and 5, the row
        // at level 1 is returned. On equal levels, the row met first in dictionary order wins.
        WingConfig first = null;
        foreach (WingConfig cfg in m_WingConfigs.Values)
        {
            if (cfg.rank == iRank && (first == null || cfg.level < first.level))
            {
                first = cfg;
            }
        }
        return first;
    }
}
