/*
 * Reads the SDK settings table once into a dictionary keyed by ID and looks up single rows by that
 * key.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the SDK settings once.
/// </summary>
public class SDKConfigManager
{
    private const string CSV_PATH = "SDKConfig_mobile";

    private static SDKConfigManager ms_Instance;

    public static SDKConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new SDKConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<uint, SDKConfig> m_Configs = new Dictionary<uint, SDKConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            SDKConfig cfg = AnalyzeSDKConfig(sc);
            // Uses the indexer rather than Add, so a repeated ID replaces the earlier row instead
            // of throwing; the last row with an ID wins. A row with a blank ID is stored under 0.
            m_Configs[cfg.ID] = cfg;
        }
    }

    private static SDKConfig AnalyzeSDKConfig(SingleContent sc)
    {
        SDKConfig cfg = new SDKConfig();
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = uint.Parse(sc["ID"]);
        if (!string.IsNullOrEmpty(sc["Parm"])) cfg.Parm = sc["Parm"];
        return cfg;
    }

    /// <summary>
    /// Returns null for an unknown key.
    /// </summary>
    public SDKConfig GetSDKCofig(uint uiID)
    {
        SDKConfig cfg;
        // The bool result is ignored because the out value is already the default when the key is
        // absent.
        m_Configs.TryGetValue(uiID, out cfg);
        return cfg;
    }
}
