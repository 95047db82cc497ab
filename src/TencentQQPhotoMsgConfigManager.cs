/*
 * Reads the photo share table into a dictionary keyed by row ID on the first Instance call and
 * answers lookups from it; the table is not read again.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the share table once.
/// </summary>
public class TencentQQPhotoMsgConfigManager
{
    private const string CSV_PATH = "TencentQQPhotoMsg_mobile";

    private static TencentQQPhotoMsgConfigManager ms_Instance;

    public static TencentQQPhotoMsgConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new TencentQQPhotoMsgConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<uint, TencentQQPhotoMsgConfig> m_Configs = new Dictionary<uint, TencentQQPhotoMsgConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            TencentQQPhotoMsgConfig cfg = AnalyzeTencentQQPhotoMsgConfig(sc);
            // Rows go in through the indexer, so a repeated ID keeps the last row's values.
            m_Configs[cfg.ID] = cfg;
        }
    }

    private static TencentQQPhotoMsgConfig AnalyzeTencentQQPhotoMsgConfig(SingleContent sc)
    {
        TencentQQPhotoMsgConfig cfg = new TencentQQPhotoMsgConfig();
        // Each cell is optional. An empty ID files the row under key 0, and empty path, URL or
        // channel cells leave those fields as the new object holds them.
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = uint.Parse(sc["ID"]);
        if (!string.IsNullOrEmpty(sc["imgLocalPath"])) cfg.imgLocalPath = sc["imgLocalPath"];
        if (!string.IsNullOrEmpty(sc["imgNetUrl"])) cfg.imgNetUrl = sc["imgNetUrl"];
        if (!string.IsNullOrEmpty(sc["channel"])) cfg.channel = sc["channel"];
        return cfg;
    }

    /// <summary>
    /// Returns null for an unknown key.
    /// </summary>
    public TencentQQPhotoMsgConfig GetData(uint uiID)
    {
        TencentQQPhotoMsgConfig cfg;
        m_Configs.TryGetValue(uiID, out cfg);
        return cfg;
    }
}
