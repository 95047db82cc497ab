/*
 * Reads the "Npc_mobile" CSV through CSVHelper on the first Instance() call and turns each row
 * into an NpcConfig keyed by its ID. After that, lookups only read this dictionary; the table is
 * not read again.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the npc table once and serves its rows by id.
/// </summary>
public class NpcConfigManager
{
    private const string CSV_PATH = "Npc_mobile";

    private static NpcConfigManager ms_Instance;

    public static NpcConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new NpcConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<uint, NpcConfig> m_NpcConfigs = new Dictionary<uint, NpcConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            NpcConfig cfg = AnalyzeNpcConfig(sc);
            // The indexer assignment means a repeated ID overwrites the earlier row, so the last
            // one wins. A row with an empty ID cell is stored under key 0.
            m_NpcConfigs[cfg.ID] = cfg;
        }
    }

    private static NpcConfig AnalyzeNpcConfig(SingleContent sc)
    {
        NpcConfig cfg = new NpcConfig();
        // An empty cell leaves its field at the default. A non-empty numeric cell that fails to
        // parse throws from Parse.
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = uint.Parse(sc["ID"]);
        if (!string.IsNullOrEmpty(sc["Name"])) cfg.Name = sc["Name"];
        if (!string.IsNullOrEmpty(sc["ActorCfgID"])) cfg.ActorCfgID = int.Parse(sc["ActorCfgID"]);
        if (!string.IsNullOrEmpty(sc["DialogID"])) cfg.DialogID = uint.Parse(sc["DialogID"]);
        // The position cell is split into an array by CSVHelper and then turned into a Vector3.
        if (!string.IsNullOrEmpty(sc["Position"])) cfg.Position = CSVHelper.ArrayDataConvertToVector3(CSVHelper.ConvertToArrayData(sc["Position"]));
        return cfg;
    }

    /// <summary>
    /// Returns the dictionary's live value view, not a copy.
    /// </summary>
    public Dictionary<uint, NpcConfig>.ValueCollection GetNpcConfigs()
    {
        return m_NpcConfigs.Values;
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public NpcConfig GetNpcConfig(uint uiID)
    {
        NpcConfig cfg;
        m_NpcConfigs.TryGetValue(uiID, out cfg);
        return cfg;
    }
}
