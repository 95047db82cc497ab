/*
 * Loads two CSV tables into memory and serves lookups over them. The name-and-award table becomes
 * a list of WorldMapNameConfig rows in file order. The map table becomes a dictionary of
 * WorldMapConfig keyed by its ID column. Both loads run in the WorldMapConfigManager constructor,
 * which Instance() calls lazily on first use, and each row parser copies a column only when its
 * text is non-empty, so a blank cell leaves 0, null or a zero vector. A separate preload manager
 * reads a third table into lists of asset paths grouped by consecutive id.
 */
using UnityEngine;
using System.Collections.Generic;


//------------------------------------------------------
public class WorldMapNameConfig
{
    public int ID { get; set; }
    public string Name { get; set; }
	public string AtlasName { get; set; }		// icon全名
    public string SpriteName { get; set; }		// icon后缀名

    /// <summary>
    /// Reward tier one; the second and three tiers below repeat the same nine fields, each filled
    /// from its own CSV column.
    /// </summary>
    public int firstRewardStar { get; set; }
    public int firstRewardID { get; set; }
    public int firstblessingamount { get; set; }
    public int firstSoulID { get; set; }
    public int firstsoulamount { get; set; }
    public int firstPetdanID { get; set; }
    public int firstpetdanamount { get; set; }
    public int firstGembagID { get; set; }
    public int firstgemamount { get; set; }

    public int secondRewardStar { get; set; }
    public int secondRewardID { get; set; }
    public int secondblessingamount { get; set; }
    public int secondSoulID { get; set; }
    public int secondsoulamount { get; set; }
    public int secondPetdanID { get; set; }
    public int secondpetdanamount { get; set; }
    public int secondGembagID { get; set; }
    public int secondgemamount { get; set; }

    public int threeRewardStar { get; set; }
    public int threeRewardID { get; set; }
    public int threeblessingamount { get; set; }
    public int threeSoulID { get; set; }
    public int threesoulamount { get; set; }
    public int threePetdanID { get; set; }
    public int threepetdanamount { get; set; }
    public int threeGembagID { get; set; }
    public int threegemamount { get; set; }

    public string lastBossAtlas { get; set; }
    /// <summary>
    /// Filled from the LastBossSprite column.
    /// </summary>
    public string lastBossPrefix { get; set; }
    /// <summary>
    /// Zero vector unless LastBossSize is given; CSVHelper turns the text into array data and then
    /// into a Vector2.
    /// </summary>
    public Vector2 lastBossSize { get; set; }
    /// <summary>
    /// Read from the CSV column spelled Diffculty; WorldMapConfig rows use a separate Difficulty
    /// column.
    /// </summary>
    public int diffculty { get; set; }
}

//------------------------------------------------------
public class WorldMapConfigManager
{
	//章节
    const string CSV_PATH = "worldMap_mobile";
	//关卡
    const string CSV_NAME_PATH = "worldMap_Name_Award_mobile";

    /// <summary>
    /// Created by the first Instance() call, whose constructor reads both CSV files before
    /// returning.
    /// </summary>
    static WorldMapConfigManager m_instance;

    Dictionary<int, WorldMapConfig> m_worldMapConfigs;

    List<WorldMapNameConfig> m_worldMapNameConfigs;

    /// <summary>
    /// Public, so any instance made here reads both files again into its own collections, apart
    /// from the one Instance() returns.
    /// </summary>
    public WorldMapConfigManager()
    {
        InitCSVCofig();
    }

    public static WorldMapConfigManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new WorldMapConfigManager();
        }

        return m_instance;
    }

    /// <summary>
    /// Both accessors and GetWorldMapConfigs hand out the live collections, so a caller's edits
    /// change what later lookups see.
    /// </summary>
    public Dictionary<int, WorldMapConfig> WorldMapConfigs
    {
        get { return m_worldMapConfigs; }
    }

    public List<WorldMapNameConfig> WorldMapNameConfigs
    {
        get { return m_worldMapNameConfigs;}
    }

    //读取配置文件
    void InitCSVCofig()
    {
        if (m_worldMapNameConfigs == null)
        {
            m_worldMapNameConfigs = new List<WorldMapNameConfig>();
        }

        // Name rows are appended without deduplication, so GetWorldMapNameConfig returns the first
        // row that carries a given ID.
        SingleContent[] scs = CSVHelper.ReadConfigFromCSV(CSV_NAME_PATH, true);
        foreach( SingleContent sc in scs)
        {
            m_worldMapNameConfigs.Add(AnalyzeNameConfig(sc));
        }

        if ( m_worldMapConfigs== null)
        {
            m_worldMapConfigs = new Dictionary<int, WorldMapConfig>();
        }

        SingleContent[] scs1 = CSVHelper.ReadConfigFromCSV(CSV_PATH, true);
        foreach (SingleContent sc in scs1)
        {
            // The key parse has no blank check: an empty or non-integer ID makes int.Parse throw
            // out of the constructor. A repeated ID overwrites the earlier row, so the last one in
            // the file wins.
            int key = int.Parse( sc["ID"] );
            m_worldMapConfigs[key] = AnalyzeConfig(sc);
        }
    }

    /// <summary>
    /// For numeric fields, a non-empty value that is not an integer makes int.Parse throw.
    /// </summary>
    WorldMapNameConfig AnalyzeNameConfig(SingleContent sc)
    {
        WorldMapNameConfig wmConf = new WorldMapNameConfig();

        if (!string.IsNullOrEmpty(sc["ID"]))
        {
            wmConf.ID = int.Parse(sc["ID"]);
        }

        if (!string.IsNullOrEmpty(sc["Name"]))
        {
            wmConf.Name = sc["Name"];
        }

        if (!string.IsNullOrEmpty(sc["MapAtlas"]))
        {
            wmConf.AtlasName = sc["MapAtlas"];
        }

        if (!string.IsNullOrEmpty(sc["MapSprite"]))
        {
            wmConf.SpriteName = sc["MapSprite"];
        }

        // Each tier's columns come as star, reward ID and blessing amount, then three ID/amount
        // pairs.
        if (!string.IsNullOrEmpty(sc["FirstRewardStar"]))
        {
            wmConf.firstRewardStar = int.Parse(sc["FirstRewardStar"]);
        }

        if (!string.IsNullOrEmpty(sc["FirstRewardID"]))
        {
            wmConf.firstRewardID = int.Parse(sc["FirstRewardID"]);
        }

        if (!string.IsNullOrEmpty(sc["Firstblessingamount"]))
        {
            wmConf.firstblessingamount = int.Parse(sc["Firstblessingamount"]);
        }
        if (!string.IsNullOrEmpty(sc["FirstSoulID"]))
        {
            wmConf.firstSoulID = int.Parse(sc["FirstSoulID"]);
        }

        if (!string.IsNullOrEmpty(sc["Firstsoulamount"]))
        {
            wmConf.firstsoulamount = int.Parse(sc["Firstsoulamount"]);
        }

        if (!string.IsNullOrEmpty(sc["FirstPetdanID"]))
        {
            wmConf.firstPetdanID = int.Parse(sc["FirstPetdanID"]);
        }

        if (!string.IsNullOrEmpty(sc["Firstpetdanamount"]))
        {
            wmConf.firstpetdanamount = int.Parse(sc["Firstpetdanamount"]);
        }

        if (!string.IsNullOrEmpty(sc["FirstGembagID"]))
        {
            wmConf.firstGembagID = int.Parse(sc["FirstGembagID"]);
        }

        if (!string.IsNullOrEmpty(sc["Firstgemamount"]))
        {
            wmConf.firstgemamount = int.Parse(sc["Firstgemamount"]);
        }

        if (!string.IsNullOrEmpty(sc["SecondRewardStar"]))
        {
            wmConf.secondRewardStar = int.Parse(sc["SecondRewardStar"]);
        }

        if (!string.IsNullOrEmpty(sc["SecondRewardID"]))
        {
            wmConf.secondRewardID = int.Parse(sc["SecondRewardID"]);
        }

        if (!string.IsNullOrEmpty(sc["Secondblessingamount"]))
        {
            wmConf.secondblessingamount = int.Parse(sc["Secondblessingamount"]);
        }

        if (!string.IsNullOrEmpty(sc["SecondSoulID"]))
        {
            wmConf.secondSoulID = int.Parse(sc["SecondSoulID"]);
        }

        if (!string.IsNullOrEmpty(sc["Secondsoulamount"]))
        {
            wmConf.secondsoulamount = int.Parse(sc["Secondsoulamount"]);
        }

        if (!string.IsNullOrEmpty(sc["SecondPetdanID"]))
        {
            wmConf.secondPetdanID = int.Parse(sc["SecondPetdanID"]);
        }

        if (!string.IsNullOrEmpty(sc["Secondpetdanamount"]))
        {
            wmConf.secondpetdanamount = int.Parse(sc["Secondpetdanamount"]);
        }

        if (!string.IsNullOrEmpty(sc["SecondGembagID"]))
        {
            wmConf.secondGembagID = int.Parse(sc["SecondGembagID"]);
        }

        if (!string.IsNullOrEmpty(sc["Secondgemamount"]))
        {
            wmConf.secondgemamount = int.Parse(sc["Secondgemamount"]);
        }

        if (!string.IsNullOrEmpty(sc["ThreeRewardStar"]))
        {
            wmConf.threeRewardStar = int.Parse(sc["ThreeRewardStar"]);
        }

        if (!string.IsNullOrEmpty(sc["ThreeRewardID"]))
        {
            wmConf.threeRewardID = int.Parse(sc["ThreeRewardID"]);
        }

        if (!string.IsNullOrEmpty(sc["Threeblessingamount"]))
        {
            wmConf.threeblessingamount = int.Parse(sc["Threeblessingamount"]);
        }

        if (!string.IsNullOrEmpty(sc["ThreeSoulID"]))
        {
            wmConf.threeSoulID = int.Parse(sc["ThreeSoulID"]);
        }

        if (!string.IsNullOrEmpty(sc["Threesoulamount"]))
        {
            wmConf.threesoulamount = int.Parse(sc["Threesoulamount"]);
        }

        if (!string.IsNullOrEmpty(sc["ThreePetdanID"]))
        {
            wmConf.threePetdanID = int.Parse(sc["ThreePetdanID"]);
        }

        if (!string.IsNullOrEmpty(sc["Threepetdanamount"]))
        {
            wmConf.threepetdanamount = int.Parse(sc["Threepetdanamount"]);
        }

        if (!string.IsNullOrEmpty(sc["ThreeGembagID"]))
        {
            wmConf.threeGembagID = int.Parse(sc["ThreeGembagID"]);
        }

        if (!string.IsNullOrEmpty(sc["Threegemamount"]))
        {
            wmConf.threegemamount = int.Parse(sc["Threegemamount"]);
        }

        if (!string.IsNullOrEmpty(sc["LastBossAtlas"]))
        {
            wmConf.lastBossAtlas = sc["LastBossAtlas"];
        }

        if (!string.IsNullOrEmpty(sc["LastBossSprite"]))
        {
            wmConf.lastBossPrefix = sc["LastBossSprite"];
        }

        if (!string.IsNullOrEmpty(sc["LastBossSize"]))
        {
            wmConf.lastBossSize = CSVHelper.ArrayDataConvertToVector2(CSVHelper.ConvertToArrayData(sc["LastBossSize"]));
        }

        if (!string.IsNullOrEmpty(sc["Diffculty"]))
        {
            wmConf.diffculty = int.Parse(sc["Diffculty"]);
        }
        return wmConf;
    }

    /// <summary>
    /// Same blank-means-default rule; the row's ID field and its dictionary key both come from the
    /// ID column.
    /// </summary>
    WorldMapConfig AnalyzeConfig(SingleContent sc)
    {
        WorldMapConfig wmConf = new WorldMapConfig();

        if (!string.IsNullOrEmpty(sc["ID"]))
        {
            wmConf.ID = int.Parse(sc["ID"]);
        }


        if (!string.IsNullOrEmpty(sc["Name"]))
        {
            wmConf.Name = sc["Name"];
        }

        if (!string.IsNullOrEmpty(sc["Explain"]))
        {
            wmConf.Explain = sc["Explain"];
        }

        if (!string.IsNullOrEmpty(sc["IconAtlas"]))
        {
            wmConf.IconAtlas = sc["IconAtlas"];
        }

        if (!string.IsNullOrEmpty(sc["IconName"]))
        {
            wmConf.IconName = sc["IconName"];
        }

        if (!string.IsNullOrEmpty(sc["OpenIconPos"]))
        {
            // OpenIconPos becomes a Vector2, while IconPosition and OpenColor below become
            // Vector3.
            wmConf.OpenIconPos = CSVHelper.ArrayDataConvertToVector2(CSVHelper.ConvertToArrayData(sc["OpenIconPos"]));
        }

        if (!string.IsNullOrEmpty(sc["LockIconName"]))
        {
            wmConf.LockIconName = sc["LockIconName"];
        }

        if (!string.IsNullOrEmpty(sc["IconPosition"]))
        {
            wmConf.IconPosition = CSVHelper.ArrayDataConvertToVector3(CSVHelper.ConvertToArrayData(sc["IconPosition"]));
        }

        if (!string.IsNullOrEmpty(sc["Difficulty"]))
        {
            wmConf.Difficulty = int.Parse(sc["Difficulty"]);
        }

        if (!string.IsNullOrEmpty(sc["PreID"]))
        {
            wmConf.PreID = int.Parse(sc["PreID"]);
        }

        if (!string.IsNullOrEmpty(sc["OpenCondition"]))
        {
            // The enum cast accepts any integer, including values with no named member of
            // E_WorldMap_OpenCondition.
            wmConf.OpenCondition = (E_WorldMap_OpenCondition)int.Parse(sc["OpenCondition"]);
        }

        if (!string.IsNullOrEmpty(sc["ConditionValue"]))
        {
            wmConf.ConditionValue = int.Parse(sc["ConditionValue"]);
        }

        if (!string.IsNullOrEmpty(sc["BigWorldID"]))
        {
            wmConf.BigWorldID = int.Parse(sc["BigWorldID"]);
        }

        if (!string.IsNullOrEmpty(sc["ActionPointCost"]))
        {
            wmConf.ActionPointCost = int.Parse(sc["ActionPointCost"]);
        }

        if (!string.IsNullOrEmpty(sc["LevelID"]))
        {
            wmConf.LevelID = int.Parse(sc["LevelID"]);
        }

        if(!string.IsNullOrEmpty(sc["Level_degree"]))
        {
            wmConf.Level_degree = int.Parse(sc["Level_degree"]);
        }

        if (!string.IsNullOrEmpty(sc["Level_Lv"]))
        {
            wmConf.Level_Lv = int.Parse(sc["Level_Lv"]);
        }

        if (!string.IsNullOrEmpty(sc["RecommendForce"]))
        {
            wmConf.RecommendForce = int.Parse(sc["RecommendForce"]);
        }

        if (!string.IsNullOrEmpty(sc["DropItems"]))
        {
            wmConf.DropItems = CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["DropItems"]));
        }

        if (!string.IsNullOrEmpty(sc["OpenColor"]))
        {
            wmConf.OpenColor = CSVHelper.ArrayDataConvertToVector3(CSVHelper.ConvertToArrayData(sc["OpenColor"]));
        }

        if (!string.IsNullOrEmpty(sc["flagID"]))
        {
            // uint.Parse here and for ChallengeNumForMulCopy throws on negative or non-integer
            // text.
            wmConf.flagID = uint.Parse( sc["flagID"] );
        }

        if (!string.IsNullOrEmpty(sc["ChallengeNumForMulCopy"]))
        {
            wmConf.ChallengeNumForMulCopy = uint.Parse(sc["ChallengeNumForMulCopy"]);
        }

        if (!string.IsNullOrEmpty(sc["SweepLimitToday"]))
        {
            wmConf.SweepLimitToday = int.Parse(sc["SweepLimitToday"]);
        }

        return wmConf;
    }

    /// <summary>
    /// Scans every map row, because the dictionary is keyed by ID, not LevelID. Several rows may
    /// share a LevelID, and all of them come back in dictionary enumeration order. Returns null,
    /// not an empty array, when nothing matches.
    /// </summary>
    public WorldMapConfig[] FindWorldMapCfgByLevelID(int iLevelID)
    {
        List<WorldMapConfig> list = new List<WorldMapConfig>();

        foreach (WorldMapConfig wMap in m_worldMapConfigs.Values)
        {
            if (wMap.LevelID == iLevelID)
            {
                list.Add(wMap);
            }
        }
        if (list.Count == 0)
        {
            return null;
        }
        return list.ToArray();
    }

    /// <summary>
    /// 得到全部的世界地图配置
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, WorldMapConfig> GetWorldMapConfigs()
    {
        return m_worldMapConfigs;
    }

    /// <summary>
    /// 根据ID得到一个世界地图配置
    /// </summary>
    /// <param name="levelID">主键</param>
    /// <returns></returns>
    public WorldMapConfig GetWorldMapConfig(int levelID )
    {	
        WorldMapConfig wConfig;
        if (m_worldMapConfigs.TryGetValue(levelID, out wConfig))
        {
            return wConfig;
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// One entry per name row in file order; a row whose Name was blank adds a null.
    /// </summary>
    public string[] GetMapNames()
    {
        List<string> list = new List<string>();
        foreach (var item in m_worldMapNameConfigs)
        {
            list.Add(item.Name);
        }
        return list.ToArray();
    }

    /// <summary>
    /// List.Find gives the first row with this ID, or null when none has it.
    /// </summary>
    public WorldMapNameConfig GetWorldMapNameConfig(int id)
    {
        return m_worldMapNameConfigs.Find(x => x.ID == id);
    }

}

/// <summary>
/// 副本内预加载资源配置管理器，用CSV读的方式
/// </summary>
public class WorldMapPreloadConfigManager  
{
    /// <summary>
    /// Maps a preload id to its asset paths; it stays null until InitCSVConfig runs, which only
    /// Instance() does.
    /// </summary>
    private Dictionary<int, List<string>> worldMappreloadList;
    /// <summary>
    /// An instance built here directly has no loaded dictionary, so getWorldMapPreloadList needs
    /// the one from Instance().
    /// </summary>
    public WorldMapPreloadConfigManager()
    {
    }
    private static WorldMapPreloadConfigManager ms_Instance = null;
    public static WorldMapPreloadConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new WorldMapPreloadConfigManager();
            ms_Instance.InitCSVConfig();
        }

        return ms_Instance;
    }

    /// <summary>
    /// Copies the stored list into a new array, so changing the array leaves the cached paths as
    /// they are; an unknown id gives null.
    /// </summary>
    public string[] getWorldMapPreloadList(int idx)
    {
        List<string> list = null;

        if (worldMappreloadList.TryGetValue(idx, out list) && list != null)
        {
            return list.ToArray();
        }
        else
        {
            return null;
        }
    }

    void InitCSVConfig()
    {
        SingleContent[] scs = CSVHelper.ReadConfigFromCSV("WorldMapPreloadList_mobile", true);

        // idBack holds the previous row's id; -1 means no row has been read yet.
        int idBack = -1;
        int idCur = 0;
        string urlCurStr = null;
        worldMappreloadList = new Dictionary<int, List<string>>();
        List<string> urlList = null;
        foreach (SingleContent sc in scs)
        {
            idCur = int.Parse(sc["id"]);
            // A new list starts whenever the id differs from the previous row, so rows for one id
            // must be contiguous. Ids 1,1,2 give {1:[a,b], 2:[c]}, but 1,2,1 calls Dictionary.Add
            // with key 1 twice, which throws ArgumentException.
            if (idBack == -1 || idBack != idCur)
            {
                urlList = new List<string>();
                urlList.Clear();
                worldMappreloadList.Add(idCur, urlList);
                idBack = idCur;
            }
            // urlCurStr is not reset per row: a blank url repeats the previous row's url, even
            // across ids, and a blank first url leaves it null so only the folder path is stored.
            if (!string.IsNullOrEmpty(sc["url"]))
            {
                urlCurStr = sc["url"];
            }
            // Each stored path is AssetBundleHelper's asset folder path followed by the url text.
            urlList.Add(AssetBundleHelper.getAssetFolderPath() + urlCurStr);
        }
    }
}
