/*
 * Loads the scoop-mine table once into a static dictionary keyed by BigMapID and answers lookups
 * by map ID. Instance() creates the single manager on its first call and reads the table right
 * away, so GetMineConfig only has data once Instance() has run. InitCSVCofig turns each CSV row
 * into a ScoopMineConfig through initConfig and adds it. Each row has per-ten-minute coin and
 * experience rates and three drop item slots (ID, count, chance), all read as plain integers.
 */
using UnityEngine;
using System.Collections.Generic;

// 寻宝小游戏
public class ScoopMineConfigmanager
{
    const string CSV_PATH = "ScoopMineConfig_mobile";
    private static Dictionary<int, ScoopMineConfig> _datas = null;

    public ScoopMineConfigmanager()
    {
    }

    private static ScoopMineConfigmanager _Instance = null;

    /// <summary>
    /// The table is read only on the first call; later calls return the same manager without
    /// reading the file again.
    /// </summary>
    public static ScoopMineConfigmanager Instance()
    {
        if (_Instance == null)
        {
            _Instance = new ScoopMineConfigmanager();
            _Instance.InitCSVCofig();
        }

        return _Instance;
    }

    private void InitCSVCofig()
    {
        // The dictionary is static, so it is created only if it is missing, and rows are added to
        // whatever it already holds.
        if (null == _datas)
        {
            _datas = new Dictionary<int, ScoopMineConfig>();
        }

        SingleContent[] allData = CSVHelper.ReadConfigFromCSV(CSV_PATH, true);

        for (int i = 0; i < allData.Length; i++)
        {
            SingleContent sc = allData[i];
            ScoopMineConfig config = initConfig(sc);

            if (null != config)
            {
                // Dictionary.Add throws ArgumentException on a repeated BigMapID, and a row with a
                // blank BigMapID is stored under key 0.
                _datas.Add(config.BigMapID, config);
            }
        }
    }

    ScoopMineConfig initConfig(SingleContent sc)
    {
        ScoopMineConfig config = new ScoopMineConfig();

        // Every column is optional: a blank cell leaves the field at its default of 0, while a
        // non-numeric cell makes int.Parse throw and stops the whole load.
        if (!string.IsNullOrEmpty(sc["BigMapID"]))
        {
            config.BigMapID = int.Parse(sc["BigMapID"]);
        }
        if (!string.IsNullOrEmpty(sc["GetCoinPerTenMinu"]))
        {
            config.CoinPerTenMinu = int.Parse(sc["GetCoinPerTenMinu"]);
        }
        if (!string.IsNullOrEmpty(sc["GetExpPerTenMinu"]))
        {
            config.ExpPerTenMinu = int.Parse(sc["GetExpPerTenMinu"]);
        }

        if (!string.IsNullOrEmpty(sc["FallItem1_ID"]))
        {
            config.FallItem1_ID = int.Parse(sc["FallItem1_ID"]);
        }
        if (!string.IsNullOrEmpty(sc["FallItem1_Num"]))
        {
            config.FallItem1_Num = int.Parse(sc["FallItem1_Num"]);
        }
        if (!string.IsNullOrEmpty(sc["FallItem1_Per"]))
        {
            config.FallItem1_Per = int.Parse(sc["FallItem1_Per"]);
        }

        if (!string.IsNullOrEmpty(sc["FallItem2_ID"]))
        {
            config.FallItem2_ID = int.Parse(sc["FallItem2_ID"]);
        }
        if (!string.IsNullOrEmpty(sc["FallItem2_Num"]))
        {
            config.FallItem2_Num = int.Parse(sc["FallItem2_Num"]);
        }
        if (!string.IsNullOrEmpty(sc["FallItem2_Per"]))
        {
            config.FallItem2_Per = int.Parse(sc["FallItem2_Per"]);
        }

        if (!string.IsNullOrEmpty(sc["FallItem3_ID"]))
        {
            config.FallItem3_ID = int.Parse(sc["FallItem3_ID"]);
        }
        if (!string.IsNullOrEmpty(sc["FallItem3_Num"]))
        {
            config.FallItem3_Num = int.Parse(sc["FallItem3_Num"]);
        }
        if (!string.IsNullOrEmpty(sc["FallItem3_Per"]))
        {
            config.FallItem3_Per = int.Parse(sc["FallItem3_Per"]);
        }

        return config;
    }

    public ScoopMineConfig GetMineConfig(int mapid)
    {
        ScoopMineConfig config = null;
        // An unknown map ID returns null, so callers must check the result before reading its
        // fields.
        if (_datas.TryGetValue(mapid, out config))
        {
            return config;
        }

        return null;
    }
}
