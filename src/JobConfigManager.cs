/*
 * Lazily creates one manager that reads the job CSV table into a dictionary keyed by JobID on the
 * first Instance() call; later lookups work on memory only. Each row is copied field by field,
 * with blank cells left at their defaults and floats parsed culture-independently. Lookup by id
 * uses the dictionary directly, while lookup by job type scans all rows, and GetJobIDByJobType
 * builds on that scan.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Loads the job table once and serves it by job id or by job type.
/// </summary>
public class JobConfigManager
{
    private const string CSV_PATH = "Job_mobile";

    /// <summary>
    /// Stays null until the first Instance() call, which creates the manager and loads the table
    /// before returning it.
    /// </summary>
    private static JobConfigManager ms_Instance;

    public static JobConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new JobConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    /// <summary>
    /// Filled once in InitCSVConfig and never changed afterwards by the code here.
    /// </summary>
    private Dictionary<int, JobConfig> m_JobConfigs = new Dictionary<int, JobConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            JobConfig cfg = AnalyzeJobConfig(sc);
            // A repeated JobID replaces the earlier row instead of throwing.
            m_JobConfigs[cfg.JobID] = cfg;
        }
    }

    private static JobConfig AnalyzeJobConfig(SingleContent sc)
    {
        JobConfig cfg = new JobConfig();
        if (!string.IsNullOrEmpty(sc["JobID"])) cfg.JobID = int.Parse(sc["JobID"]);
        // The match ignores case, so "warrior" matches a member named Warrior. A name matching no
        // member throws and stops the load, while a numeric string is accepted even when no member
        // has that value.
        if (!string.IsNullOrEmpty(sc["JobType"])) cfg.JobType = (E_JOB_TYPE)Enum.Parse(typeof(E_JOB_TYPE), sc["JobType"], true);
        if (!string.IsNullOrEmpty(sc["Name"])) cfg.Name = sc["Name"];
        if (!string.IsNullOrEmpty(sc["ActorCfgID"])) cfg.ActorCfgID = int.Parse(sc["ActorCfgID"]);
        if (!string.IsNullOrEmpty(sc["VoiceRelife"])) cfg.VoiceRelife = sc["VoiceRelife"];
        // The invariant culture makes "1.5" parse as 1.5 on every device; a comma-decimal locale
        // would otherwise misread it or throw.
        if (!string.IsNullOrEmpty(sc["BaseStr"])) cfg.BaseStr = float.Parse(sc["BaseStr"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["BaseInt"])) cfg.BaseInt = float.Parse(sc["BaseInt"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["BaseAgi"])) cfg.BaseAgi = float.Parse(sc["BaseAgi"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["BaseCon"])) cfg.BaseCon = float.Parse(sc["BaseCon"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["LevelStr"])) cfg.LevelStr = float.Parse(sc["LevelStr"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["LevelInt"])) cfg.LevelInt = float.Parse(sc["LevelInt"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["LevelAgi"])) cfg.LevelAgi = float.Parse(sc["LevelAgi"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["LevelCon"])) cfg.LevelCon = float.Parse(sc["LevelCon"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["BaseHpFactor"])) cfg.BaseHpFactor = float.Parse(sc["BaseHpFactor"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["BaseMpFactor"])) cfg.BaseMpFactor = float.Parse(sc["BaseMpFactor"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["BaseAtkFactor"])) cfg.BaseAtkFactor = float.Parse(sc["BaseAtkFactor"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["BaseDefFactor"])) cfg.BaseDefFactor = float.Parse(sc["BaseDefFactor"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["BaseHit"])) cfg.BaseHit = float.Parse(sc["BaseHit"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["BaseHitFactor"])) cfg.BaseHitFactor = float.Parse(sc["BaseHitFactor"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["BaseDodge"])) cfg.BaseDodge = float.Parse(sc["BaseDodge"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["BaseDodgeFactor"])) cfg.BaseDodgeFactor = float.Parse(sc["BaseDodgeFactor"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["BaseCriFactor"])) cfg.BaseCriFactor = float.Parse(sc["BaseCriFactor"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["BaseCriAdd"])) cfg.BaseCriAdd = float.Parse(sc["BaseCriAdd"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["BaseCriAddFactor"])) cfg.BaseCriAddFactor = float.Parse(sc["BaseCriAddFactor"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["BaseBlockFactor"])) cfg.BaseBlockFactor = float.Parse(sc["BaseBlockFactor"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["BaseDmgDecreFactor"])) cfg.BaseDmgDecreFactor = float.Parse(sc["BaseDmgDecreFactor"], System.Globalization.CultureInfo.InvariantCulture);
        return cfg;
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public JobConfig GetJobConfigFromCSV(int iJobID)
    {
        JobConfig cfg;
        // TryGetValue leaves cfg null for an id that is not present.
        m_JobConfigs.TryGetValue(iJobID, out cfg);
        return cfg;
    }

    public JobConfig GetJobConfigByType(E_JOB_TYPE eJobType)
    {
        // This is a linear scan that returns the first match in dictionary order, so if several
        // rows share a type, which one comes back depends on that order.
        foreach (JobConfig cfg in m_JobConfigs.Values)
        {
            if (cfg.JobType == eJobType)
            {
                return cfg;
            }
        }
        return null;
    }

    /// <summary>
    /// 0 when no job of that type exists.
    /// </summary>
    public int GetJobIDByJobType(E_JOB_TYPE eJobType)
    {
        JobConfig cfg = GetJobConfigByType(eJobType);
        // A job whose JobID is really 0 cannot be told apart from a missing type.
        return cfg != null ? cfg.JobID : 0;
    }
}
