/*
 * Loads payment tier rows from the MOLPay_mobile table into a dictionary keyed by ID. On first
 * request it also groups those rows into lists by Type. Instance creates the single manager and
 * fills m_CSVConfigs once, and GeMOLPayConfigFromCSV and Dict both read that dictionary.
 * GetMOLPayByType builds m_TypeMOLPays lazily through ClassifyType and AddTypeItem. SortType, once
 * that grouping exists, replaces it with lists ordered by ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One table row. String columns stay as text and integer columns are parsed; any empty cell leaves
/// its property at the default, null or 0.
/// </summary>
public class MOLPayConfig
{
    public int ID { get; set; }
    /// <summary>
    /// 档位值返回RMB
    /// </summary>
    public string Money { get; set; }
    public string DesCount { get; set; }
    public string Diamonds { get; set; }
    /// <summary>
    /// 3-淘宝,5-盛付通,6-小额支付宝,8-支付网关
    /// 0-默认网关
    /// </summary>
    public int Type { get; set; }
    /// <summary>
    /// 泰铢档位
    /// </summary>
    public int THB { get; set; }
    /// <summary>
    /// 印尼港币档位
    /// </summary>
    public int PSW { get; set; }

    public int extra_reward { get; set; }

    public int itemId_unit { get; set; }
}

/// <summary>
/// Keeps m_CSVConfigs (ID to row) and m_TypeMOLPays (Type to rows). The second stays null until
/// GetMOLPayByType or ClassifyType runs, and a later InitCSVConfig does not rebuild it.
/// </summary>
public class MOLPayConfigManager
{
	/// <summary>
	/// 数据配置路径
	/// </summary>
	# region CSV内容
	private const string SHARECONFIG_NAME = "MOLPay_mobile";

	/// <summary>
	/// 配置数据源
	/// </summary>
	private Dictionary<int, MOLPayConfig> m_CSVConfigs;

	/// <summary>
	/// 按类型分类结果
	/// </summary>
	public Dictionary<int, List<MOLPayConfig>> m_TypeMOLPays;

	/// <summary>
	/// 构造函数
	/// </summary>
	private MOLPayConfigManager()
    {
    }
	#endregion
	
	#region 实例化系统
	/// <summary>
	/// 单例
	/// </summary>
	private static MOLPayConfigManager ms_Instance = null;
	public static MOLPayConfigManager Instance()
	{
		if (ms_Instance == null)
		{
			ms_Instance = new MOLPayConfigManager();
			// The table is read only on this first call; every later call returns the same loaded
			// manager.
			ms_Instance.InitCSVConfig();
		}

		return ms_Instance;
	}
	#endregion

	/// <summary>
	/// 配置表
	/// </summary>
	public Dictionary<int, MOLPayConfig> Dict
	{
		get
		{
			return m_CSVConfigs;
		}
	}
	
	#region CSV初始化
	/// <summary>
	/// A repeat call reuses the existing dictionary without clearing it, so rows are overwritten by
	/// ID and IDs absent from the new read remain.
	/// </summary>
	public void InitCSVConfig()
	{
		InitMOLPayConfig();
	}
	
	/// <summary>
	/// 获取表格配置项
	/// </summary>
	public MOLPayConfig GeMOLPayConfigFromCSV(int id)
	{
		MOLPayConfig result = null;
		
		// An ID not in the table gives null, so callers must check before use.
		if (m_CSVConfigs.TryGetValue(id, out result))
		{
			return result;
		}

		return null;
	}
	
	/// <summary>
	/// 文件加载，从CSV文件加载
	/// </summary>
	private void InitMOLPayConfig()
	{
		if (m_CSVConfigs == null)
		{
		    m_CSVConfigs = new Dictionary<int, MOLPayConfig>();
        }

        // filepath must be relative path to asset_bundle dir
        SingleContent[] scs = CSVHelper.ReadConfigFromCSV(SHARECONFIG_NAME);
        foreach(SingleContent sc in scs)
        {
            // The ID cell is parsed without the empty check used in AnalyzeConfig, so an empty or
            // non-numeric ID throws and stops the load. A repeated ID keeps the last row read.
            int id = int.Parse(sc["ID"]);
            m_CSVConfigs[id] = AnalyzeConfig(sc);
        }
	}
	
	/// <summary>
	/// 分析一个初始化
	/// </summary>
	/// <param name="sc"></param>
	/// <returns></returns>
	private MOLPayConfig AnalyzeConfig(SingleContent sc)
	{
		MOLPayConfig _result = new MOLPayConfig();
		
		if (!string.IsNullOrEmpty(sc["ID"]))
		{
			_result.ID = int.Parse(sc["ID"]);
		}

        if (!string.IsNullOrEmpty(sc["Money"]))
        {
            _result.Money = sc["Money"];
        }

        if (!string.IsNullOrEmpty(sc["DesCount"]))
        {
            _result.DesCount = sc["DesCount"];
        }

        if (!string.IsNullOrEmpty(sc["Diamonds"]))
        {
            _result.Diamonds = sc["Diamonds"];
        }

        if (!string.IsNullOrEmpty(sc["Type"]))
        {
            _result.Type = int.Parse(sc["Type"]);
        }

        if (!string.IsNullOrEmpty(sc["THB"]))
        {
            _result.THB = int.Parse(sc["THB"]);
        }
        
        if (!string.IsNullOrEmpty(sc["PSW"]))
        {
            _result.PSW = int.Parse(sc["PSW"]);
        }

        if (!string.IsNullOrEmpty(sc["extra_reward"]))
        {
            _result.extra_reward = int.Parse(sc["extra_reward"]);
        }

        if (!string.IsNullOrEmpty(sc["itemId_unit"]))
        {
            _result.itemId_unit = int.Parse(sc["itemId_unit"]);
        }
        
        return _result;
	}

    #endregion

    /// <summary>
    /// 获取按类型分类的CSV值
    /// </summary>
    /// <param name="molType"></param>
    /// <returns></returns>
	public List<MOLPayConfig> GetMOLPayByType(int molType)
    {
        // The grouping is built on the first call only. Rows loaded afterwards are not seen until
        // ClassifyType runs again.
        if(null == m_TypeMOLPays)
        {
            ClassifyType();
        }
        if(m_TypeMOLPays.ContainsKey(molType))
        {
            return m_TypeMOLPays[molType];
        }

        // When no row has this Type the result is null, not an empty list.
        return null;
    }

    /// <summary>
    /// 按类别装分类
    /// </summary>
    public void ClassifyType()
    {
        // Starting from a fresh dictionary means repeated calls never add a row twice. List order
        // follows the enumeration of m_CSVConfigs, not ID.
        m_TypeMOLPays = new Dictionary<int, List<MOLPayConfig>>();
        foreach (var m_CSVConfig in m_CSVConfigs)
        {
            AddTypeItem(m_CSVConfig.Value.Type, m_CSVConfig.Value);
        }
    }
    /// <summary>
    /// 添加类别
    /// </summary>
    /// <param name="molType"></param>
    /// <param name="mMOLPayConfig"></param>
    public void AddTypeItem(int molType, MOLPayConfig mMOLPayConfig)
    {
        // Both branches append to the list stored for molType, creating it when the key is missing
        // or maps to null. Adding the same config twice stores it twice.
        if(m_TypeMOLPays.ContainsKey(molType))
        {
            List<MOLPayConfig> mlis = null;
            m_TypeMOLPays.TryGetValue(molType, out mlis);
            if(null == mlis)
            {
                mlis = new List<MOLPayConfig>();
            }
            mlis.Add(mMOLPayConfig);
            m_TypeMOLPays[molType] = mlis;
        }
        else
        {
            List<MOLPayConfig> mlis = new List<MOLPayConfig>();
            mlis.Add(mMOLPayConfig);
            m_TypeMOLPays.Add(molType, mlis);
        }
    }
    /// <summary>
    /// Needs m_TypeMOLPays to exist first (via GetMOLPayByType or ClassifyType), because the
    /// foreach requires a non-null dictionary. Example: a Type holding IDs 3,1,2 becomes 1,2,3,
    /// while lists of zero or one item are kept as they are.
    /// </summary>
    public void SortType()
    {
        var mtyps = new Dictionary<int, List<MOLPayConfig>>();
        foreach(var mTypeMOLPay in m_TypeMOLPays)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("Sort!");
            }
            var mlis = mTypeMOLPay.Value;
            if(null != mlis && mlis.Count >1)
            {
                // OrderBy is stable, so rows with equal ID keep their relative order. The sorted
                // lists go into a new dictionary rather than being written into m_TypeMOLPays
                // while foreach enumerates it.
                mlis = mlis.OrderBy(o => o.ID).ToList();
            }
            mtyps.Add(mTypeMOLPay.Key, mlis);
        }
        m_TypeMOLPays = mtyps;
    }
}
