/*
 * Reads four CSV tables on the first Instance call. Board squares, random square results and tasks
 * go into dictionaries keyed by ID, and fixed awards go into a list of level ranges. Each parse
 * method sets only non-empty columns, leaving the rest at their defaults. The getters then answer
 * from memory, returning null for a missing ID or for a level that no range covers.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the daily task board tables once: squares, random square results, tasks and the fixed
/// award by level.
/// </summary>
public class DailyTasksConfigManager
{
    private const string GRID_PATH = "DailyTaskGrid_mobile";
    private const string RAND_GRID_PATH = "DailyTaskRandGrid_mobile";
    private const string TASK_PATH = "DailyTaskTask_mobile";
    private const string FIXED_AWARD_PATH = "DailyTaskFixedAward_mobile";

    /// <summary>
    /// The content of a treasure box of the board: its items and how coin and experience grow
    /// with the level.
    /// </summary>
    public class BoxReward
    {
        public List<BoxRewardItem> boxRewardITems = new List<BoxRewardItem>();
        public int level_min;
        public float levelCoinPar;
        public float levelExpPar;
        public float rewardBaseNume;
    }

    public class BoxRewardItem
    {
        /// <summary>
        /// The item's config, with how many of it the box gives.
        /// </summary>
        public ItemConfig cfg;
        public int count;
    }

    private static DailyTasksConfigManager ms_Instance;

    public static DailyTasksConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new DailyTasksConfigManager();
            // Loading happens only here, once, after ms_Instance is set. A parse exception leaves
            // that instance partly filled for all later calls.
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<int, GridConfigForDailyTaskConfig> m_GridConfigs = new Dictionary<int, GridConfigForDailyTaskConfig>();
    private Dictionary<int, RandGridForDailyTaskConfig> m_RandGridConfigs = new Dictionary<int, RandGridForDailyTaskConfig>();
    private Dictionary<int, TaskConfigForDailyTaskConfig> m_TaskConfigs = new Dictionary<int, TaskConfigForDailyTaskConfig>();
    /// <summary>
    /// A list rather than a dictionary, because awards are found by level range and file order
    /// decides overlaps.
    /// </summary>
    private List<RewardForDailyTaskRandGrid> m_FixedAwards = new List<RewardForDailyTaskRandGrid>();

    private void InitCSVConfig()
    {
        // Tables load in this fixed order. A parse exception in one table stops every table after
        // it from loading.
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(GRID_PATH, true))
        {
            GridConfigForDailyTaskConfig cfg = AnalyzeGridConfigForDailyTaskConfig(sc);
            // A later row with the same ID replaces the earlier one, and a row with an empty ID
            // goes under 0.
            m_GridConfigs[cfg.ID] = cfg;
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(RAND_GRID_PATH, true))
        {
            RandGridForDailyTaskConfig cfg = AnalyzeRandGridForDailyTaskConfig(sc);
            m_RandGridConfigs[cfg.ID] = cfg;
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(TASK_PATH, true))
        {
            TaskConfigForDailyTaskConfig cfg = AnalyzeTaskConfigForDailyTaskConfig(sc);
            m_TaskConfigs[cfg.ID] = cfg;
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(FIXED_AWARD_PATH, true))
        {
            // Rows are appended in file order, which is the order GetRewardForDailyTaskRandGridCfg
            // scans.
            m_FixedAwards.Add(AnalyzeRewardForDailyTaskRandGrid(sc));
        }
    }

    private static GridConfigForDailyTaskConfig AnalyzeGridConfigForDailyTaskConfig(SingleContent sc)
    {
        GridConfigForDailyTaskConfig cfg = new GridConfigForDailyTaskConfig();
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = int.Parse(sc["ID"]);
        // Any nonzero number reads as true, so 2 marks a random square just as 1 does.
        if (!string.IsNullOrEmpty(sc["isRandGird"])) cfg.isRandGird = int.Parse(sc["isRandGird"]) != 0;
        if (!string.IsNullOrEmpty(sc["quality"])) cfg.quality = int.Parse(sc["quality"]);
        // The invariant culture makes "1.5" parse as 1.5 regardless of the device's locale.
        if (!string.IsNullOrEmpty(sc["rewardParameter"])) cfg.rewardParameter = float.Parse(sc["rewardParameter"], System.Globalization.CultureInfo.InvariantCulture);
        return cfg;
    }

    private static RandGridForDailyTaskConfig AnalyzeRandGridForDailyTaskConfig(SingleContent sc)
    {
        RandGridForDailyTaskConfig cfg = new RandGridForDailyTaskConfig();
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = int.Parse(sc["ID"]);
        // Text cells are stored exactly as SingleContent returns them.
        if (!string.IsNullOrEmpty(sc["icon"])) cfg.icon = sc["icon"];
        if (!string.IsNullOrEmpty(sc["resultType"])) cfg.resultType = int.Parse(sc["resultType"]);
        if (!string.IsNullOrEmpty(sc["resultParameter"])) cfg.resultParameter = float.Parse(sc["resultParameter"], System.Globalization.CultureInfo.InvariantCulture);
        return cfg;
    }

    private static TaskConfigForDailyTaskConfig AnalyzeTaskConfigForDailyTaskConfig(SingleContent sc)
    {
        TaskConfigForDailyTaskConfig cfg = new TaskConfigForDailyTaskConfig();
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = int.Parse(sc["ID"]);
        if (!string.IsNullOrEmpty(sc["taskType"])) cfg.taskType = int.Parse(sc["taskType"]);
        if (!string.IsNullOrEmpty(sc["taskIntroduction"])) cfg.taskIntroduction = sc["taskIntroduction"];
        if (!string.IsNullOrEmpty(sc["levelID"])) cfg.levelID = int.Parse(sc["levelID"]);
        if (!string.IsNullOrEmpty(sc["LevelChapter"])) cfg.LevelChapter = int.Parse(sc["LevelChapter"]);
        if (!string.IsNullOrEmpty(sc["monsterID"])) cfg.monsterID = int.Parse(sc["monsterID"]);
        if (!string.IsNullOrEmpty(sc["challengeNum"])) cfg.challengeNum = int.Parse(sc["challengeNum"]);
        if (!string.IsNullOrEmpty(sc["prefabPath"])) cfg.prefabPath = sc["prefabPath"];
        return cfg;
    }

    private static RewardForDailyTaskRandGrid AnalyzeRewardForDailyTaskRandGrid(SingleContent sc)
    {
        RewardForDailyTaskRandGrid cfg = new RewardForDailyTaskRandGrid();
        if (!string.IsNullOrEmpty(sc["level_min"])) cfg.level_min = int.Parse(sc["level_min"]);
        if (!string.IsNullOrEmpty(sc["level_max"])) cfg.level_max = int.Parse(sc["level_max"]);
        if (!string.IsNullOrEmpty(sc["coin"])) cfg.coin = int.Parse(sc["coin"]);
        if (!string.IsNullOrEmpty(sc["exp"])) cfg.exp = int.Parse(sc["exp"]);
        return cfg;
    }

    public GridConfigForDailyTaskConfig GetGridConfigForDailyTaskConfig(int iID)
    {
        GridConfigForDailyTaskConfig cfg;
        // TryGetValue sets cfg to null on a miss, so each getter returns null for an unknown ID.
        m_GridConfigs.TryGetValue(iID, out cfg);
        return cfg;
    }

    public RandGridForDailyTaskConfig GetRandGridForDailyTaskConfig(int iID)
    {
        RandGridForDailyTaskConfig cfg;
        m_RandGridConfigs.TryGetValue(iID, out cfg);
        return cfg;
    }

    public TaskConfigForDailyTaskConfig GetTaskConfigForDailyTaskConfig(int iID)
    {
        TaskConfigForDailyTaskConfig cfg;
        m_TaskConfigs.TryGetValue(iID, out cfg);
        return cfg;
    }

    /// <summary>
    /// The fixed award of the level range that holds the level, or null.
    /// </summary>
    public RewardForDailyTaskRandGrid GetRewardForDailyTaskRandGridCfg(int iLevel)
    {
        // Scans in file order and returns the first row whose range holds the level, with both
        // bounds inclusive. For example, with rows 1–10 and 10–20, level 10 gets the 1–10 row and
        // level 25 gets null.
        foreach (RewardForDailyTaskRandGrid cfg in m_FixedAwards)
        {
            if (iLevel >= cfg.level_min && iLevel <= cfg.level_max)
            {
                return cfg;
            }
        }
        return null;
    }
}
