/*
 * Loads two CSV tables on the first Instance() call. "Activity_mobile" rows become ActivityConfig
 * entries keyed by ID, and "ActivityText_mobile" rows become ActivityTextConfig entries keyed by
 * their activity type. After loading, both getters are plain dictionary reads that return null for
 * a key that is not present.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Loads the opening event tables once: the events and the text of each kind of event.
/// </summary>
public class OpenActivityConfigManager
{
    private const string ACTIVITY_PATH = "Activity_mobile";
    private const string TEXT_PATH = "ActivityText_mobile";

    private static OpenActivityConfigManager ms_Instance;

    public static OpenActivityConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new OpenActivityConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<int, ActivityConfig> m_Activities = new Dictionary<int, ActivityConfig>();
    private Dictionary<OperateActionTaskType, ActivityTextConfig> m_Texts = new Dictionary<OperateActionTaskType, ActivityTextConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(ACTIVITY_PATH, true))
        {
            ActivityConfig cfg = AnalyzeActivityConfig(sc);
            m_Activities[cfg.ID] = cfg;
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(TEXT_PATH, true))
        {
            ActivityTextConfig cfg = AnalyzeActivityTextConfig(sc);
            // Keyed by activityType, not by ID. If two text rows share a type, only the later one
            // is kept. A row with no activityType cell is stored under the enum's default value.
            m_Texts[cfg.activityType] = cfg;
        }
    }

    private static ActivityConfig AnalyzeActivityConfig(SingleContent sc)
    {
        ActivityConfig cfg = new ActivityConfig();
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = int.Parse(sc["ID"]);
        // Reward ids and reward counts are parsed separately into two int arrays; their lengths
        // are not compared here.
        if (!string.IsNullOrEmpty(sc["rewardItemIDs"])) cfg.rewardItemIDs = CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["rewardItemIDs"]));
        if (!string.IsNullOrEmpty(sc["rewardItemNums"])) cfg.rewardItemNums = CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["rewardItemNums"]));
        return cfg;
    }

    private static ActivityTextConfig AnalyzeActivityTextConfig(SingleContent sc)
    {
        ActivityTextConfig cfg = new ActivityTextConfig();
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = int.Parse(sc["ID"]);
        // Enum.Parse with ignoreCase accepts the member name in any letter case, or a numeric
        // string. An unknown name throws.
        if (!string.IsNullOrEmpty(sc["activityType"])) cfg.activityType = (OperateActionTaskType)Enum.Parse(typeof(OperateActionTaskType), sc["activityType"], true);
        if (!string.IsNullOrEmpty(sc["style"])) cfg.style = int.Parse(sc["style"]);
        if (!string.IsNullOrEmpty(sc["text"])) cfg.text = sc["text"];
        return cfg;
    }

    /// <summary>
    /// Returns null for an id that is not in the table.
    /// </summary>
    public ActivityConfig GetActiviConfigByActiviID(int iID)
    {
        ActivityConfig cfg;
        m_Activities.TryGetValue(iID, out cfg);
        return cfg;
    }

    /// <summary>
    /// Returns null for a type that has no text row.
    /// </summary>
    public ActivityTextConfig GetActivityTextConfigByActivityType(OperateActionTaskType eType)
    {
        ActivityTextConfig cfg;
        m_Texts.TryGetValue(eType, out cfg);
        return cfg;
    }
}
