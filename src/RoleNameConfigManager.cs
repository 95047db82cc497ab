/*
 * Loads first-name and last-name columns from Name_mobile into a list of rows when Instance() is
 * first called, then builds random names by drawing rows independently for the first and last
 * parts. A row may fill only some columns, so the generators redraw until both parts are non-empty
 * and join them with a dot. GC_Collect drops the loaded rows and the shared instance, so the next
 * Instance() call reloads the table.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleNameConfig
{
	public string FemaleName { get; set; }
	public string MaleName { get; set; }
	public string LastName { get; set; }
}

public class RoleNameConfigManager 
{
	private const string CSV_PATH = "Name_mobile";
	static RoleNameConfigManager _Instance;
	private List<RoleNameConfig> _datas;

	public RoleNameConfigManager()
	{
	}

	public static RoleNameConfigManager Instance()
	{
		if( _Instance == null ) {
			_Instance = new RoleNameConfigManager();
			_Instance.InitCSVCofig();
		}
		return _Instance;
	}

	private void InitCSVCofig()
	{
		if( _datas == null ) {
			_datas = new List<RoleNameConfig>();
		}

		SingleContent[] data = CSVHelper.ReadConfigFromCSV( CSV_PATH, true );
		// AnalyzeConfig never returns null, so every row is added, including rows whose name cells
		// are all empty.
		foreach( SingleContent e in data ) {
			RoleNameConfig config = AnalyzeConfig( e );
			if( config != null )
				_datas.Add( config );
		}
	}

	private RoleNameConfig AnalyzeConfig(SingleContent sc){
		RoleNameConfig roleConfig = new RoleNameConfig();
		if(!string.IsNullOrEmpty(sc["FemaleFirstName"])){
			roleConfig.FemaleName = sc["FemaleFirstName"];
		}
		if(!string.IsNullOrEmpty(sc["MaleFirstName"])){
			roleConfig.MaleName = sc["MaleFirstName"];
		}
		if(!string.IsNullOrEmpty(sc["LastName"])){
			roleConfig.LastName = sc["LastName"];
		}
		return roleConfig;
	}

	public string GetFemaleNameByRandom()
	{
		if( _datas == null ) {
			return string.Empty;
		}

		string firstName = string.Empty;
		string lastName = string.Empty;
		// Each part is redrawn only while it is still empty, so a part found on one pass is kept;
		// for example, drawing a row with only LastName set keeps that last name and retries just
		// the first name.
		while( true ) {
			if( string.IsNullOrEmpty( firstName ) ) {
				firstName = _datas[ Random.Range( 0, _datas.Count ) ].FemaleName;
			}
			if( string.IsNullOrEmpty( lastName ) ) {
				lastName = _datas[ Random.Range( 0, _datas.Count ) ].LastName;
			}
			if( !string.IsNullOrEmpty( firstName ) && !string.IsNullOrEmpty( lastName ) ) {
				break;
			}
		}

		return firstName + "." + lastName;
	}

	public string GetMaleNameByRandom()
	{
		if( _datas == null ) {
			return string.Empty;
		}

		string firstName = string.Empty;
		string lastName = string.Empty;
		while( true ) {
			if( string.IsNullOrEmpty( firstName ) ) {
				firstName = _datas[ Random.Range( 0, _datas.Count ) ].MaleName;
			}
			if( string.IsNullOrEmpty( lastName ) ) {
				lastName = _datas[ Random.Range( 0, _datas.Count ) ].LastName;
			}
			if( !string.IsNullOrEmpty( firstName ) && !string.IsNullOrEmpty( lastName ) ) {
				break;
			}
		}
		return firstName + "." + lastName;
	}

	public void GC_Collect()
	{
		if( _datas != null ) {
			_datas.Clear();
			System.GC.Collect();
			_Instance = null;
		}
	}
}
