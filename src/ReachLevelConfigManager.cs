/*
 * Reads the ReachLevel_mobile table into memory on first use and answers per-job queries by
 * filtering that list. Instance creates the single object and fills it before returning it, so
 * every caller sees loaded rows. GetData scans all rows on each call.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Loads ReachLevel_mobile once and serves its rows by job.
/// </summary>
public class ReachLevelConfigManager
{
    private const string CSV_PATH = "ReachLevel_mobile";

    private static ReachLevelConfigManager ms_Instance;

    public static ReachLevelConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new ReachLevelConfigManager();
            // Loading sits inside the null check, so the table is read only once for the life of
            // the process.
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private List<ReachLevelConfig> m_Configs = new List<ReachLevelConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            m_Configs.Add(AnalyzeReachLevelConfig(sc));
        }
    }

    private static ReachLevelConfig AnalyzeReachLevelConfig(SingleContent sc)
    {
        ReachLevelConfig cfg = new ReachLevelConfig();
        // A blank cell leaves the field at its default value. A non-blank cell that does not parse
        // throws. Job is matched to an E_JOB_TYPE name ignoring case.
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = int.Parse(sc["ID"]);
        if (!string.IsNullOrEmpty(sc["Job"])) cfg.Job = (E_JOB_TYPE)Enum.Parse(typeof(E_JOB_TYPE), sc["Job"], true);
        if (!string.IsNullOrEmpty(sc["needLevel"])) cfg.needLevel = int.Parse(sc["needLevel"]);
        if (!string.IsNullOrEmpty(sc["Item1ID"])) cfg.Item1ID = uint.Parse(sc["Item1ID"]);
        if (!string.IsNullOrEmpty(sc["Item1Num"])) cfg.Item1Num = uint.Parse(sc["Item1Num"]);
        if (!string.IsNullOrEmpty(sc["Item2ID"])) cfg.Item2ID = uint.Parse(sc["Item2ID"]);
        if (!string.IsNullOrEmpty(sc["Item2Num"])) cfg.Item2Num = uint.Parse(sc["Item2Num"]);
        return cfg;
    }

    /// <summary>
    /// The rows of that job, in table order.
    /// </summary>
    public List<ReachLevelConfig> GetData(E_JOB_TYPE eJob)
    {
        // Returns a new list on each call, empty when no row has that job. Adding or removing
        // entries does not change the stored list.
        return m_Configs.FindAll(cfg => cfg.Job == eJob);
    }
}
