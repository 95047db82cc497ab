/*
 * Reads Title_mobile once, on the first Instance() call, into a list of RoleTitleConfig objects
 * exposed through Data. AnalyzeConfig parses each row's numeric and text columns and returns null
 * for rows whose Isshow cell is "0". InitCSVCofig keeps only the non-null results, so Data holds
 * the shown titles in file order.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleTitleConfigManager 
{
	private const string CSV_PATH = "Title_mobile";
	static RoleTitleConfigManager _Instance;
	private List<RoleTitleConfig> _datas;
	
	/// <summary>
	/// The returned list is the live internal list, so changes made by one caller are seen by every
	/// other user of the singleton.
	/// </summary>
	public List<RoleTitleConfig> Data
	{
		get{ return _datas; }
	}
	
	public RoleTitleConfigManager()
	{
	}
	
	public static RoleTitleConfigManager Instance()
	{
		if( _Instance == null ) {
			_Instance = new RoleTitleConfigManager();
			_Instance.InitCSVCofig();
		}
		return _Instance;
	}
	
	private void InitCSVCofig()
	{
		if( _datas == null ) {
			_datas = new List<RoleTitleConfig>();
		}
		
		SingleContent[] data = CSVHelper.ReadConfigFromCSV( CSV_PATH, true );
		foreach( SingleContent content in data ) {
			RoleTitleConfig config = AnalyzeConfig( content );
			if( config != null )
				_datas.Add( config );
		}
	}

	/// <summary>
	/// Empty cells leave fields at their defaults (0 or null); a non-empty numeric cell that
	/// int.Parse rejects throws.
	/// </summary>
	private RoleTitleConfig AnalyzeConfig(SingleContent sc){
		RoleTitleConfig conf = new RoleTitleConfig();
		if(!string.IsNullOrEmpty(sc["id"])){
			conf.id = int.Parse(sc["id"]);
		}
		if(!string.IsNullOrEmpty(sc["name"])){
			conf.name = sc["name"];
		}
		if(!string.IsNullOrEmpty(sc["description"])){
			conf.description = sc["description"];
		}
		if(!string.IsNullOrEmpty(sc["Quality"])){
			conf.Quality = int.Parse(sc["Quality"]);
		}
		if(!string.IsNullOrEmpty(sc["ExpiryDate_type"])){
			conf.ExpiryDate_type = int.Parse(sc["ExpiryDate_type"]);
		}
		if(!string.IsNullOrEmpty(sc["ExpiryDate_num"])){
			conf.ExpiryDate_num = int.Parse(sc["ExpiryDate_num"]);
		}
		if(!string.IsNullOrEmpty(sc["Activation_type"])){
			conf.Activation_type = int.Parse(sc["Activation_type"]);
		}
		if(!string.IsNullOrEmpty(sc["param1"])){
			conf.param1 = int.Parse(sc["param1"]);
		}
		if(!string.IsNullOrEmpty(sc["param2"])){
			conf.param2 = int.Parse(sc["param2"]);
		}
		if(!string.IsNullOrEmpty(sc["param3"])){
			conf.param3 = int.Parse(sc["param3"]);
		}
		if(!string.IsNullOrEmpty(sc["Property1"])){
			conf.Property1 = int.Parse(sc["Property1"]);
		}
		if(!string.IsNullOrEmpty(sc["Value1"])){
			conf.Value1 = int.Parse(sc["Value1"]);
		}
		if(!string.IsNullOrEmpty(sc["Property2"])){
			conf.Property2 = int.Parse(sc["Property2"]);
		}
		if(!string.IsNullOrEmpty(sc["Value2"])){
			conf.Value2 = int.Parse(sc["Value2"]);
		}
		if(!string.IsNullOrEmpty(sc["Property3"])){
			conf.Property3 = int.Parse(sc["Property3"]);
		}
		if(!string.IsNullOrEmpty(sc["Value3"])){
			conf.Value3 = int.Parse(sc["Value3"]);
		}
		if(!string.IsNullOrEmpty(sc["icon_ID"])){
			conf.icon_ID = sc["icon_ID"];
		}
		if(!string.IsNullOrEmpty(sc["Effect_ID"])){
			conf.Effect_ID = sc["Effect_ID"];
		}
		// The Isshow check comes after all parsing, so a hidden row is still parsed in full; Trim
		// is called on the cell directly, so its value must not be null, and " 0 " also counts as
		// hidden.
		if( sc["Isshow"].Trim() == "0" ) {
			return null;
		}
		return conf;
	}
}

public class RoleTitleConfig
{
	public int id;
	public string name;
	public string description;
	public int Quality;
	public int ExpiryDate_type;
	public int ExpiryDate_num;
	public int Activation_type;
	public int param1;
	public int param2;
	public int param3;
	public int Property1;
	public int Value1;
	public int Property2;
	public int Value2;
	public int Property3;
	public int Value3;
	public string icon_ID;
	public string Effect_ID;
	/// <summary>
	/// isHave is not set while loading, so every title starts with it false.
	/// </summary>
	public bool isHave;
}
