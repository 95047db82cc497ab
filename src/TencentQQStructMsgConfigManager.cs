/*
 * Reads the structured share table into a dictionary keyed by ID the first time Instance runs, and
 * serves rows from it afterwards. Each row holds a title, description, target and image addresses,
 * image type and channel.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the share table once.
/// </summary>
public class TencentQQStructMsgConfigManager
{
    private const string CSV_PATH = "TencentQQStructMsg_mobile";

    private static TencentQQStructMsgConfigManager ms_Instance;

    public static TencentQQStructMsgConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new TencentQQStructMsgConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<uint, TencentQQStructMsgConfig> m_Configs = new Dictionary<uint, TencentQQStructMsgConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            TencentQQStructMsgConfig cfg = AnalyzeTencentQQStructMsgConfig(sc);
            // A later row with the same ID overwrites the earlier one.
            m_Configs[cfg.ID] = cfg;
        }
    }

    private static TencentQQStructMsgConfig AnalyzeTencentQQStructMsgConfig(SingleContent sc)
    {
        TencentQQStructMsgConfig cfg = new TencentQQStructMsgConfig();
        // Cells are optional: an empty one leaves the field as the new object holds it, and an
        // empty ID files the row under key 0. Only the ID is parsed, so only a non-numeric ID can
        // make loading throw.
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = uint.Parse(sc["ID"]);
        if (!string.IsNullOrEmpty(sc["title"])) cfg.title = sc["title"];
        if (!string.IsNullOrEmpty(sc["des"])) cfg.des = sc["des"];
        if (!string.IsNullOrEmpty(sc["targetUrl"])) cfg.targetUrl = sc["targetUrl"];
        if (!string.IsNullOrEmpty(sc["imgNetUrl"])) cfg.imgNetUrl = sc["imgNetUrl"];
        if (!string.IsNullOrEmpty(sc["imgType"])) cfg.imgType = sc["imgType"];
        if (!string.IsNullOrEmpty(sc["channel"])) cfg.channel = sc["channel"];
        return cfg;
    }

    /// <summary>
    /// Returns null for an unknown key.
    /// </summary>
    public TencentQQStructMsgConfig GetData(uint uiID)
    {
        TencentQQStructMsgConfig cfg;
        m_Configs.TryGetValue(uiID, out cfg);
        return cfg;
    }
}
