/*
 * Loads the photo share table once, on the first Instance call, into a dictionary keyed by row ID;
 * GetData only reads from that dictionary.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the share table once.
/// </summary>
public class TencentWxPhotoMsgConfigManager
{
    private const string CSV_PATH = "TencentWxPhotoMsg_mobile";

    private static TencentWxPhotoMsgConfigManager ms_Instance;

    public static TencentWxPhotoMsgConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new TencentWxPhotoMsgConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<uint, TencentWxPhotoMsgConfig> m_Configs = new Dictionary<uint, TencentWxPhotoMsgConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            TencentWxPhotoMsgConfig cfg = AnalyzeTencentWxPhotoMsgConfig(sc);
            // Assigning by key means duplicate IDs resolve to the last row read.
            m_Configs[cfg.ID] = cfg;
        }
    }

    private static TencentWxPhotoMsgConfig AnalyzeTencentWxPhotoMsgConfig(SingleContent sc)
    {
        TencentWxPhotoMsgConfig cfg = new TencentWxPhotoMsgConfig();
        // An empty ID leaves the row under key 0, and a non-numeric one makes uint.Parse throw out
        // of Instance. Empty path, URL or channel cells keep the new object's values.
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = uint.Parse(sc["ID"]);
        if (!string.IsNullOrEmpty(sc["imgLocalPath"])) cfg.imgLocalPath = sc["imgLocalPath"];
        if (!string.IsNullOrEmpty(sc["imgNetUrl"])) cfg.imgNetUrl = sc["imgNetUrl"];
        if (!string.IsNullOrEmpty(sc["channel"])) cfg.channel = sc["channel"];
        return cfg;
    }

    /// <summary>
    /// Returns null for an unknown key.
    /// </summary>
    public TencentWxPhotoMsgConfig GetData(uint uiID)
    {
        TencentWxPhotoMsgConfig cfg;
        m_Configs.TryGetValue(uiID, out cfg);
        return cfg;
    }
}
