/*
 * Reads the buff CSV once, on first use, into a dictionary keyed by the ID column and then serves
 * rows from memory. The table is never reloaded. An empty cell keeps the field's default, and a
 * non-numeric ID makes int.Parse throw during that first load.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the buff table once and serves its rows by id.
/// </summary>
public class BuffConfigManager
{
    private const string CSV_PATH = "Buff_mobile";

    private static BuffConfigManager ms_Instance;

    public static BuffConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new BuffConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<int, BuffConfig> m_BuffConfigs = new Dictionary<int, BuffConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            BuffConfig cfg = AnalyzeBuffConfig(sc);
            // Indexer assignment lets a later row with a repeated ID replace an earlier one, and a
            // row with an empty ID cell is stored under 0.
            m_BuffConfigs[cfg.m_ID] = cfg;
        }
    }

    private static BuffConfig AnalyzeBuffConfig(SingleContent sc)
    {
        BuffConfig cfg = new BuffConfig();
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.m_ID = int.Parse(sc["ID"]);
        if (!string.IsNullOrEmpty(sc["Name"])) cfg.m_strName = sc["Name"];
        if (!string.IsNullOrEmpty(sc["Desc"])) cfg.m_strDesc = sc["Desc"];
        if (!string.IsNullOrEmpty(sc["Icon"])) cfg.m_Icon = sc["Icon"];
        return cfg;
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public BuffConfig GetBuffConfig(int iID)
    {
        BuffConfig cfg;
        m_BuffConfigs.TryGetValue(iID, out cfg);
        return cfg;
    }
}
