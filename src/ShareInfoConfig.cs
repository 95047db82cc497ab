/*
 * Loads the share-info table into a dictionary keyed by Id and serves lookups by that Id.
 * Instance() builds the manager once and reads the table through InitCSVConfig. AnalyzeJobConfig
 * parses each row into a ShareInfoConfig, and any text field whose cell is blank stays null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShareInfoConfig
{
    public ShareInfoConfig()
    {

    }


    public int Id { get; set; } //shareinfo会取到的ID
    public string ShareInfo { get; set; } //对外展示的合成品ID,不会取到的ID
    public string Condition { get; set; } //合成条件，比如1003014001+038050101000=1
    public string BGSprite { get; set; } //背景图书
    public string Rule { get; set; } //分享a|分享b|顺子
}

public class ShareInfoConfigManager
{
    const string SHARECONFIG_NAME = "ShareInfoCfg_mobile";
    private static ShareInfoConfigManager ms_Instance = null;
    private Dictionary<int, ShareInfoConfig> m_CSVConfigs;

    private ShareInfoConfigManager() { }

    public static ShareInfoConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new ShareInfoConfigManager();
            ms_Instance.InitCSVConfig();
        }

        return ms_Instance;
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so changes made through it affect every later
    /// lookup.
    /// </summary>
    public Dictionary<int, ShareInfoConfig> Dict
    {
        get
        {
            return m_CSVConfigs;
        }
    }

    /// <summary>
    /// This method is public and can be called again: a second call rereads the file into the same
    /// dictionary, overwrites rows with matching Ids and keeps all other entries.
    /// </summary>
    public void InitCSVConfig()
    {
        InitShareInfoConfig();
    }
    public ShareInfoConfig GetSharenInfoConfigFromCSV(int id)
    {
        ShareInfoConfig data = null;
        // Returns null for an Id that has no row.
        if (m_CSVConfigs.TryGetValue(id, out data)) return data;

        return null;
    }
    private void InitShareInfoConfig()
    {
        if (m_CSVConfigs == null)
        {
            m_CSVConfigs = new Dictionary<int, ShareInfoConfig>();
        }

        SingleContent[] allData = CSVHelper.ReadConfigFromCSV(SHARECONFIG_NAME, true);

        for (int i = 0; i < allData.Length; i++)
        {
            SingleContent sc = allData[i];
            // Id is parsed without a blank check, so a blank or non-numeric Id throws. The indexer
            // assignment lets a later row with the same Id replace an earlier one.
            int id = int.Parse(sc["Id"]);
            m_CSVConfigs[id] = AnalyzeJobConfig(sc);
        }


    }
    private ShareInfoConfig AnalyzeJobConfig(SingleContent sc)
    {
        ShareInfoConfig config = new ShareInfoConfig();
        if (!string.IsNullOrEmpty(sc["Id"]))
        {
            config.Id = int.Parse(sc["Id"]);
        }
        if (!string.IsNullOrEmpty(sc["ShareInfo"]))
        {
            config.ShareInfo = sc["ShareInfo"];
        }
        if (!string.IsNullOrEmpty(sc["Condition"]))
        {
            config.Condition = sc["Condition"];
        }
        if (!string.IsNullOrEmpty(sc["BGSprite"]))
        {
            config.BGSprite = sc["BGSprite"];
        }
        if (!string.IsNullOrEmpty(sc["Rule"]))
        {
            config.Rule = sc["Rule"];
        }
        return config;
    }
}
