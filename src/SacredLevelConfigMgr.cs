/*
 * Reads the Sacredlevel table once, on the first Instance() call, into a list with one
 * SacredLevelConfig per row in file order, so a row is addressed by its position rather than by an
 * ID. AnalyzeSacredLevelConfig converts each row's integer, text, float and vector columns, using
 * _ReadVec3 for the four minimap positions. GetSacredLevelConfigList hands out the internal list
 * itself, and GetSacredLevelConfig returns one row by index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// 活动每日配置数据类
/// </summary>
public class SacredLevelConfig
{
	public int starttime;
	public int startmin;
	public int endtime;
	public int endmin;
	public int Teamtime;
	public int reborntime;
    public string rules;
    public string describe1;//绝技流派对应描述
    public string describe2;//绝技流派对应描述
    public string describe3;//绝技流派对应描述
    public string describe4;//绝技流派对应描述
    public string describe5;//绝技流派对应描述
	public int refreshtime;
    public string warrule;
    public float speed;
    public Vector3 minimap1;
    public Vector3 minimap2;
    public Vector3 minimap3;
    public Vector3 minimap4;
}
/// <summary>
/// 活动每日配置管理类
/// </summary>
public class SacredLevelConfigManager
{        
	/// <summary>
	/// 活动每日文件路径 
	/// </summary>
	private const string CONFIG_NAME = "Sacredlevel";
	
	/// <summary>
	/// 活动每日配置
	/// </summary>
	private List<SacredLevelConfig> m_Configs  = null;
	
	private static SacredLevelConfigManager ms_Instance = null;
	
	private int m_idx;
	
	public static SacredLevelConfigManager Instance()
	{
		if(ms_Instance == null)
		{
			ms_Instance = new SacredLevelConfigManager();
			ms_Instance.InitCSVConfig();
		}
		
		return ms_Instance;
	}
	
	public List<SacredLevelConfig> GetSacredLevelConfigList()
	{
		return m_Configs;
	}

	/// <summary>
	/// Returns null when the list is missing or the index is at or past the end; only the upper
	/// bound is checked, so callers must not pass a negative index.
	/// </summary>
	public SacredLevelConfig GetSacredLevelConfig(int index)
	{
		SacredLevelConfig config = null;
		if(m_Configs != null && index<m_Configs.Count)
		{
			return 	m_Configs[index];
		}
		return null;
	}

	private void InitCSVConfig(){
		m_Configs = new List<SacredLevelConfig>();
		SingleContent[] contentlist = CSVHelper.ReadConfigFromCSV(CONFIG_NAME,true);
		for(int i = 0 ; i < contentlist.Length ; ++i){
			SingleContent sc = contentlist[i];
			m_Configs.Add( AnalyzeSacredLevelConfig(sc));
		}
	}

	/// <summary>
	/// Empty cells leave fields at their defaults: 0 for numbers, null for text and Vector3.zero
	/// for the minimap vectors.
	/// </summary>
	private SacredLevelConfig AnalyzeSacredLevelConfig(SingleContent sc){
		SacredLevelConfig config = new SacredLevelConfig();
		if(!string.IsNullOrEmpty(sc["starttime"])){
			config.starttime = int.Parse(sc["starttime"]);
		}
		if(!string.IsNullOrEmpty(sc["startmin"])){
			config.startmin = int.Parse(sc["startmin"]);
		}
		if(!string.IsNullOrEmpty(sc["endtime"])){
			config.endtime = int.Parse(sc["endtime"]);
		}
		if(!string.IsNullOrEmpty(sc["endmin"])){
			config.endmin = int.Parse(sc["endmin"]);
		}
		if(!string.IsNullOrEmpty(sc["Teamtime"])){
			config.Teamtime = int.Parse(sc["Teamtime"]);
		}
		if(!string.IsNullOrEmpty(sc["reborntime"])){
			config.reborntime = int.Parse(sc["reborntime"]);
		}
		if(!string.IsNullOrEmpty(sc["rules"])){
			config.rules = sc["rules"];
		}
		if(!string.IsNullOrEmpty(sc["describe1"])){
			config.describe1 = sc["describe1"];
		}		
		if(!string.IsNullOrEmpty(sc["describe2"])){
			config.describe2 = sc["describe2"];
		}		
		if(!string.IsNullOrEmpty(sc["describe3"])){
			config.describe3 = sc["describe3"];
		}		
		if(!string.IsNullOrEmpty(sc["describe4"])){
			config.describe4 = sc["describe4"];
		}		
		if(!string.IsNullOrEmpty(sc["describe5"])){
			config.describe5 = sc["describe5"];
		}		
		if(!string.IsNullOrEmpty(sc["refreshtime"])){
			config.refreshtime = int.Parse(sc["refreshtime"]);
		}
		if( !string.IsNullOrEmpty( sc[ "warrule" ] ) ) {
			config.warrule = sc[ "warrule" ];
		}
        if (!string.IsNullOrEmpty(sc["speed"]))
        {
            // float.Parse uses the invariant culture, so the decimal separator does not depend on the
            // device locale.
            config.speed = float.Parse(sc["speed"], System.Globalization.CultureInfo.InvariantCulture);
        }

        // Each minimap column is read on its own, so a row may fill any subset of the four.
        config.minimap1 = _ReadVec3(sc, "minimap1");
        config.minimap2 = _ReadVec3(sc, "minimap2");
        config.minimap3 = _ReadVec3(sc, "minimap3");
        config.minimap4 = _ReadVec3(sc, "minimap4");
		return config;
	}

    //辅助函数
    private Vector3 _ReadVec3(SingleContent sc, string strField)
    {
        // An empty cell gives Vector3.zero instead of throwing.
        if (string.IsNullOrEmpty(sc[strField]))
        {
            return Vector3.zero;
        }

        // The cell must split into at least three numbers, taken as x, y, z in order; any further
        // values are ignored.
        float[] r3 = CSVHelper.ArrayDataConvertToFloat(CSVHelper.ConvertToArrayData(sc[strField]));
        return new Vector3(r3[0], r3[1], r3[2]);
    }
}
