/*
 * Builds a lookup from role ID to display settings by reading every row of the roleDisplay_mobile
 * table once, the first time Instance() is called, and serves those settings through
 * GetDisplayConfigFromCSV. InitConfig walks the rows, takes each row's roleID as the key and hands
 * the row to AnalyzeConfig, which turns the text cells into a RoleDisplayConfig. If two rows share
 * a roleID, the later row overwrites the earlier one.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleDisplayConfigManager
{
	private const string PATH = "roleDisplay_mobile";
	
	private static RoleDisplayConfigManager ms_Instance = null;
	
	private Dictionary<int , RoleDisplayConfig> m_Configs = null;
	
	/// <summary>
	/// Creates the shared instance and loads the table in the same step, so callers who go through
	/// here get a filled dictionary.
	/// </summary>
	public static RoleDisplayConfigManager Instance(){
		if(ms_Instance == null){
			ms_Instance = new RoleDisplayConfigManager();
			ms_Instance.InitCSVConfig();
		}
		
		return ms_Instance;
	}
	
	public RoleDisplayConfigManager(){
		
	}
	
	public void InitCSVConfig(){
		InitConfig();
	}
	
	/// <summary>
	/// Returns null for an ID with no row; the dictionary exists only after InitCSVConfig has run.
	/// </summary>
	public RoleDisplayConfig GetDisplayConfigFromCSV(int actorID){
		RoleDisplayConfig config = null;
		if(m_Configs.TryGetValue(actorID , out config)){
			return config;
		}
		return null;
	}
	
	private void InitConfig(){
		if(m_Configs == null){
			m_Configs = new Dictionary<int , RoleDisplayConfig>();
		}
		
		SingleContent[] contentlist = CSVHelper.ReadConfigFromCSV(PATH , true);
		for(int i=0;i<contentlist.Length ; i ++){
			SingleContent sc = contentlist[i];
			// roleID must be a parsable integer in every row; an empty or bad cell makes int.Parse
			// throw and stops the remaining rows from loading.
			int roleID = int.Parse(sc["roleID"]);
			m_Configs[roleID] = AnalyzeConfig(sc);
		}
	}
	
	
	private RoleDisplayConfig AnalyzeConfig(SingleContent sc){
		RoleDisplayConfig roleConfig = new RoleDisplayConfig();
		if(!string.IsNullOrEmpty(sc["roleID"])){
			roleConfig.roleID = int.Parse(sc["roleID"]);
		}
		// The position cell must split into at least three numbers, read as x, y, z; an empty cell
		// leaves position at its default of Vector3.zero.
		if(!string.IsNullOrEmpty(sc["position"])){
			string[] positioncolums = CSVHelper.ConvertToArrayData(sc["position"]);
			float[] posvalues = CSVHelper.ArrayDataConvertToFloat(positioncolums);
			roleConfig.position = new Vector3(posvalues[0] , posvalues[1] , posvalues[2]);
		}
		if(!string.IsNullOrEmpty(sc["weaponID"])){
			roleConfig.weaponID = int.Parse(sc["weaponID"]);
		}
		if(!string.IsNullOrEmpty(sc["weaponLevel"])){
			roleConfig.weaponLevel = int.Parse(sc["weaponLevel"]);
		}
		if(!string.IsNullOrEmpty(sc["headID"])){
			roleConfig.headID = int.Parse(sc["headID"]);
		}
		if(!string.IsNullOrEmpty(sc["headLevel"])){
			roleConfig.headLevel = int.Parse(sc["headLevel"]);
		}
		if(!string.IsNullOrEmpty(sc["clothID"])){
			roleConfig.clothID = int.Parse(sc["clothID"]);
		}
		if(!string.IsNullOrEmpty(sc["clothLevel"])){
			roleConfig.clothLevel = int.Parse(sc["clothLevel"]);
		}
		if(!string.IsNullOrEmpty(sc["shoesID"])){
			roleConfig.shoesID = int.Parse(sc["shoesID"]);
		}
		if(!string.IsNullOrEmpty(sc["shoesLevel"])){
			roleConfig.shoesLevel = int.Parse(sc["shoesLevel"]);
		}
		if(!string.IsNullOrEmpty(sc["glovesID"])){
			roleConfig.glovesID = int.Parse(sc["glovesID"]);
		}
		if(!string.IsNullOrEmpty(sc["glovesLevel"])){
			roleConfig.glovesLevel = int.Parse(sc["glovesLevel"]);
		}
		if(!string.IsNullOrEmpty(sc["wingID"])){
			roleConfig.wingID = int.Parse(sc["wingID"]);
		}
		if(!string.IsNullOrEmpty(sc["showAnims"])){
			roleConfig.showAnims = CSVHelper.ConvertToArrayData(sc["showAnims"]);
		}
		if(!string.IsNullOrEmpty(sc["idleAnim"])){
			roleConfig.idleAnim =sc["idleAnim"];
		}
		if(!string.IsNullOrEmpty(sc["showVoices"])){
			roleConfig.showVoices =  CSVHelper.ConvertToArrayData(sc["showVoices"]);
		}
		if(!string.IsNullOrEmpty(sc["showVFX"])){
			roleConfig.showVFX = CSVHelper.ConvertToArrayData(sc["showVFX"]);
		}
		// The list has two slots; a slot whose preload cell is empty stays null, otherwise it
		// holds the asset folder path with the cell text appended.
		roleConfig.preloadAssetbundleList = new string[2];
		if(!string.IsNullOrEmpty(sc["preload_assetbundle1"])){
			roleConfig.preloadAssetbundleList[0] = AssetBundleHelper.getAssetFolderPath()+ sc["preload_assetbundle1"];
		}
		if(!string.IsNullOrEmpty(sc["preload_assetbundle2"])){
			roleConfig.preloadAssetbundleList[1] = AssetBundleHelper.getAssetFolderPath()+ sc["preload_assetbundle2"];
		}			
		return roleConfig;
	}
}
