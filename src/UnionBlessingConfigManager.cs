/*
 * Reads the UnionBlessing_mobile table on the first Instance call into a dictionary keyed by
 * blessing id. It then answers lookups by id, by the highest blessing type present, and by the
 * lowest-level row of a type, each by scanning the stored rows.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Loads the guild blessing table once.
/// </summary>
public class UnionBlessingConfigManager
{
    private const string CSV_PATH = "UnionBlessing_mobile";

    private static UnionBlessingConfigManager ms_Instance;

    public static UnionBlessingConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new UnionBlessingConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<uint, UnionBlessingConfig> m_Configs = new Dictionary<uint, UnionBlessingConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            UnionBlessingConfig cfg = AnalyzeUnionBlessingConfig(sc);
            // A later row with the same id replaces the earlier one, and an empty id cell gives
            // key 0.
            m_Configs[cfg.Benediction_ID] = cfg;
        }
    }

    private static UnionBlessingConfig AnalyzeUnionBlessingConfig(SingleContent sc)
    {
        UnionBlessingConfig cfg = new UnionBlessingConfig();
        if (!string.IsNullOrEmpty(sc["Benediction_ID"])) cfg.Benediction_ID = uint.Parse(sc["Benediction_ID"]);
        // Enum.Parse with ignoreCase accepts the enum's name in any casing or its number; text
        // that matches neither throws and stops the load.
        if (!string.IsNullOrEmpty(sc["Benediction_type"])) cfg.Benediction_type = (EBuffTypeInUnion)Enum.Parse(typeof(EBuffTypeInUnion), sc["Benediction_type"], true);
        if (!string.IsNullOrEmpty(sc["Benediction_Name"])) cfg.Benediction_Name = sc["Benediction_Name"];
        if (!string.IsNullOrEmpty(sc["Benediction_Lv"])) cfg.Benediction_Lv = int.Parse(sc["Benediction_Lv"]);
        // The invariant culture keeps the decimal point reading the same on every locale.
        if (!string.IsNullOrEmpty(sc["Effect"])) cfg.Effect = float.Parse(sc["Effect"], System.Globalization.CultureInfo.InvariantCulture);
        return cfg;
    }

    /// <summary>
    /// Returns null for an unknown key.
    /// </summary>
    public UnionBlessingConfig GetUnionConfigByID(uint uiID)
    {
        UnionBlessingConfig cfg;
        m_Configs.TryGetValue(uiID, out cfg);
        return cfg;
    }

    /// <summary>
    /// The number of blessing types.
    /// </summary>
    public int UNION_BUFF_LEN
    {
        get
        {
            // Returns the largest numeric type value among the rows, or 0 for an empty table: rows
            // whose types are valued 1, 2 and 3 give 3.
            int iMax = 0;
            foreach (UnionBlessingConfig cfg in m_Configs.Values)
            {
                if ((int)cfg.Benediction_type > iMax)
                {
                    iMax = (int)cfg.Benediction_type;
                }
            }
            return iMax;
        }
    }

    /// <summary>
    /// The lowest level of that blessing type, or null.
    /// </summary>
    public UnionBlessingConfig GetUnionConfigFirstByType(EBuffTypeInUnion eType)
    {
        UnionBlessingConfig first = null;
        foreach (UnionBlessingConfig cfg in m_Configs.Values)
        {
            // The strict less-than keeps the first row met when two rows share the lowest level,
            // so dictionary order decides which one that is.
            if (cfg.Benediction_type == eType && (first == null || cfg.Benediction_Lv < first.Benediction_Lv))
            {
                first = cfg;
            }
        }
        return first;
    }
}
