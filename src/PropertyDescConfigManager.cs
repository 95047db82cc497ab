/*
 * Reads PropertyDesc_mobile on the first Instance() call into a dictionary keyed by ID, keeping
 * each row's Chinese text for lookup.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the property description table once and serves it by id.
/// </summary>
public class PropertyDescConfigManager
{
    private const string CSV_PATH = "PropertyDesc_mobile";

    private static PropertyDescConfigManager ms_Instance;

    public static PropertyDescConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new PropertyDescConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<int, PropertyDescConfig> m_Configs = new Dictionary<int, PropertyDescConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            PropertyDescConfig cfg = AnalyzePropertyDescConfig(sc);
            // A repeated ID keeps the last row, and a row with an empty ID cell is stored under 0.
            m_Configs[cfg.ID] = cfg;
        }
    }

    private static PropertyDescConfig AnalyzePropertyDescConfig(SingleContent sc)
    {
        PropertyDescConfig cfg = new PropertyDescConfig();
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = int.Parse(sc["ID"]);
        // An empty text cell leaves the field at its default.
        if (!string.IsNullOrEmpty(sc["Chinese"])) cfg.Chinese = sc["Chinese"];
        return cfg;
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public PropertyDescConfig GetCofig(int iID)
    {
        PropertyDescConfig cfg;
        m_Configs.TryGetValue(iID, out cfg);
        return cfg;
    }
}
