/*
 * Loads the Maya_mobile table once, when Instance first creates the manager, into a flat list of
 * all rows. It then indexes that list by Limb for Limb values 1 through 6. GetMayaConfig takes a
 * limb and a hole: the limb picks a per-limb list and the hole is searched linearly inside it.
 * AnalyzeConfig parses each row and fills only non-empty cells, so missing columns leave zeros or
 * a null Name. Almost every numeric cell is read as uint and must be a non-negative integer.
 */
using System.Collections.Generic;

/// <summary>
/// One row per limb and hole position. The four-colour values and the four min/max range pairs are
/// kept exactly as read, with no consistency check between them.
/// </summary>
public class MayaConfig
{
    /// <summary>
    /// 位置ID
    /// </summary>
    public uint ID { get; set; }

    /// <summary>
    /// 职名
    /// </summary>
    public int ProID { get; set; }

    /// <summary>
    /// 位置名
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 肢体
    /// </summary>
    public uint Limb { get; set; }

    /// <summary>
    /// 孔位
    /// </summary>
    public uint Hole { get; set; }

    /// <summary>
    /// 解锁等级
    /// </summary>
    public uint NeedCharacterLevel { get; set; }


    /// <summary>
    /// 附加属性
    /// </summary>
    public uint AdditionAtt { get; set; }

    /// <summary>
    /// 橙色附加属性值    
    /// </summary>
    public uint AdditionAttValOrange { get; set; }

    /// <summary>
    /// 紫色附加属性值
    /// </summary>
    public uint AdditionAttValPurple { get; set; }

    /// <summary>
    /// 蓝色附加属性值
    /// </summary>
    public uint AdditionAttValBlue { get; set; }

    /// <summary>
    /// 绿色附加属性值
    /// </summary>
    public uint AdditionAttValGreen { get; set; }

    /// <summary>
    /// 所需玛雅石
    /// </summary>
    public uint NeedMayaStone { get; set; }
    /// <summary>
    /// 所需视野
    /// </summary>
    public uint NeedSeeing { get; set; }

    /// <summary>
    /// 产出橙色概率
    /// </summary>
    public uint GetOrgProba { get; set; }

    /// <summary>
    /// 产出紫色概率
    /// </summary>
    public uint GetPurpleProba { get; set; }

    /// <summary>
    /// 产出蓝色概率
    /// </summary>
    public uint GetBlueProba { get; set; }

    /// <summary>
    /// 产出绿色概率
    /// </summary>
    public uint GetGreenProba { get; set; }

    /// <summary>
    /// 第一段随机区域的下限
    /// </summary>
    public uint OneAreaMinVal { get; set; }

    /// <summary>
    /// 第一段随机区域的上限
    /// </summary>
    public uint OneAreaMaxVal { get; set; }

    /// <summary>
    /// 第二段随机区域的下限
    /// </summary>
    public uint TwoAreaMinVal { get; set; }

    /// <summary>
    /// 第二段随机区域的上限
    /// </summary>
    public uint TwoAreaMaxVal { get; set; }

    /// <summary>
    /// 第三段随机区域的下限
    /// </summary>
    public uint ThreeAreaMinVal { get; set; }

    /// <summary>
    /// 第三段随机区域的上限
    /// </summary>
    public uint ThreeAreaMaxVal { get; set; }

    /// <summary>
    /// 第四段随机区域的下限
    /// </summary>
    public uint FourAreaMinVal { get; set; }

    /// <summary>
    /// 第四段随机区域的上限
    /// </summary>
    public uint FourAreaMaxVal { get; set; }

    /// <summary>
    /// 绿蛋系数
    /// </summary>
    public uint GreenCoeffcient { get; set; }

    /// <summary>
    /// 蓝蛋系数
    /// </summary> 
    public uint BlueCoefficient { get; set; }

    /// <summary>
    /// 紫蛋系数
    /// </summary>
    public uint PurpleCoeffcient { get; set; }

    /// <summary>
    /// 橙蛋系数
    /// </summary>
    public uint OrgCoeffcient { get; set; }

    /// <summary>
    /// 绿色所需视野
    /// </summary>
    public uint NeedSeeingGreen { get; set; }

    /// <summary>
    /// 蓝色所需视野
    /// </summary>
    public uint NeedSeeingBlue { get; set; }

    /// <summary>
    /// 紫色所需视野
    /// </summary>
    public uint NeedSeeingPurple { get; set; }

    /// <summary>
    /// 橙色所需视野
    /// </summary>
    public uint NeedSeeingOrange { get; set; }

    /// <summary>
    /// 首次祭壇初始视野
    /// </summary>
    public uint FirstNeedSeeing { get; set; }
}

/// <summary>
/// m_lstConfig holds every row in file order, and m_Configs maps each limb 1 to 6 to that limb's
/// rows. InitCSVConfig fills both and GetMayaConfig reads them.
/// </summary>
public class MayaConfigManager
{
	#region 数据配置路径
	
	private const string MAYA_CONFIG = "Maya_mobile";

    /// <summary>
    /// 配置数据源
    /// </summary>
    private Dictionary<int,List<MayaConfig>> m_Configs;

    #endregion

    #region CSV初始化
    /// <summary>
    /// 配置数据源
    /// </summary>
    private List<MayaConfig> m_lstConfig = new List<MayaConfig>();

    #endregion

    #region 实例化系统

    private MayaConfigManager()
	{
        // Created here so InitCSVConfig can assign the limb keys straight away.
        m_Configs = new Dictionary<int, List<MayaConfig>>();
    }
	
	/// <summary>
	/// 单例
	/// </summary>
	private static MayaConfigManager m_Instance = null;
	public static MayaConfigManager Instance()
	{
		if (m_Instance == null)
		{
			m_Instance = new MayaConfigManager();
			// Loading happens only on this first call; the same loaded manager is returned
			// afterwards.
			m_Instance.InitCSVConfig();
		}
		
		return m_Instance;
	}
	#endregion
    
	#region CSV初始化
    public MayaConfig GetMayaConfig(int limbIdx, int holeIdx)
    {
        // Limbs outside 1 to 6 have no key and give null.
        if(m_Configs.ContainsKey(limbIdx))
        {
            // Hole is uint and holeIdx is int, so both widen to long for the comparison and a
            // negative holeIdx matches nothing. When two rows share a limb and hole, the first in
            // file order wins.
            MayaConfig config = m_Configs[limbIdx].Find(x => x.Hole == holeIdx);
            return config;
        }
        return null;
    }
    
	/// <summary>
	/// A repeat call appends every row to m_lstConfig again, because that list is not cleared, and
	/// the limb lists rebuilt from it then hold each row twice.
	/// </summary>
	public void InitCSVConfig()
    {
        SingleContent[] scs = CSVHelper.ReadConfigFromCSV(MAYA_CONFIG);
        foreach (SingleContent sc in scs)
        {
            MayaConfig _config = AnalyzeConfig(sc);
            m_lstConfig.Add(_config);
        }

        // Keys 1 through 6 are always created, even when no row has that limb, and GetMayaConfig
        // then searches an empty list and returns null. Rows with Limb 0 or above 6 stay only in
        // m_lstConfig.
        for (int i = 1; i < 7; i++)
        {
            // FindAll runs the predicate immediately, so capturing the loop variable i still gives
            // each key the rows of its own limb, in a new list per key.
            m_Configs[i] = m_lstConfig.FindAll(x=>x.Limb==i);
            }
    }
	
	/// <summary>
	/// 分析一个初始化
	/// </summary>
	/// <param name="sc"></param>
	/// <returns></returns>
	private MayaConfig AnalyzeConfig(SingleContent sc)
	{
		MayaConfig _result = new MayaConfig();
		
		if (!string.IsNullOrEmpty(sc["ID"]))
		{
			// uint.Parse throws on a negative or fractional cell such as "-1" or "1.5", which
			// stops the whole load. The same applies to every uint field below.
			_result.ID = uint.Parse(sc["ID"]);
		}

        if (!string.IsNullOrEmpty(sc["ProID"]))
        {
            // ProID is the only numeric field parsed as int, so it alone may be negative.
            _result.ProID = int.Parse(sc["ProID"]);
        }

        if (!string.IsNullOrEmpty(sc["Name"]))
        {
            _result.Name = sc["Name"];
        }

        if (!string.IsNullOrEmpty(sc["Limb"]))
        {
            // Limb and Hole form the lookup key used by InitCSVConfig and GetMayaConfig. An empty
            // cell leaves 0, which puts the row outside every limb list.
            _result.Limb = uint.Parse(sc["Limb"]);
        }

        if (!string.IsNullOrEmpty(sc["Hole"]))
        {
            _result.Hole = uint.Parse(sc["Hole"]);
        }

        if (!string.IsNullOrEmpty(sc["NeedCharacterLevel"]))
        {
            _result.NeedCharacterLevel = uint.Parse(sc["NeedCharacterLevel"]);
        }

        if (!string.IsNullOrEmpty(sc["AdditionAtt"]))
        {
            _result.AdditionAtt = uint.Parse(sc["AdditionAtt"]);
        }

        // Each colour's value is read on its own, so an empty cell leaves 0 for that colour only.
        if (!string.IsNullOrEmpty(sc["AdditionAttValOrange"]))
        {
            _result.AdditionAttValOrange = uint.Parse(sc["AdditionAttValOrange"]);
        }

        if (!string.IsNullOrEmpty(sc["AdditionAttValPurple"]))
        {
            _result.AdditionAttValPurple = uint.Parse(sc["AdditionAttValPurple"]);
        }
        if (!string.IsNullOrEmpty(sc["AdditionAttValBlue"]))
        {
            _result.AdditionAttValBlue = uint.Parse(sc["AdditionAttValBlue"]);
        }
        if (!string.IsNullOrEmpty(sc["AdditionAttValGreen"]))
        {
            _result.AdditionAttValGreen = uint.Parse(sc["AdditionAttValGreen"]);
        }

        if (!string.IsNullOrEmpty(sc["NeedMayaStone"]))
        {
            _result.NeedMayaStone = uint.Parse(sc["NeedMayaStone"]);
        }

        if (!string.IsNullOrEmpty(sc["NeedSeeing"]))
        {
            _result.NeedSeeing = uint.Parse(sc["NeedSeeing"]);
        }
        // Probability cells are stored as whole numbers exactly as written. Nothing here scales
        // them or checks their total.
        if (!string.IsNullOrEmpty(sc["GetOrgProba"]))
        {
            _result.GetOrgProba = uint.Parse(sc["GetOrgProba"]);
        }
        if (!string.IsNullOrEmpty(sc["GetPurpleProba"]))
        {
            _result.GetPurpleProba = uint.Parse(sc["GetPurpleProba"]);
        }
        if (!string.IsNullOrEmpty(sc["GetBlueProba"]))
        {
            _result.GetBlueProba = uint.Parse(sc["GetBlueProba"]);
        }
        if (!string.IsNullOrEmpty(sc["GetGreenProba"]))
        {
            _result.GetGreenProba = uint.Parse(sc["GetGreenProba"]);
        }
        // Each area's min and max come from separate cells, so a row may carry a min above its max
        // or only one bound. No ordering is enforced here.
        if (!string.IsNullOrEmpty(sc["OneAreaMinVal"]))
        {
            _result.OneAreaMinVal = uint.Parse(sc["OneAreaMinVal"]);
        }
        if (!string.IsNullOrEmpty(sc["OneAreaMaxVal"]))
        {
            _result.OneAreaMaxVal = uint.Parse(sc["OneAreaMaxVal"]);
        }

        if (!string.IsNullOrEmpty(sc["TwoAreaMinVal"]))
        {
            _result.TwoAreaMinVal = uint.Parse(sc["TwoAreaMinVal"]);
        }
        if (!string.IsNullOrEmpty(sc["TwoAreaMaxVal"]))
        {
            _result.TwoAreaMaxVal = uint.Parse(sc["TwoAreaMaxVal"]);
        }
        if (!string.IsNullOrEmpty(sc["ThreeAreaMinVal"]))
        {
            _result.ThreeAreaMinVal = uint.Parse(sc["ThreeAreaMinVal"]);
        }
        if (!string.IsNullOrEmpty(sc["ThreeAreaMaxVal"]))
        {
            _result.ThreeAreaMaxVal = uint.Parse(sc["ThreeAreaMaxVal"]);
        }
        if (!string.IsNullOrEmpty(sc["FourAreaMinVal"]))
        {
            _result.FourAreaMinVal = uint.Parse(sc["FourAreaMinVal"]);
        }
        if (!string.IsNullOrEmpty(sc["FourAreaMaxVal"]))
        {
            _result.FourAreaMaxVal = uint.Parse(sc["FourAreaMaxVal"]);
        }

        // Cells are looked up by these exact column names, and BlueCoefficient is spelled
        // differently from the other three, so the table headers must match each spelling.
        if (!string.IsNullOrEmpty(sc["GreenCoeffcient"]))
        {
            _result.GreenCoeffcient = uint.Parse(sc["GreenCoeffcient"]);
        }
        if (!string.IsNullOrEmpty(sc["BlueCoefficient"]))
        {
            _result.BlueCoefficient = uint.Parse(sc["BlueCoefficient"]);
        }
        if (!string.IsNullOrEmpty(sc["PurpleCoeffcient"]))
        {
            _result.PurpleCoeffcient = uint.Parse(sc["PurpleCoeffcient"]);
        }
        if (!string.IsNullOrEmpty(sc["OrgCoeffcient"]))
        {
            _result.OrgCoeffcient = uint.Parse(sc["OrgCoeffcient"]);
        }

        // The colour-specific NeedSeeing cells and FirstNeedSeeing are separate columns. An empty
        // one leaves 0 rather than falling back to NeedSeeing.
        if (!string.IsNullOrEmpty(sc["NeedSeeingGreen"]))
        {
            _result.NeedSeeingGreen = uint.Parse(sc["NeedSeeingGreen"]);
        }
        if (!string.IsNullOrEmpty(sc["NeedSeeingBlue"]))
        {
            _result.NeedSeeingBlue = uint.Parse(sc["NeedSeeingBlue"]);
        }
        if (!string.IsNullOrEmpty(sc["NeedSeeingPurple"]))
        {
            _result.NeedSeeingPurple = uint.Parse(sc["NeedSeeingPurple"]);
        }
        if (!string.IsNullOrEmpty(sc["NeedSeeingOrange"]))
        {
            _result.NeedSeeingOrange = uint.Parse(sc["NeedSeeingOrange"]);
        }
        if (!string.IsNullOrEmpty(sc["FirstNeedSeeing"]))
        {
            _result.FirstNeedSeeing = uint.Parse(sc["FirstNeedSeeing"]);
        }

        // The row is returned even when every cell was empty, giving an all-zero config with a
        // null Name.
        return _result;
	}
	
	#endregion
}
