/*
 * Loads a golden box table from a CSV resource once, on first access to the shared instance, and
 * answers lookups from it by item ID; each row becomes one config holding an item ID, a key item
 * ID and a key count.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the golden box table once.
/// </summary>
public class OpenGolenBoxConfigManager
{
    private const string CSV_PATH = "OpenGolenBox_mobile";

    private static OpenGolenBoxConfigManager ms_Instance;

    public static OpenGolenBoxConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new OpenGolenBoxConfigManager();
            // The CSV is read only on the first call; later calls return the same table without
            // reading it again.
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<uint, OpenGolenBoxConfig> m_Configs = new Dictionary<uint, OpenGolenBoxConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            OpenGolenBoxConfig cfg = AnalyzeOpenGolenBoxConfig(sc);
            // A later row with the same ItemID replaces an earlier one, and rows with a blank
            // ItemID all land under key 0.
            m_Configs[cfg.ItemID] = cfg;
        }
    }

    private static OpenGolenBoxConfig AnalyzeOpenGolenBoxConfig(SingleContent sc)
    {
        OpenGolenBoxConfig cfg = new OpenGolenBoxConfig();
        // A blank cell leaves the field at its default; non-numeric text makes Parse throw, and
        // the exception escapes through Instance.
        if (!string.IsNullOrEmpty(sc["ItemID"])) cfg.ItemID = uint.Parse(sc["ItemID"]);
        if (!string.IsNullOrEmpty(sc["KeyItemID"])) cfg.KeyItemID = uint.Parse(sc["KeyItemID"]);
        if (!string.IsNullOrEmpty(sc["KeyItemNum"])) cfg.KeyItemNum = int.Parse(sc["KeyItemNum"]);
        return cfg;
    }

    /// <summary>
    /// Returns null for an unknown key.
    /// </summary>
    public OpenGolenBoxConfig GetOpenGolenBoxConfig(uint uiItemID)
    {
        OpenGolenBoxConfig cfg;
        // The bool result is ignored; on a miss cfg keeps its default value.
        m_Configs.TryGetValue(uiItemID, out cfg);
        return cfg;
    }
}
