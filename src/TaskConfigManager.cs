/*
 * Reads the task table into a dictionary keyed by ID the first time Instance is called and serves
 * rows from it afterwards.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Loads the task table once and serves its rows by id.
/// </summary>
public class TaskConfigManager
{
    private const string CSV_PATH = "Task_mobile";

    private static TaskConfigManager ms_Instance;

    public static TaskConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new TaskConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<uint, TaskConfig> m_TaskConfigs = new Dictionary<uint, TaskConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            TaskConfig cfg = AnalyzeTaskConfig(sc);
            // A repeated ID keeps the later row.
            m_TaskConfigs[cfg.ID] = cfg;
        }
    }

    private static TaskConfig AnalyzeTaskConfig(SingleContent sc)
    {
        TaskConfig cfg = new TaskConfig();
        // Empty cells keep the field defaults, so a row with an empty ID is filed under key 0.
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = uint.Parse(sc["ID"]);
        // The type cell is matched to an ETaskCondType name, ignoring case. Text that names no
        // member makes Enum.Parse throw, as does non-numeric text in the int columns.
        if (!string.IsNullOrEmpty(sc["TaskType"])) cfg.TaskType = (ETaskCondType)Enum.Parse(typeof(ETaskCondType), sc["TaskType"], true);
        if (!string.IsNullOrEmpty(sc["TaskCondID"])) cfg.TaskCondID = int.Parse(sc["TaskCondID"]);
        if (!string.IsNullOrEmpty(sc["OpenBigWorldID"])) cfg.OpenBigWorldID = int.Parse(sc["OpenBigWorldID"]);
        return cfg;
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public TaskConfig GetTaskConfig(uint uiID)
    {
        TaskConfig cfg;
        m_TaskConfigs.TryGetValue(uiID, out cfg);
        return cfg;
    }
}
