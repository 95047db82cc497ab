/*
 * Loads the structured share table once, when Instance is first called, keeping the title,
 * description, image path, tag name and extra message text for each ID. Later lookups only read
 * the dictionary.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the share table once.
/// </summary>
public class TencentWxStructMsgConfigManager
{
    private const string CSV_PATH = "TencentWxStructMsg_mobile";

    private static TencentWxStructMsgConfigManager ms_Instance;

    public static TencentWxStructMsgConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new TencentWxStructMsgConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<uint, TencentWxStructMsgConfig> m_Configs = new Dictionary<uint, TencentWxStructMsgConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            TencentWxStructMsgConfig cfg = AnalyzeTencentWxStructMsgConfig(sc);
            // When the same ID appears twice, the later row replaces the earlier.
            m_Configs[cfg.ID] = cfg;
        }
    }

    private static TencentWxStructMsgConfig AnalyzeTencentWxStructMsgConfig(SingleContent sc)
    {
        TencentWxStructMsgConfig cfg = new TencentWxStructMsgConfig();
        // Text columns are copied as they are and only when non-empty, so blank cells keep the new
        // object's values. The ID is the only parsed column, and a blank one files the row under
        // key 0.
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = uint.Parse(sc["ID"]);
        if (!string.IsNullOrEmpty(sc["title"])) cfg.title = sc["title"];
        if (!string.IsNullOrEmpty(sc["des"])) cfg.des = sc["des"];
        if (!string.IsNullOrEmpty(sc["imgPath"])) cfg.imgPath = sc["imgPath"];
        if (!string.IsNullOrEmpty(sc["tagName"])) cfg.tagName = sc["tagName"];
        if (!string.IsNullOrEmpty(sc["messageExt"])) cfg.messageExt = sc["messageExt"];
        return cfg;
    }

    /// <summary>
    /// Returns null for an unknown key.
    /// </summary>
    public TencentWxStructMsgConfig GetData(uint uiID)
    {
        TencentWxStructMsgConfig cfg;
        m_Configs.TryGetValue(uiID, out cfg);
        return cfg;
    }
}
