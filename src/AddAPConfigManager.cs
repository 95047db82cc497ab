/*
 * The first Instance() call builds the single manager and reads the AddAP_mobile table into a
 * dictionary keyed by each row's times value. Lookups then go through GetAPConfigFromCSV.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the action point purchase table once.
/// </summary>
public class AddAPConfigManager
{
    private const string CSV_PATH = "AddAP_mobile";

    private static AddAPConfigManager ms_Instance;

    public static AddAPConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new AddAPConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<uint, AddAPConfig> m_Configs = new Dictionary<uint, AddAPConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            AddAPConfig cfg = AnalyzeAddAPConfig(sc);
            // A repeated times value overwrites the earlier row, so the last one wins. A row with
            // an empty times cell lands under key 0.
            m_Configs[cfg.times] = cfg;
        }
    }

    private static AddAPConfig AnalyzeAddAPConfig(SingleContent sc)
    {
        AddAPConfig cfg = new AddAPConfig();
        // Empty cells keep the field's default, and a non-numeric cell makes Parse throw
        // FormatException.
        if (!string.IsNullOrEmpty(sc["times"])) cfg.times = uint.Parse(sc["times"]);
        if (!string.IsNullOrEmpty(sc["cost_crystal"])) cfg.cost_crystal = int.Parse(sc["cost_crystal"]);
        if (!string.IsNullOrEmpty(sc["add_ap"])) cfg.add_ap = int.Parse(sc["add_ap"]);
        return cfg;
    }

    /// <summary>
    /// Returns null for an unknown key.
    /// </summary>
    public AddAPConfig GetAPConfigFromCSV(uint iID)
    {
        AddAPConfig cfg;
        m_Configs.TryGetValue(iID, out cfg);
        return cfg;
    }
}
