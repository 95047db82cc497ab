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
    /// Same CSV file as WorldParamConfig; this class keys by uint, that one by int.
    /// </summary>
    public const string CONFIG_NAME = "WorldPar_mobile";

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
            // ParID is parsed unguarded, so a blank id throws; a duplicate id keeps the last row.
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
    /// Convenience overload; the enum's numeric value must equal the ParID column.
    /// </summary>
    public WorldParConfig getParConfig(E_WORLD_PAR parId)
    {
        return getParConfig((uint)parId);
    }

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
            // uint.Parse rejects negative parameter values, while WorldParamConfig reads the same
            // column as int.
            wpConf.parValue = uint.Parse( sc["ParContent"]);
        }

        return wpConf;
    }
}
