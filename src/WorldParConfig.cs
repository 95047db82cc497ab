/*
 * Loads the WorldPar_mobile table into WorldParConfig rows keyed by ParID and returns them by
 * numeric id, or by an enum value cast to uint. The manager has a private constructor; Instance()
 * creates it and runs Init, which reads the CSV once. A lookup for an absent id returns null.
 */
using UnityEngine;


//------------------------------------------------------
using System.Collections.Generic;

//------------------------------------------------------
public class WorldParConfig
{
    public uint parId { get; set; }
    public string parDesc { get; set; }
    public uint parValue { get; set; }
}

//------------------------------------------------------
public class WorldParConfigManager  
{
    /// <summary>
    /// ParID values of the opening levels and times that the notifications read.
    /// </summary>
    public enum E_WorldParConfig
    {
        E_WORLD_QUALIFY_OPEN_LEVEL = 1,
        E_WORLD_UNION_OPEN_LEVEL = 2,
        E_WORLD_WORLDBOSS_OPEN_LEVEL = 3,
        E_WORLD_TOWER_OPEN_LEVEL = 4,
        E_WORLD_EQUIPCAST_OPEN_LEVEL = 5,
        E_WORLD_MAYA_MONSTER_OPEN_LEVEL = 6,
        E_WORLD_GEM_OPEN_LEVEL = 7,
        E_WORLD_OPEN_SKILLPOINT5 = 8,
        E_WORLD_PET_OPEN_LEVEL = 9,
        E_WORLD_MAYA_DAILY_OPEN_TIME1 = 10,
        E_WORLD_MAYA_DAILY_OPEN_TIME2 = 11,
        E_WORLD_MAYA_DAILY_OPEN_TIME3 = 12,
        E_WORLD_MAYA_DAILY_OPEN_TIME4 = 13,
        E_WORLD_ABYSS_OPEN_LEVEL = 14,
        E_WORLD_ACHIEVEMENT_OPEN_LEVEL = 15,
        E_WORLD_BLOOD_CASTLE_OPEN_LEVEL = 16,
        E_WORLD_DEVIL_SQUARE_OPEN_LEVEL = 17,
        E_WORLD_EQUIP_COPY_OPEN_LEVEL = 18,
        E_WORLD_GOLDTREE_OPEN_LEVEL = 19,
    }

    public const string CONFIG_NAME = "WorldPar_mobile";

    /// <summary>
    /// Null until initCSVConfig runs from Instance(); keyed by the parsed ParID.
    /// </summary>
    Dictionary<uint, WorldParConfig> m_CSVConfigs;

    WorldParConfigManager()
    {

    }

    private static WorldParConfigManager ms_Instance = null;
    public static WorldParConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new WorldParConfigManager();
            ms_Instance.Init();
        }

        return ms_Instance;
    }

    void Init()
    {
        initCSVConfig();
    }

    void initCSVConfig()
    {
        SingleContent[] scs = null;
        scs = CSVHelper.ReadConfigFromCSV(CONFIG_NAME, true);

        if (m_CSVConfigs == null)
        {
            m_CSVConfigs = new Dictionary<uint, WorldParConfig>();
        }

        foreach (SingleContent sc in scs)
        {
            // No blank check on the key: an empty or non-integer ParID throws, and a repeated
            // ParID overwrites, so the last row wins.
            uint id = uint.Parse(sc["ParID"]);
            m_CSVConfigs[id] = AnalyzeParConfig(sc);
        }
    }

    public WorldParConfig getParConfig(uint parId)
    {
        WorldParConfig config = null;

        if (m_CSVConfigs.TryGetValue(parId, out config))
        {
            return config;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Casts the E_WORLD_PAR value to uint and calls the uint overload, so the enum's numbers must
    /// match the ParID column.
    /// </summary>
    public WorldParConfig getParConfig(E_WORLD_PAR parId)
    {
        return getParConfig((uint)parId);
    }

    /// <summary>
    /// ParDescribe is copied as text; ParContent goes through uint.Parse, which throws on negative
    /// or non-integer text, and a blank cell leaves parValue 0.
    /// </summary>
    WorldParConfig AnalyzeParConfig(SingleContent sc)
    {
        WorldParConfig wpConf = new WorldParConfig();

        if (!string.IsNullOrEmpty(sc["ParID"]))
        {
            wpConf.parId = uint.Parse(sc["ParID"]);
        }

        if (!string.IsNullOrEmpty(sc["ParDescribe"]))
        {
            wpConf.parDesc = sc["ParDescribe"];
        }

        if (!string.IsNullOrEmpty(sc["ParContent"]))
        {
            wpConf.parValue = uint.Parse( sc["ParContent"]);
        }

        return wpConf;
    }
}
