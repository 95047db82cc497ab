/*
 * Builds two lookup tables on the first Instance call. The first maps a scene folder name to a
 * de-duplicated list of monster prefab names, read from SceneMonsterIDSpawn. The second maps an
 * escort level ID to monster IDs, read from EscortMonster. Scene rows without a prefab name take
 * it from the monster's actor config. Each resolved actor config ID is passed, with that scene's
 * list, to SummonMonsterConfigManager.appendPrefab.
 */
using System;
using System.Collections.Generic;


public class MonsterSpawnConfigManager
{    
    private const string CONFIG_NAME = "SceneMonsterIDSpawn";
    private const string ESCORT_CONFIG_NAME = "EscortMonster";
    private Dictionary<string, List<string>> m_dict;
    private Dictionary<int,int[]> m_levelMonsterDict;
    private string[] m_escortPrefabList;

    #region 实例化系统

	private MonsterSpawnConfigManager()
	{
    }
	
	/// <summary>
	/// 单例
	/// </summary>
	private static MonsterSpawnConfigManager ms_Instance = null;
	public static MonsterSpawnConfigManager Instance()
	{
		if (ms_Instance == null)
		{
			ms_Instance = new MonsterSpawnConfigManager();
			ms_Instance.InitCSVConfig();
            ms_Instance.InitEscortMonsterCSV();
		}
		
		return ms_Instance;
	}

    #endregion

    private void InitCSVConfig()
    {
        SingleContent[] scs = CSVHelper.ReadConfigFromCSV(CONFIG_NAME);
        m_dict = new Dictionary<string, List<string>>();

        SummonMonsterConfigManager.Instance();
        int monsterActorCfgId = 0;

        List<string> prefabList;
        foreach (SingleContent sc in scs)
        {
            string sceneName = sc["scene"];
            string prefabName = sc["prefab"];

            // An empty or non-numeric id cell throws and stops the load.
            int monsterID = int.Parse(sc["id"]);
            MonsterConfig monsterConfig = MonsterConfigManager.Instance().GetMonsterConfigFromCSV(monsterID);
            if(monsterConfig != null)
            {
                monsterActorCfgId = monsterConfig.ActorCfgID;
            }

            // With no prefab cell, the name is resolved from MonsterConfig through ActorConfig to
            // the prefab. A row that has neither a prefab nor a known monster ID is skipped.
            if (string.IsNullOrEmpty(prefabName))
            {
                if (monsterConfig == null)
                {
                    continue;
                }
                ActorConfig activeconfig = ActorConfigManager.Instance().GetActorConfigFromCSV(monsterConfig.ActorCfgID);
                prefabName = AssetBundleHelper.getMonsterPrefabRawName(activeconfig.Prefab);                                
            }

            if (!m_dict.ContainsKey(sceneName))
            {
                prefabList = new List<string>();
                m_dict.Add(sceneName,prefabList);
            }
            else
            {
                prefabList = m_dict[sceneName];
            }

            // Contains keeps each prefab name once per scene, even when many rows name it.
            if (!prefabList.Contains(prefabName))
            {
                prefabList.Add(prefabName);
            }

            // The actor ID is set only when the monster exists and is reset after use, so one
            // row's actor ID never carries into the next row. Example: id 101 with ActorCfgID 7
            // sends "7" together with this scene's list.
            if (monsterActorCfgId != 0)
            {
                SummonMonsterConfigManager.Instance().appendPrefab(monsterActorCfgId.ToString(), prefabList, false);
                monsterActorCfgId = 0;
            }


        }
    }

    public List<string> getPrefabList(string designWorks)
    {
        // The key is the folder that holds the file. "Scenes/Forest/level" gives lastSlashPos 13
        // and dirPos 6, so the result is "Forest". "Forest/level" gives dirPos -1, so it also
        // yields "Forest". A path needs at least one slash.
        int lastSlashPos = designWorks.LastIndexOf("/");
        int dirPos = designWorks.LastIndexOf("/", lastSlashPos - 1);
        string folderName = designWorks.Substring(dirPos + 1, lastSlashPos - dirPos - 1);

        List<string> retList = null;
        if (m_dict.ContainsKey(folderName))
        {
            retList = m_dict[folderName];
        }

        // Returns the stored list itself, or null for an unknown folder.
        return retList;
    }

    private void InitEscortMonsterCSV()
    {
        SingleContent[] scs = CSVHelper.ReadConfigFromCSV(ESCORT_CONFIG_NAME);
        m_levelMonsterDict = new Dictionary<int, int[]>();

        SummonMonsterConfigManager.Instance();

        int i = 0;
        int level_id = 0;
        List<int> tmpMonsterIDList = new List<int>();

        foreach (SingleContent sc in scs)
        {
            int monster_id = int.Parse(sc["MonsterID"].ToString());
            int config_level_id = int.Parse(sc["LevelID"].ToString());

            // Rows are grouped by runs of equal LevelID. For example, LevelIDs 1,1,2 with monsters
            // 10,11,20 give level 1 the array [10,11] here and level 2 the array [20] after the
            // loop. A level that appears again later overwrites its earlier group. LevelID 0
            // counts as no group yet, so its rows join the next group.
            if (level_id != 0 && level_id != config_level_id)
            {
                m_levelMonsterDict[level_id] = tmpMonsterIDList.ToArray();                       

                tmpMonsterIDList.Clear();              
            }

            tmpMonsterIDList.Add(monster_id);
            level_id = config_level_id;

            i++;
        }

        // The final run is stored only if its level has no entry yet. With no rows at all, this
        // stores an empty array under level 0.
        if(!m_levelMonsterDict.ContainsKey(level_id))
        {
            m_levelMonsterDict[level_id] = tmpMonsterIDList.ToArray();
        }
    }

    public int[] getEscortMonsterList(int levelId)
    {
        int[] retArray = null;
        // Gives null for an unknown level; otherwise it returns the stored array itself.
        if (m_levelMonsterDict.TryGetValue(levelId, out retArray))
        {
            return retArray;
        }
        else
        {
            return null;
        }
    }
}
