/*
 * Loads item rows from a CSV into a dictionary keyed by item id the first time Instance is called.
 * InitCSVCofig parses each row with initConfig and adds it, and getDressConfig looks an item up by
 * id. Columns with empty cells leave the matching property at its default.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DressConfig
{
    public UInt32 id { get; set; }
    public string name { get; set; }
    public int joy_limit { get; set; }
    public int type { get; set; }
    public int subtype { get; set; }
    public string model { get; set; }
    public int fx { get; set; }
    public int pro1_type { get; set; }
    public int pro1_value { get; set; }
    public int pro2_type { get; set; }
    public int pro2_value { get; set; }
    public int pro3_type { get; set; }
    public int pro3_value { get; set; }
    /// <summary>
    /// This is a public field rather than a property, and it is filled from the "time" column.
    /// </summary>
    public UInt32 lifetime;
 }


public class DressConfigManager
{

    // CSV文件名
    private const string CONFIGFILENAME = "dress_mobile";

    /// <summary>
    /// The dictionary is filled only through Instance, and it is public, so callers can read it
    /// directly.
    /// </summary>
    public Dictionary<UInt32, DressConfig> _datas;

    /// <summary>
    /// An object made with this public constructor has no data loaded, because only Instance calls
    /// InitCSVCofig.
    /// </summary>
    public DressConfigManager() { }

    private static DressConfigManager _Instance = null;
    public static DressConfigManager Instance()
    {
        if (_Instance == null)
        {
            _Instance = new DressConfigManager();
            _Instance.InitCSVCofig();
        }
        return _Instance;
    }

    private void InitCSVCofig()
    {
        if (_datas == null)
        {
            _datas = new Dictionary<UInt32, DressConfig>();
        }

        SingleContent[] scData = CSVHelper.ReadConfigFromCSV(CONFIGFILENAME);

        foreach (var strKey in scData)
        {
            DressConfig config = initConfig(strKey);
            // initConfig always returns an object, so every row is added, and a repeated item_id
            // makes Add throw.
            if (config != null)
                _datas.Add(config.id, config);
        }

    }

    private DressConfig initConfig(SingleContent sc)
    {
        DressConfig config = new DressConfig();
        if (!string.IsNullOrEmpty(sc["item_id"]))
        {
            // An empty item_id leaves id at 0, so several rows without an id would collide on key
            // 0.
            config.id = UInt32.Parse(sc["item_id"]);
        }
        if (!string.IsNullOrEmpty(sc["name"]))
        {
            config.name = sc["name"];
        }
        if (!string.IsNullOrEmpty(sc["class_limit"]))
        {
            // The class_limit column is stored in joy_limit.
            config.joy_limit = int.Parse(sc["class_limit"]);
        }
        if (!string.IsNullOrEmpty(sc["type"]))
        {
            config.type = int.Parse(sc["type"]);
        }
        if (!string.IsNullOrEmpty(sc["subtype"]))
        {
            config.subtype = int.Parse(sc["subtype"]);
        }
        if (!string.IsNullOrEmpty(sc["time"]))
        {
            config.lifetime = UInt32.Parse(sc["time"]);
        }
        if (!string.IsNullOrEmpty(sc["model"]))
        {
            config.model = sc["model"];
        }
        if (!string.IsNullOrEmpty(sc["fx"]))
        {
            config.fx = int.Parse(sc["fx"]);
        }
        // Three numbered pairs map data_typeN and data_valueN to proN_type and proN_value.
        if (!string.IsNullOrEmpty(sc["data_type1"]))
        {
            config.pro1_type = int.Parse(sc["data_type1"]);
        }
        if (!string.IsNullOrEmpty(sc["data_value1"]))
        {
            config.pro1_value = int.Parse(sc["data_value1"]);
        }
        if (!string.IsNullOrEmpty(sc["data_type2"]))
        {
            config.pro2_type = int.Parse(sc["data_type2"]);
        }
        if (!string.IsNullOrEmpty(sc["data_value2"]))
        {
            config.pro2_value = int.Parse(sc["data_value2"]);
        }
        if (!string.IsNullOrEmpty(sc["data_type3"]))
        {
            config.pro3_type = int.Parse(sc["data_type3"]);
        }
        if (!string.IsNullOrEmpty(sc["data_value3"]))
        {
            config.pro3_value = int.Parse(sc["data_value3"]);
        }
        return config;
    }

    public DressConfig getDressConfig(UInt32 itemid)
    {
        // Returns null for unknown ids.
        if (_datas.ContainsKey(itemid))
        {
            return _datas[itemid];
        }

        return null;
    }
}
