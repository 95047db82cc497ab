/*
 * Loads the onlinerewards CSV into onlinerewardsConfig rows keyed by their ID column and returns a
 * row by id, or null when it is absent. Instance() creates the manager lazily and loads the table
 * once through InitCSVConfig and InitNpcConfig. Each row holds a demand time, up to three
 * item/count pairs and icon names; blank cells keep 0 or null.
 */
using UnityEngine;
using System.Collections.Generic;


//------------------------------------------------------
public class onlinerewardsConfig
{
    public int stepID { get; set; }
    public int demandTime { get; set; }
    public int itemId1 { get; set; }
    public int itemNums1 { get; set; }
    public int itemId2 { get; set; }
    public int itemNums2 { get; set; }
    public int itemId3 { get; set; }
    public int itemNums3 { get; set; }
    /// <summary>
    /// Plain fields, unlike the properties above; iocn_atlas is filled from the icon_atlas column.
    /// </summary>
    public string iocn_atlas;
    public string icon;
}

//------------------------------------------------------
public class onlinerewardsConfigManager  
{
    const string CONFIG_NAME = "onlinerewards";

    Dictionary<int, onlinerewardsConfig> m_CSVConfigs;

    private onlinerewardsConfigManager()
    {
     
    }

    private static onlinerewardsConfigManager ms_Instance = null;
    public static onlinerewardsConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new onlinerewardsConfigManager();
            ms_Instance.InitCSVConfig();
        }

        return ms_Instance;
    }

    /// <summary>
    /// Public, so it can run again: the dictionary is kept, entries with the same ID are replaced,
    /// and entries whose rows are no longer in the file stay.
    /// </summary>
    public void InitCSVConfig()
    {
        InitNpcConfig();
    }

    public onlinerewardsConfig GetRewardConfig(int id)
    {
        onlinerewardsConfig ret;
        if (m_CSVConfigs.TryGetValue(id, out ret))
        {
            return ret;
        }

        return null;
    }

    //读取配置文件
    void InitNpcConfig()
    {
        if (m_CSVConfigs == null)
        {
            m_CSVConfigs = new Dictionary<int, onlinerewardsConfig>();
        }

        SingleContent[] scs = CSVHelper.ReadConfigFromCSV(CONFIG_NAME, true);
        foreach (SingleContent sc in scs)
        {
            // No blank check on the key, so an empty or non-integer ID throws; with repeated IDs
            // the last row wins.
            int key = int.Parse(sc["ID"]);
            m_CSVConfigs[key] = AnalyzeNpcConfig(sc);
        }
    }

    onlinerewardsConfig AnalyzeNpcConfig(SingleContent sc)
    {
        onlinerewardsConfig wmConf = new onlinerewardsConfig();

        if (!string.IsNullOrEmpty(sc["ID"]))
        {
            wmConf.stepID = int.Parse(sc["ID"]);
        }

        if (!string.IsNullOrEmpty(sc["DemandTime"]))
        {
            wmConf.demandTime = int.Parse(sc["DemandTime"]);
        }

        // RewardN fills itemIdN and RewardNNum fills itemNumsN for N from 1 to 3; each is read on
        // its own, so an id can be set while its count stays 0.
        if (!string.IsNullOrEmpty(sc["Reward1"]))
        {
            wmConf.itemId1 = int.Parse(sc["Reward1"]);
        }

        if (!string.IsNullOrEmpty(sc["Reward2"]))
        {
            wmConf.itemId2 = int.Parse(sc["Reward2"]);
        }

        if (!string.IsNullOrEmpty(sc["Reward3"]))
        {
            wmConf.itemId3 = int.Parse(sc["Reward3"]);
        }

        if (!string.IsNullOrEmpty(sc["Reward1Num"]))
        {
            wmConf.itemNums1 = int.Parse(sc["Reward1Num"]);
        }

        if (!string.IsNullOrEmpty(sc["Reward2Num"]))
        {
            wmConf.itemNums2 = int.Parse(sc["Reward2Num"]);
        }

        if (!string.IsNullOrEmpty(sc["Reward3Num"]))
        {
            wmConf.itemNums3 = int.Parse(sc["Reward3Num"]);
        }

        if (!string.IsNullOrEmpty(sc["icon_atlas"]))
        {
            wmConf.iocn_atlas = sc["icon_atlas"];
        }

        if (!string.IsNullOrEmpty(sc["icon"]))
        {
            wmConf.icon = sc["icon"];
        }

        return wmConf;
    }
}
