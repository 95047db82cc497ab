/*
 * Reads the sign-in reward table into a list kept in file order, with no key and no lookup method,
 * so callers index or scan Data themselves. Instance() creates the manager once and loads the
 * rows. AnalyzeConfig parses each row into a SignSysConfig whose fields are all unsigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class SignSysConfig
{
    public SignSysConfig()
    {

    }    

  
    /// <summary>
    /// ID is stored as read; nothing here requires it to be unique or ordered.
    /// </summary>
    public uint ID { get; set; } 
    public uint rewardItemID { get; set; } 
    public uint rewardItemNum { get; set; } 
    public uint vipLevel { get; set; } 
    public uint rewardMul { get; set; } 
    public uint equipmentLevel { get; set; } 
}

public class SignSysConfigManager
{
    const string CSV_PATH = "signsysconf";
    private static SignSysConfigManager _Instance = null;

    private List<SignSysConfig> _datas;
    /// <summary>
    /// Exposes the live list. Rows that share an ID are all kept, in the order they were read.
    /// </summary>
    public List<SignSysConfig> Data{ get{return _datas;} }

    public SignSysConfigManager()
    {
    }

    public static SignSysConfigManager Instance()
    {
        if (_Instance == null)
        {
            _Instance = new SignSysConfigManager();
            _Instance.InitCSVCofig();
        }

        return _Instance;
    }

    private void InitCSVCofig()
    {
        if (null == _datas)
        {
            _datas = new List<SignSysConfig>();
        }

        SingleContent[] allData = CSVHelper.ReadConfigFromCSV(CSV_PATH, true);

        for (int i = 0; i < allData.Length; i++)
        {
            SingleContent sc = allData[i];
            SignSysConfig config = AnalyzeConfig(sc);

            if (null != config)
            {
                _datas.Add(config);
            }
        }
    }

    private SignSysConfig AnalyzeConfig(SingleContent sc)
    {
        SignSysConfig config = new SignSysConfig();

        // Every column is parsed with uint.Parse: a blank cell leaves 0, while a negative or
        // non-numeric value throws and aborts the load.
        if (!string.IsNullOrEmpty(sc["ID"]))
        {
            config.ID = uint.Parse(sc["ID"]);
        }

        if (!string.IsNullOrEmpty(sc["rewardItemID"]))
        {
            config.rewardItemID = uint.Parse(sc["rewardItemID"]);
        }
        if (!string.IsNullOrEmpty(sc["rewardItemNum"]))
        {
            config.rewardItemNum = uint.Parse(sc["rewardItemNum"]);
        }
        if (!string.IsNullOrEmpty(sc["vipLevel"]))
        {
            config.vipLevel = uint.Parse(sc["vipLevel"]);
        }
        if (!string.IsNullOrEmpty(sc["rewardMul"]))
        {
            config.rewardMul = uint.Parse(sc["rewardMul"]);
        }
        if (!string.IsNullOrEmpty(sc["equipmentLevel"]))
        {
            config.equipmentLevel = uint.Parse(sc["equipmentLevel"]);
        }

        return config;
    }
    
}
