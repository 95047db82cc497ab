/*
 * Loads DailyTask_mobile into a dictionary keyed by task ID on the first Instance() call. It then
 * answers two kinds of question: lookup by ID, and the list of tasks open at a given level.
 * getTasksConfigdata(level) builds that list through findRefreshLevelCfg, which keeps tasks whose
 * level_min..level_max range contains the level and drops type 20 tasks when ishaveGoldenHall is
 * false. It also totals their Activeness into m_TotalActiviesFromTask. The list is cached by
 * level, and the parameterless getTasksConfigdata and getTasksConfig(int type) read that cached
 * list, so they find nothing until a level has been requested.
 */
using UnityEngine;
using System.Collections.Generic;

//直接读csv文件
public class RoutineTasksConfig
{
    public uint m_ID;
    public int m_TaskType;
    public string m_TaskName;
    public int m_MinLevel; 
    public int m_MaxLevel;
    public int m_OpenLevel;
    public int m_ChallengeNum;
    public string m_TaskIntroduction;
    public int m_RewardExp;
    public int m_RewardCoin;
    public int m_levelExpPar;
    public int m_levelCoinPar;
    public uint m_RewardItem1ID;
    public int m_RewardItem1Num;
    public uint m_RewardItem2ID;
    public int m_RewardItem2Num;
    public int Activeness;
}

public class RoutineTasksConfigManager
{
	private const string CSV_PATH="DailyTask_mobile";
	static RoutineTasksConfigManager _Instance;
    /// <summary>
    /// Keyed by uint ID; Dictionary.Add is used while loading, so two rows with the same ID make
    /// loading throw.
    /// </summary>
    private Dictionary<uint, RoutineTasksConfig> _datas;

    private List<RoutineTasksConfig> currentCfgList = new List<RoutineTasksConfig>();
    /// <summary>
    /// -1 marks that no level has been cached yet.
    /// </summary>
    private int currentRefreshLevel = -1;
	
	public Dictionary<uint, RoutineTasksConfig> Data
	{
		get{ return _datas; }
	}
	
	public RoutineTasksConfigManager()
	{
	}
	
	public static RoutineTasksConfigManager Instance()
	{
		if( _Instance == null ) {
			_Instance = new RoutineTasksConfigManager();
			_Instance.InitCSVCofig();
		}

		return _Instance;
	}

    private void InitCSVCofig()
    {
        if (_datas == null)
        {
            _datas = new Dictionary<uint,RoutineTasksConfig>();
        }


        SingleContent[] data = CSVHelper.ReadConfigFromCSV(CSV_PATH, true);
        foreach (SingleContent content in data)
        {
            RoutineTasksConfig d = new RoutineTasksConfig();
            if (!string.IsNullOrEmpty(content["ID"]))
            {
                d.m_ID = uint.Parse(content["ID"]);
            }
            if (!string.IsNullOrEmpty(content["taskName"]))
            {
                d.m_TaskName = content["taskName"];
            }
            if (!string.IsNullOrEmpty(content["level_min"]))
            {
                d.m_MinLevel = int.Parse(content["level_min"]);
            }
            if (!string.IsNullOrEmpty(content["level_max"]))
            {
                d.m_MaxLevel = int.Parse(content["level_max"]);
            }
            if (!string.IsNullOrEmpty(content["taskType"]))
            {
                d.m_TaskType = int.Parse(content["taskType"]);
            }
            if (!string.IsNullOrEmpty(content["taskIntroduction"]))
            {
                d.m_TaskIntroduction = content["taskIntroduction"];
            }
            if (!string.IsNullOrEmpty(content["challengeNum"]))
            {
                d.m_ChallengeNum = int.Parse(content["challengeNum"]);
            }
            if (!string.IsNullOrEmpty(content["getExp"]))
            {
                d.m_RewardExp = int.Parse(content["getExp"]);
            }
            if (!string.IsNullOrEmpty(content["getCoin"]))
            {
                d.m_RewardCoin = int.Parse(content["getCoin"]);
            }
            if (!string.IsNullOrEmpty(content["levelExpPar"]))
            {
                d.m_levelExpPar = int.Parse(content["levelExpPar"]);
            }
            if (!string.IsNullOrEmpty(content["levelCoinPar"]))
            {
                d.m_levelCoinPar = int.Parse(content["levelCoinPar"]);
            }
            if (!string.IsNullOrEmpty(content["getItemID1"]))
            {
                d.m_RewardItem1ID = uint.Parse(content["getItemID1"]);
            }
            if (!string.IsNullOrEmpty(content["getItemID_num"]))
            {
                d.m_RewardItem1Num = int.Parse(content["getItemID_num"]);
            }
            if (!string.IsNullOrEmpty(content["getItemID2"]))
            {
                d.m_RewardItem2ID = uint.Parse(content["getItemID2"]);
            }
            if (!string.IsNullOrEmpty(content["getItemID2_num"]))
            {
                d.m_RewardItem2Num = int.Parse(content["getItemID2_num"]);
            }
            if(!string.IsNullOrEmpty(content["OpenLevel"]))
            {
                d.m_OpenLevel = int.Parse(content["OpenLevel"]);
            }
            if (!string.IsNullOrEmpty(content["Activeness"]))
            {
                d.Activeness = int.Parse(content["Activeness"]);
            }
            // A row with an empty ID cell is stored under key 0.
            _datas.Add(d.m_ID, d);
        }

	}

    /// <summary>
    /// A uint argument selects this ID lookup, while an int argument selects getTasksConfig(int
    /// type), which searches by task type in the cached level list.
    /// </summary>
    public RoutineTasksConfig getTasksConfig(uint id)
    {
        if (Data.ContainsKey(id))
        {
            return Data[id];
        }
        return null;
    }

    /// <summary>
    /// Sum of Activeness over the tasks in the last built level list; it is reset and recomputed
    /// each time findRefreshLevelCfg runs.
    /// </summary>
    public int m_TotalActiviesFromTask = 0;
    public RoutineTasksConfig[] getTasksConfigdata(int RefreshLevel)
    {
        // The cache is reused only for the same level and a non-empty list, so a level with no
        // matching tasks is recomputed on every call. The type 20 filter is applied when the list
        // is built, not each time it is returned.
        if (currentRefreshLevel == RefreshLevel && currentCfgList.Count > 0)
        {
            return currentCfgList.ToArray();
        }
        findRefreshLevelCfg(RefreshLevel);
        currentRefreshLevel = RefreshLevel;
        return currentCfgList.ToArray();
    }

    public RoutineTasksConfig[] getTasksConfigdata()
    {
        return currentCfgList.ToArray();
    }


    /// <summary>
    /// Uses GameInfo's current weekday and hour. Tuesday and Saturday return false from 20:00 on,
    /// Wednesday and Sunday return false before 20:00, and every other day returns true; for
    /// example, Tuesday 21:00 gives false and Wednesday 21:00 gives true.
    /// </summary>
    private bool ishaveGoldenHall()
    {
        bool result = true;
        System.DayOfWeek dw = GameInfo.Instance().CurrentWeek;
        if (dw == System.DayOfWeek.Tuesday || dw == System.DayOfWeek.Saturday)
        {
            int hour = GameInfo.Instance().CurrentTime.Hour;
            if (hour >= 20)
            {
                result = false;
            }
        }
        else if (dw == System.DayOfWeek.Wednesday || dw == System.DayOfWeek.Sunday)
        {
            int hour = GameInfo.Instance().CurrentTime.Hour;
            if (hour < 20)
            {
                result = false;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the first cached task of the given type in dictionary enumeration order, or null if
    /// there is none.
    /// </summary>
    public RoutineTasksConfig getTasksConfig(int type)
    {
        foreach (RoutineTasksConfig config in currentCfgList)
        {
            if (config.m_TaskType == type)
            {
                return config;
            }
        }
        return null;
    }

    private void findRefreshLevelCfg(int level)
    {
        currentCfgList.Clear();
        m_TotalActiviesFromTask = 0;
        foreach (RoutineTasksConfig config in Data.Values)
        {
            if (config.m_TaskType == 20 && !ishaveGoldenHall())
            {
                continue;
            }

            // Both bounds are inclusive: with level_min 20 and level_max 40, levels 20 and 40
            // match and 41 does not.
            if (level >= config.m_MinLevel && level <= config.m_MaxLevel)
            {
                currentCfgList.Add(config);
                m_TotalActiviesFromTask += config.Activeness;
            }
        }
    }
}
