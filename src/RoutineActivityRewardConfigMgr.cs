/*
 * Holds the daily task activeness reward boxes: DailyTaskReward_mobile is read into a dictionary
 * keyed by ID when Instance() first runs, and GetRoutineActivityRewardFromCSV looks rows up. The
 * same singleton also carries runtime box state. UpadateRewardBoxState takes the reported boxes
 * and keeps those with a positive boxID. It records each kept box's NeedActiveness from the table
 * and pushes the last of those values to GameStateCity as the maximum task activity. When
 * RoutineTasksUI is shown and active, it then asks that UI to redraw the boxes.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 日常任务活跃度宝箱对应类
/// </summary>
public class RoutineActivityReward
{
	public int ID;
	public string RewardName;
    public int RewardType;
	public int level_min;
	public int level_max;
	public int NeedActiveness;//需要的活跃值
	public int getExp;
    public int levelExpPar;
    public int getCoin;
    public int levelCoinPar;									
	public int getItemID1;
	public int getItemID1_num;
	public int getItemID2;
	public int getItemID2_num;
    public int getItemID3;
    public int getItemID3_num;
	public int Job;
}
/// <summary>
/// 日常任务活跃度宝箱配置类
/// </summary>
public class RoutineActivityRewardManager
{
	/// <summary>
	/// Values 1 to 3, 4 to 6 and 7 to 9 each run wood, silver, gold, in the _Close, _Open and _Null
	/// groups respectively.
	/// </summary>
	public enum RewardTypeForBox//每日任务活跃度宝箱类型
	{
		ChestsWood_Close = 1,
		ChestsSilver_Close = 2,
		ChestsGold_Close = 3,
        ChestsWood_Open = 4,
        ChestsSilver_Open = 5,
        ChestsGold_Open = 6,
        ChestsWood_Null = 7,
        ChestsSilver_Null = 8,
        ChestsGold_Null = 9
	}

	/// <summary>
	/// 配置文件路径 
	/// </summary>
	private const string ROUTINEREWARD_NAME = "DailyTaskReward_mobile";
	
	/// <summary>
	/// 配置存储空间
	/// </summary>
	private Dictionary<int , RoutineActivityReward> m_CSVConfigs = null;
	
	private static RoutineActivityRewardManager ms_Instance = null;
	
	/// <summary>
	/// The constructor is private, so Instance() is the only way to get an object, and loading
	/// happens together with creation.
	/// </summary>
	private RoutineActivityRewardManager()
	{
		
	}
	
	public static RoutineActivityRewardManager Instance()
	{
		if(ms_Instance == null)
		{
			ms_Instance = new RoutineActivityRewardManager();
			ms_Instance.InitCSVConfig();
		}
		
		return ms_Instance;
	}

    /// <summary>
    /// Exposes the internal dictionary itself, not a copy.
    /// </summary>
    public Dictionary<int, RoutineActivityReward> Dict { get { return m_CSVConfigs; } }
	
	public void InitCSVConfig()
	{                                                                                  
		InitShareInfoConfig();
	}
	
	/// <summary>
	/// Returns null when no row has this ID.
	/// </summary>
	public RoutineActivityReward GetRoutineActivityRewardFromCSV(int id)
	{
		RoutineActivityReward config = null;
		if(m_CSVConfigs.TryGetValue(id,out config))
		{
			return  config ;
		}
		return null;
	}
	
	/// <summary>
	/// 初始化活跃度宝箱配置文件
	/// </summary>
	private void InitShareInfoConfig()
	{
		if(m_CSVConfigs == null)
		{
			m_CSVConfigs = new Dictionary<int , RoutineActivityReward>();
		}
		SingleContent[] contentlist = CSVHelper.ReadConfigFromCSV(ROUTINEREWARD_NAME,true);
		for(int i = 0 ; i < contentlist.Length ; ++i)
		{
			SingleContent sc = contentlist[i];
			// The ID cell is parsed here for the key and again inside the analyzer; it must be a
			// valid integer, and a repeated ID replaces the earlier row.
			int id = int.Parse(sc["ID"]);
			
			m_CSVConfigs[id] = AnalyzeRoutineActivityRewardConfig(sc);
		}
	}
	
	private RoutineActivityReward AnalyzeRoutineActivityRewardConfig(SingleContent sc)
	{
		RoutineActivityReward config = new RoutineActivityReward();
		
		if(!string.IsNullOrEmpty(sc["ID"]))
		{
			config.ID = int.Parse(sc["ID"]);
		}
		
		if(!string.IsNullOrEmpty(sc["RewardName"]))
		{
			config.RewardName = sc["RewardName"];
		}

        if (!string.IsNullOrEmpty(sc["RewardType"]))
        {
            config.RewardType = int.Parse(sc["RewardType"]);
        }

		if(!string.IsNullOrEmpty(sc["level_min"]))
		{
			config.level_min = int.Parse(sc["level_min"]);
		}	
		
		if(!string.IsNullOrEmpty(sc["level_max"]))
		{
			config.level_max = int.Parse(sc["level_max"]);
		}	

		if(!string.IsNullOrEmpty(sc["NeedActiveness"]))
		{
			config.NeedActiveness = int.Parse(sc["NeedActiveness"]);
		}

        if (!string.IsNullOrEmpty(sc["getExp"]))
        {
            config.getExp = int.Parse(sc["getExp"]);
        }

        if (!string.IsNullOrEmpty(sc["levelExpPar"]))
        {
            config.levelExpPar = int.Parse(sc["levelExpPar"]);
        }

        if (!string.IsNullOrEmpty(sc["getCoin"]))
        {
            config.getCoin = int.Parse(sc["getCoin"]);
        }

        if (!string.IsNullOrEmpty(sc["levelCoinPar"]))
        {
            config.levelCoinPar = int.Parse(sc["levelCoinPar"]);
        }

		if(!string.IsNullOrEmpty(sc["getItemID1"]))
		{
			config.getItemID1 = int.Parse(sc["getItemID1"]);
		}
		
		if(!string.IsNullOrEmpty(sc["getItemID1_num"]))
		{
			config.getItemID1_num = int.Parse(sc["getItemID1_num"]);
		}

		if(!string.IsNullOrEmpty(sc["getItemID2"]))
		{
			config.getItemID2 = int.Parse(sc["getItemID2"]);
		}
		
		if(!string.IsNullOrEmpty(sc["getItemID2_num"]))
		{
			config.getItemID2_num = int.Parse(sc["getItemID2_num"]);
		}
		
        if (!string.IsNullOrEmpty(sc["getItemID3"]))
        {
            config.getItemID3 = int.Parse(sc["getItemID3"]);
        }
		
        if (!string.IsNullOrEmpty(sc["getItemID3_num"]))
        {
            config.getItemID3_num = int.Parse(sc["getItemID3_num"]);
        }

		if(!string.IsNullOrEmpty(sc["Job"]))
		{
			config.Job = int.Parse(sc["Job"]);
		}

		
		return config;
	}
	
	#region 状态集
	/// <summary>
	/// 设置日长任务宝箱活跃度的集合
	/// </summary>
	public List<int> m_RewardActivityList;
	/// <summary>
	/// 当点击开宝箱的时候保存宝箱的活跃度
	/// </summary>
	public int m_CurrentClickBoxForReward = 0;
	/// <summary>
	/// Holds the boxes with a positive boxID from the last update, in the order they arrived,
	/// matched index by index with m_RewardActivityList.
	/// </summary>
	public List<DailyTaskActivenessBoxInfo> m_ListBoxState;
    /// <summary>
    /// 提示信息是否开启控制,false开启，true关闭
    /// </summary>
    public bool isShowTips = true;
	/// <summary>
	/// 更新宝箱点击状态
	/// </summary>
	public void UpadateRewardBoxState(DailyTaskActivenessBoxInfo[] boxState)
	{
		// Both lists are rebuilt from scratch on every call, and each kept box adds one entry to
		// each list.
		if(m_ListBoxState == null)
		{
			m_ListBoxState = new List<DailyTaskActivenessBoxInfo>();
			m_RewardActivityList = new List<int>();
		}
		else
		{
			m_ListBoxState.Clear();
			m_RewardActivityList.Clear();
		}
		int length = boxState.Length;
		RoutineActivityReward config = null;
		int MaxActi = 0;
		for(int i=0 ; i<length ; i++)
		{
			if(boxState[i].boxID > 0)
			{
				m_ListBoxState.Add(boxState[i]);
				config = GetRoutineActivityRewardFromCSV(boxState[i].boxID);
				// MaxActi ends up as the NeedActiveness of the last kept box, not the largest one
				// seen. With boxes needing 30, 60 and 90 in that order the result is 90; it equals
				// the maximum only when boxes arrive in ascending order.
				MaxActi = config.NeedActiveness;
				m_RewardActivityList.Add(MaxActi);
			}
			
		}
		config = null;
        // GameStateCity is left unchanged when no box had a positive boxID.
        if (m_RewardActivityList.Count > 0)
        {
            GameStateCity.Instance().MaxTaskActivity = MaxActi;
        }
		if(ComponentSingleton<RoutineTasksUI>.Ins.IsShowAndActive())
		{
			ComponentSingleton<RoutineTasksUI>.Ins.UpdateBoxShow();
		}
	}
	#endregion
}
