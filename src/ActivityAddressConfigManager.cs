/*
 * Reads the activity download address table into a list. GetAddress returns the content of the
 * first row, and the other rows are stored but never read by it.
 */
using System.Collections.Generic;
using UnityEngine;
public class ActivityAddressConfigManager
{
    private const string CSV_PATH = "activityDownloadAddress_mobile";
    private List<ActivityAddressConfig> _datas;
    #region Fields
    
    /// <summary>
    /// Singleton Instance of the Manager
    /// </summary>
    private static ActivityAddressConfigManager ms_Instance = null;
    
    public static ActivityAddressConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new ActivityAddressConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }
    
    private void InitCSVConfig()
    {
        if (_datas == null)
            _datas = new List<ActivityAddressConfig>();
        
        SingleContent[] scArray = CSVHelper.ReadConfigFromCSV(CSV_PATH);
        
        foreach (SingleContent sc in scArray)
        {
            ActivityAddressConfig config = AnalyzeConfig(sc);
            if(config != null)
                _datas.Add(config);
        }
    }

    private ActivityAddressConfig AnalyzeConfig(SingleContent sc)
    {
        ActivityAddressConfig config = new ActivityAddressConfig();
        if (!string.IsNullOrEmpty(sc["id"]))
        {
            // uint.Parse throws on a negative or non-numeric id cell, which aborts the load.
            config.id = uint.Parse(sc["id"]);
        }

        if (!string.IsNullOrEmpty(sc["content"]))
        {
            config.content = sc["content"];
        }

        return config;
    }

    public string GetAddress()
    {
        // Returns null when the table produced no rows or the first entry is null.
        if (_datas == null || _datas.Count == 0 || _datas[0] == null)
        {
            return null;
        }
        return _datas[0].content;
    }
}
#endregion

public class ActivityAddressConfig
{
    public uint id;
    public string content;
}
