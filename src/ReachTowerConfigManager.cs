/*
 * Reads the ReachTower_mobile table once, on the first Instance call, and hands out the rows for
 * one job at a time. Each row carries an ID, a job and a TowerNum.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Loads ReachTower_mobile once and serves its rows by job.
/// </summary>
public class ReachTowerConfigManager
{
    private const string CSV_PATH = "ReachTower_mobile";

    private static ReachTowerConfigManager ms_Instance;

    public static ReachTowerConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new ReachTowerConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private List<ReachTowerConfig> m_Configs = new List<ReachTowerConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            m_Configs.Add(AnalyzeReachTowerConfig(sc));
        }
    }

    private static ReachTowerConfig AnalyzeReachTowerConfig(SingleContent sc)
    {
        ReachTowerConfig cfg = new ReachTowerConfig();
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = uint.Parse(sc["ID"]);
        // Blank cells keep the field's default value. Text that does not parse throws and stops
        // the load.
        if (!string.IsNullOrEmpty(sc["Job"])) cfg.Job = (E_JOB_TYPE)Enum.Parse(typeof(E_JOB_TYPE), sc["Job"], true);
        if (!string.IsNullOrEmpty(sc["TowerNum"])) cfg.TowerNum = uint.Parse(sc["TowerNum"]);
        return cfg;
    }

    /// <summary>
    /// The rows of that job, in table order.
    /// </summary>
    public List<ReachTowerConfig> GetData(E_JOB_TYPE eJob)
    {
        // Scans every row in load order. A job with no rows gives an empty list, never null.
        return m_Configs.FindAll(cfg => cfg.Job == eJob);
    }
}
