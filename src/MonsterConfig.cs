/*
 * Builds the monster stat table from Monster_mobile. Instance creates the single manager and loads
 * it. InitMonsterConfig parses each row through AnalyzeMonsterConfig into m_CSVConfigs keyed by
 * ID, and GetMonsterConfigFromCSV and Dict read that dictionary. Most empty cells leave a property
 * at its type default, while RingScale, AITickDuration and AIStepsInFrame get defaults of their
 * own. Floats are parsed with the invariant culture, so a decimal point reads the same under any
 * locale.
 */
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One monster row. Enum-typed properties are cast straight from the integer cell.
/// </summary>
public class MonsterConfig
{
    /// <summary>
    /// 采用int而不是uint的原因是：csv工具里面不支持读取数值<0的值
    /// </summary>
    public int ID { get; set; }
    public string Name { get; set; }
    public int ActorCfgID { get; set; }
    public EMonsterType MonsterType { get; set; }
    public ESpecialMonsterType MonsterType2 { get; set; }
    public int Level { get; set; }
    public float Attack { get; set; }
    public float Defence { get; set; }
    public float HitRate { get; set; }
    public float Dodge { get; set; }
    public float Critical { get; set; }
    public float CriticalMutiply { get; set; }
    public float Tough { get; set; }
    public float HP { get; set; }
    public float MP { get; set; }
    public int Exp { get; set; }
    public bool Isitem { get; set; }
    public float ActionR { get; set; }
    public int DropID { get; set; }
    public int BronzeDropID { get; set; }
    public int SilverDropID { get; set; }
    public int GoldenDropID { get; set; }
    public int GemDropID { get; set; }
    public string Muzzle { get; set; }
    
    public float AttackFactor { get; set; }
    public float DefenceFactor{ get; set; }
    public float HPFactor { get; set; }
    public float DodgeFactor { get; set; }
    public float ToughFactor { get; set; }
	public int RagePoint {get;set;}
    public float RingScale { get; set; }
    public int QteID { get; set; }
    public float QteDuration { get; set; }
    public float AITickDuration { get; set; }
    public int AIStepsInFrame { get; set; }
    public bool ResistanceDebuff { get; set;}
}

public class MonsterConfigManager
{    
	#region CSV内容
	private const string CONFIG_NAME = "Monster_mobile";
    private Dictionary<uint, MonsterConfig> m_Configs;
    
    private Dictionary<int, MonsterConfig> m_CSVConfigs;
    
	private MonsterConfigManager()
	{
    }
	#endregion
	
	#region 实例化系统
	private static MonsterConfigManager ms_Instance = null;
	public static MonsterConfigManager Instance()
	{
		if (ms_Instance == null)
		{
			ms_Instance = new MonsterConfigManager();
			// The table is loaded only on this first call; later calls return the loaded manager.
			ms_Instance.InitCSVConfig();
		}

		return ms_Instance;
	}
    
    private void Init()
    {
        
    }
	#endregion

	/// <summary>
	/// Returns the live dictionary, not a copy. Changes made by a caller affect every later lookup,
	/// and a reload through InitCSVConfig shows through a reference taken earlier.
	/// </summary>
	public Dictionary<int, MonsterConfig> Dict
	{
		get
		{
			return m_CSVConfigs;
		}
	}
	
	#region CSV初始化
	public void InitCSVConfig()
	{
        // Clearing and then refilling the same dictionary instance makes a reload replace every
        // row instead of merging.
        if( m_CSVConfigs != null ) {
            m_CSVConfigs.Clear();
        }
		InitMonsterConfig();
	}
	
	/// <summary>
	/// 获取表格配置项
	/// </summary>
	public MonsterConfig GetMonsterConfigFromCSV(int id)
	{
		MonsterConfig result = null;
		
		// Unknown IDs give null, which MonsterSpawnConfigManager checks to decide whether a row
		// can be resolved.
		if (m_CSVConfigs.TryGetValue(id, out result))
		{
			return result;
		}

		return null;
	}
	
	/// <summary>
	/// 文件加载，从CSV文件加载
	/// </summary>
	private void InitMonsterConfig()
	{
		if (m_CSVConfigs == null)
		{
			m_CSVConfigs = new Dictionary<int, MonsterConfig>();
		}

        // filepath must be relative path to asset_bundle dir
        SingleContent[] scs = CSVHelper.ReadConfigFromCSV(CONFIG_NAME);
        foreach(SingleContent sc in scs)
        {
            // An empty or non-numeric ID throws here and ends the load with only the earlier rows
            // present. A repeated ID keeps the last row read.
            int id = int.Parse(sc["ID"]);
            m_CSVConfigs[id] = AnalyzeMonsterConfig(sc);
        }
	}
	
	/// <summary>
	/// 分析一个初始化
	/// </summary>
	/// <param name="sc"></param>
	/// <returns></returns>
	private MonsterConfig AnalyzeMonsterConfig(SingleContent sc)
	{
		MonsterConfig _result = new MonsterConfig();
		
		if (!string.IsNullOrEmpty(sc["ID"]))
		{
			_result.ID = int.Parse(sc["ID"]);
		}
		
		if (!string.IsNullOrEmpty(sc["Name"]))
		{
			_result.Name = sc["Name"];
		}

		if (!string.IsNullOrEmpty(sc["ActorCfgID"]))
		{
			_result.ActorCfgID = int.Parse(sc["ActorCfgID"]);
		}

        if (!string.IsNullOrEmpty(sc["MonsterType"]))
        {
            // Casting an int to an enum succeeds even when the value names no member, so an
            // out-of-range cell is stored as that raw number.
            _result.MonsterType = (EMonsterType)(int.Parse(sc["MonsterType"]));
        }
        
        if (!string.IsNullOrEmpty(sc["MonsterType2"]))
        {
            _result.MonsterType2 = (ESpecialMonsterType)(int.Parse(sc["MonsterType2"]));
        }

        if (!string.IsNullOrEmpty(sc["Level"]))
        {
            _result.Level = int.Parse(sc["Level"]);
        }

        if (!string.IsNullOrEmpty(sc["Attack"]))
        {
            _result.Attack = float.Parse(sc["Attack"], CultureInfo.InvariantCulture);
        }

        if (!string.IsNullOrEmpty(sc["Defence"]))
        {
            _result.Defence = float.Parse(sc["Defence"], CultureInfo.InvariantCulture);
        }

        if (!string.IsNullOrEmpty(sc["HitRate"]))
        {
            _result.HitRate = float.Parse(sc["HitRate"], CultureInfo.InvariantCulture);
        }

        if (!string.IsNullOrEmpty(sc["Dodge"]))
        {
            _result.Dodge = float.Parse(sc["Dodge"], CultureInfo.InvariantCulture);
        }

        if (!string.IsNullOrEmpty(sc["Critical"]))
        {
            _result.Critical = float.Parse(sc["Critical"], CultureInfo.InvariantCulture);
        }

        if (!string.IsNullOrEmpty(sc["CriticalMutiply"]))
        {
            _result.CriticalMutiply = float.Parse(sc["CriticalMutiply"], CultureInfo.InvariantCulture);
        }

        if (!string.IsNullOrEmpty(sc["Tough"]))
        {
            _result.Tough = float.Parse(sc["Tough"], CultureInfo.InvariantCulture);
        }

        if (!string.IsNullOrEmpty(sc["HP"]))
        {
            _result.HP = float.Parse(sc["HP"], CultureInfo.InvariantCulture);
        }

        if (!string.IsNullOrEmpty(sc["MP"]))
        {
            _result.MP = float.Parse(sc["MP"], CultureInfo.InvariantCulture);
        }

        if (!string.IsNullOrEmpty(sc["Exp"]))
        {
            _result.Exp = int.Parse(sc["Exp"]);
        }

        if (!string.IsNullOrEmpty(sc["ActionR"]))
        {
            _result.ActionR = float.Parse(sc["ActionR"], CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["Isitem"]))
        {
            // Only positive values count as true: "1" gives true, while "0" and "-1" give false.
            _result.Isitem = int.Parse(sc["Isitem"]) > 0;
        }

        if (!string.IsNullOrEmpty(sc["DropID"]))
        {
            _result.DropID = int.Parse(sc["DropID"]);
        }

        if (!string.IsNullOrEmpty(sc["BronzeDropID"]))
        {
            _result.BronzeDropID = int.Parse(sc["BronzeDropID"]);
        }

        if (!string.IsNullOrEmpty(sc["SilverDropID"]))
        {
            _result.SilverDropID = int.Parse(sc["SilverDropID"]);
        }

        if (!string.IsNullOrEmpty(sc["GoldenDropID"]))
        {
            _result.GoldenDropID = int.Parse(sc["GoldenDropID"]);
        }
        if (!string.IsNullOrEmpty(sc["GemDropID"]))
        {
            _result.GemDropID = int.Parse(sc["GemDropID"]);
        }
        if (!string.IsNullOrEmpty(sc["Muzzle"]))
        {
            _result.Muzzle = sc["Muzzle"];
        }

        if (!string.IsNullOrEmpty(sc["AttackFactor"]))
        {
            _result.AttackFactor = float.Parse(sc["AttackFactor"], CultureInfo.InvariantCulture);
        }

        if (!string.IsNullOrEmpty(sc["DefenceFactor"]))
        {
            _result.DefenceFactor = float.Parse(sc["DefenceFactor"], CultureInfo.InvariantCulture);
        }

        if (!string.IsNullOrEmpty(sc["HPFactor"]))
        {
            _result.HPFactor = float.Parse(sc["HPFactor"], CultureInfo.InvariantCulture);
        }

        if (!string.IsNullOrEmpty(sc["DodgeFactor"]))
        {
            _result.DodgeFactor = float.Parse(sc["DodgeFactor"], CultureInfo.InvariantCulture);
        }
        
        if (!string.IsNullOrEmpty(sc["ToughFactor"]))
        {
            _result.ToughFactor = float.Parse(sc["ToughFactor"], CultureInfo.InvariantCulture);
        }

		// This value comes from the Rage column but is stored in RagePoint.
		if (!string.IsNullOrEmpty(sc["Rage"]))
		{
			_result.RagePoint = int.Parse(sc["Rage"]);
		}

        // RingScale is set to 1 before the check, so an empty cell gives 1 rather than 0.
        _result.RingScale = 1;
        if (!string.IsNullOrEmpty(sc["RingScale"]))
        {
            _result.RingScale = float.Parse(sc["RingScale"], CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(sc["QteID"]))
        {            
            _result.QteID = int.Parse(sc["QteID"]);
        }
        if (!string.IsNullOrEmpty(sc["QteDuration"]))
        {
            _result.QteDuration = float.Parse(sc["QteDuration"], CultureInfo.InvariantCulture);
        }

        // When the AITickDuration cell is empty, the 0.33 set here is kept.
        _result.AITickDuration = 0.33f;
        if (!string.IsNullOrEmpty(sc["AITickDuration"]))
        {
            _result.AITickDuration = float.Parse(sc["AITickDuration"], CultureInfo.InvariantCulture);
        }

        // AIStepsInFrame defaults to 1, and the check below raises any value under 1 to 1. For
        // example, "0" or "-2" become 1 and "3" stays 3, so at least one step always remains.
        _result.AIStepsInFrame = 1;
        if (!string.IsNullOrEmpty(sc["AIStepsInFrame"]))
        {
            _result.AIStepsInFrame = int.Parse(sc["AIStepsInFrame"]);
        }
        if (_result.AIStepsInFrame < 1)
        {
            _result.AIStepsInFrame = 1;
        }
        if( !string.IsNullOrEmpty( sc["ResistanceDebuff"] ) ) {
            // Uses the same positive-only rule as Isitem.
            _result.ResistanceDebuff = int.Parse( sc["ResistanceDebuff"] ) > 0;
        }
        return _result;
	}
	
	#endregion
}
