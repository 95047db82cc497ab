/*
 * Reads three tables on first use (grades, attributes and prices) into dictionaries and answers
 * lookups from them. Instance builds the single object and fills it before returning, so every
 * getter sees loaded data; nothing reloads afterwards. Grades and attributes are keyed by row ID
 * and prices by supplication count. The price lookup falls back to the last row.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the supplication tables once: grades, attributes and prices.
/// </summary>
public class SupplicationConfigManager
{
    private const string GRADE_PATH = "SupplicationGrade_mobile";
    private const string ATTR_PATH = "SupplicationAttr_mobile";
    private const string COST_PATH = "SupplicationCost_mobile";

    private static SupplicationConfigManager ms_Instance;

    public static SupplicationConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new SupplicationConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<uint, SUPPGradeConfig> m_Grades = new Dictionary<uint, SUPPGradeConfig>();
    private Dictionary<uint, SUPPAttrConfig> m_Attrs = new Dictionary<uint, SUPPAttrConfig>();
    private Dictionary<uint, SUPPCostConfig> m_Costs = new Dictionary<uint, SUPPCostConfig>();

    /// <summary>
    /// Each row goes in through the indexer, so a later row with the same key replaces an earlier
    /// one. A row whose key column is empty is stored under key 0, since the field keeps its
    /// default.
    /// </summary>
    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(GRADE_PATH, true))
        {
            SUPPGradeConfig cfg = AnalyzeSUPPGradeConfig(sc);
            m_Grades[(uint)cfg.ID] = cfg;
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(ATTR_PATH, true))
        {
            SUPPAttrConfig cfg = AnalyzeSUPPAttrConfig(sc);
            m_Attrs[cfg.ID] = cfg;
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(COST_PATH, true))
        {
            SUPPCostConfig cfg = AnalyzeSUPPCostConfig(sc);
            m_Costs[cfg.Count] = cfg;
        }
    }

    private static SUPPGradeConfig AnalyzeSUPPGradeConfig(SingleContent sc)
    {
        SUPPGradeConfig cfg = new SUPPGradeConfig();
        // Each column is optional: an empty cell leaves the field at its default. Non-numeric text
        // makes Parse throw, and the exception leaves Instance.
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = int.Parse(sc["ID"]);
        if (!string.IsNullOrEmpty(sc["AttrMin"])) cfg.AttrMin = int.Parse(sc["AttrMin"]);
        if (!string.IsNullOrEmpty(sc["AttrMax"])) cfg.AttrMax = int.Parse(sc["AttrMax"]);
        if (!string.IsNullOrEmpty(sc["CompletAttrMin"])) cfg.CompletAttrMin = int.Parse(sc["CompletAttrMin"]);
        if (!string.IsNullOrEmpty(sc["CompletAttrMax"])) cfg.CompletAttrMax = int.Parse(sc["CompletAttrMax"]);
        if (!string.IsNullOrEmpty(sc["FullAttr"])) cfg.FullAttr = uint.Parse(sc["FullAttr"]);
        return cfg;
    }

    private static SUPPAttrConfig AnalyzeSUPPAttrConfig(SingleContent sc)
    {
        SUPPAttrConfig cfg = new SUPPAttrConfig();
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = uint.Parse(sc["ID"]);
        if (!string.IsNullOrEmpty(sc["AttrType"])) cfg.AttrType = uint.Parse(sc["AttrType"]);
        if (!string.IsNullOrEmpty(sc["AttrName"])) cfg.AttrName = sc["AttrName"];
        return cfg;
    }

    private static SUPPCostConfig AnalyzeSUPPCostConfig(SingleContent sc)
    {
        SUPPCostConfig cfg = new SUPPCostConfig();
        if (!string.IsNullOrEmpty(sc["Count"])) cfg.Count = uint.Parse(sc["Count"]);
        if (!string.IsNullOrEmpty(sc["CostGold"])) cfg.CostGold = uint.Parse(sc["CostGold"]);
        if (!string.IsNullOrEmpty(sc["CostCrystal"])) cfg.CostCrystal = uint.Parse(sc["CostCrystal"]);
        return cfg;
    }

    public SUPPGradeConfig getGradeCfg(uint uiID)
    {
        SUPPGradeConfig cfg;
        // TryGetValue leaves cfg null on a miss, so an unknown ID returns null.
        m_Grades.TryGetValue(uiID, out cfg);
        return cfg;
    }

    /// <summary>
    /// The highest grade, or null for an empty table.
    /// </summary>
    public SUPPGradeConfig lastGradeCfg()
    {
        // Scans every row because dictionary order is not by key; for example, IDs 3, 1 and 5
        // return the row with ID 5.
        SUPPGradeConfig last = null;
        foreach (SUPPGradeConfig cfg in m_Grades.Values)
        {
            if (last == null || cfg.ID > last.ID)
            {
                last = cfg;
            }
        }
        return last;
    }

    public SUPPAttrConfig getAttrCfg(uint uiID)
    {
        SUPPAttrConfig cfg;
        m_Attrs.TryGetValue(uiID, out cfg);
        return cfg;
    }

    /// <summary>
    /// The price of that supplication; past the table's last row, the last row's price.
    /// </summary>
    public SUPPCostConfig getCostConfig(uint uiCount)
    {
        SUPPCostConfig cfg;
        // An exact count wins. Otherwise the row with the highest Count is used, whether the count
        // is past the table or falls in a gap. With rows for counts 1, 2 and 3, a count of 5 gets
        // row 3's price, and so does a count of 0 when there is no row 0. An empty table returns
        // null.
        if (m_Costs.TryGetValue(uiCount, out cfg))
        {
            return cfg;
        }
        foreach (SUPPCostConfig c in m_Costs.Values)
        {
            if (cfg == null || c.Count > cfg.Count)
            {
                cfg = c;
            }
        }
        return cfg;
    }
}
