/*
 * Reads the cumulative login table once, on the first Instance call, into a dictionary keyed by
 * row ID. GetData by job filters every row into a new list, and GetData by ID looks one row up.
 * ResetData clears the claim state that other code sets on the shared row objects, so a role
 * change starts from CanotGet everywhere.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Loads the login total table once and serves the rows of a job.
/// </summary>
public class TotalLoginConfigManager
{
    private const string CSV_PATH = "TotalLogin_mobile";

    private static TotalLoginConfigManager ms_Instance;

    public static TotalLoginConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new TotalLoginConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<uint, TotalLoginConfig> m_Configs = new Dictionary<uint, TotalLoginConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            TotalLoginConfig cfg = AnalyzeTotalLoginConfig(sc);
            // Duplicate IDs: the last row wins.
            m_Configs[cfg.ID] = cfg;
        }
    }

    private static TotalLoginConfig AnalyzeTotalLoginConfig(SingleContent sc)
    {
        TotalLoginConfig cfg = new TotalLoginConfig();
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = uint.Parse(sc["ID"]);
        // Job is matched to an E_JOB_TYPE name, ignoring case, and an unknown name throws. Empty
        // item ID or count cells stay 0, which the login screen treats as no item in that slot.
        if (!string.IsNullOrEmpty(sc["Job"])) cfg.Job = (E_JOB_TYPE)Enum.Parse(typeof(E_JOB_TYPE), sc["Job"], true);
        if (!string.IsNullOrEmpty(sc["TotalDay"])) cfg.TotalDay = int.Parse(sc["TotalDay"]);
        if (!string.IsNullOrEmpty(sc["Item1ID"])) cfg.Item1ID = int.Parse(sc["Item1ID"]);
        if (!string.IsNullOrEmpty(sc["Item1Num"])) cfg.Item1Num = int.Parse(sc["Item1Num"]);
        if (!string.IsNullOrEmpty(sc["Item2ID"])) cfg.Item2ID = int.Parse(sc["Item2ID"]);
        if (!string.IsNullOrEmpty(sc["Item2Num"])) cfg.Item2Num = int.Parse(sc["Item2Num"]);
        if (!string.IsNullOrEmpty(sc["Item3ID"])) cfg.Item3ID = int.Parse(sc["Item3ID"]);
        if (!string.IsNullOrEmpty(sc["Item3Num"])) cfg.Item3Num = int.Parse(sc["Item3Num"]);
        if (!string.IsNullOrEmpty(sc["Item4ID"])) cfg.Item4ID = int.Parse(sc["Item4ID"]);
        if (!string.IsNullOrEmpty(sc["Item4Num"])) cfg.Item4Num = int.Parse(sc["Item4Num"]);
        if (!string.IsNullOrEmpty(sc["Item5ID"])) cfg.Item5ID = int.Parse(sc["Item5ID"]);
        if (!string.IsNullOrEmpty(sc["Item5Num"])) cfg.Item5Num = int.Parse(sc["Item5Num"]);
        return cfg;
    }

    /// <summary>
    /// The rows of that job; the list is new, the rows are shared.
    /// </summary>
    public List<TotalLoginConfig> GetData(E_JOB_TYPE eJob)
    {
        List<TotalLoginConfig> list = new List<TotalLoginConfig>();
        // Scans all rows. The returned rows are the dictionary's own objects, so a state set on
        // one is seen by every later caller.
        foreach (TotalLoginConfig cfg in m_Configs.Values)
        {
            if (cfg.Job == eJob)
            {
                list.Add(cfg);
            }
        }
        return list;
    }

    public TotalLoginConfig GetData(uint uiID)
    {
        // An unknown ID returns null through TryGetValue's default.
        TotalLoginConfig cfg;
        m_Configs.TryGetValue(uiID, out cfg);
        return cfg;
    }

    /// <summary>
    /// Forgets the states set for the last role.
    /// </summary>
    public void ResetData()
    {
        // Changes the rows in place rather than reloading the table, so lists already handed out
        // show the reset too.
        foreach (TotalLoginConfig cfg in m_Configs.Values)
        {
            cfg.stateType = TotalLoginConfig.ETpye.CanotGet;
        }
    }
}
