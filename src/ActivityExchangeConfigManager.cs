/*
 * Loads exchange activity rows from CSV into a list on the first Instance() call and looks them up
 * by activityID. AnalyzeConfig parses each row field by field into ActivityExchangeConfig, using
 * narrow numeric types. Add appends a record at runtime but refuses one whose activityID is
 * already present. The CSV load appends every row without that check, so a lookup returns the
 * first matching entry.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// activity_Exchange_mobile.csv 配置表
/// </summary>
public class ActivityExchangeConfigManager
{
    #region Contants

    private const string CSV_PATH = "activity_Exchange_mobile";//包含具体内容的csv文件名

    #endregion Contants
    #region Fields

    /// <summary>
    /// Singleton Instance of the Manager
    /// </summary>
    private static ActivityExchangeConfigManager _Instance;

    /// <summary>
    /// Holds rows in CSV order, followed by any records passed to Add.
    /// </summary>
    private List<ActivityExchangeConfig> _datas;

    #endregion Fields

    #region Constructs

    public static ActivityExchangeConfigManager Instance()
    {
        if (_Instance == null)
        {
            _Instance = new ActivityExchangeConfigManager();
            _Instance.InitCSVCofig();
        }

        return _Instance;
    }

    #endregion Constructs

    #region Functions

    /// <summary>
    /// 初始化 csv 配置
    /// </summary>
    private void InitCSVCofig()
    {
        if (_datas == null)
            _datas = new List<ActivityExchangeConfig>();

        SingleContent[] scArray = CSVHelper.ReadConfigFromCSV(CSV_PATH);

        foreach (SingleContent sc in scArray)
        {
            ActivityExchangeConfig config = AnalyzeConfig(sc);
            if(config != null)
            _datas.Add(config);
        }
    }

    /// <summary>
    /// Blank cells keep their defaults. The ushort fields accept 0 to 65535 and the priority byte
    /// accepts 0 to 255, so a larger value, such as 300 in Label_the_priority, makes Parse throw an
    /// OverflowException and aborts the load.
    /// </summary>
    private ActivityExchangeConfig AnalyzeConfig(SingleContent sc)
    {
        ActivityExchangeConfig config = new ActivityExchangeConfig();
        if (!string.IsNullOrEmpty(sc["activityID"]))
        {
            config.activityID = ushort.Parse(sc["activityID"]);
        }

        if (!string.IsNullOrEmpty(sc["activityTagID"]))
        {
            config.activityTagID = ushort.Parse(sc["activityTagID"]);
        }

        if (!string.IsNullOrEmpty(sc["Tagname"]))
        {
            config.Tagname = sc["Tagname"];
        }

        if (!string.IsNullOrEmpty(sc["Label_the_priority"]))
        {
            config.Label_the_priority = byte.Parse(sc["Label_the_priority"]);
        }

        if (!string.IsNullOrEmpty(sc["activity_type"]))
        {
            config.activity_type = int.Parse(sc["activity_type"]);
        }

        if (!string.IsNullOrEmpty(sc["Count"]))
        {
            config.Count = uint.Parse(sc["Count"]);
        }

        if (!string.IsNullOrEmpty(sc["Condition_A"]))
        {
            config.Condition_A = ushort.Parse(sc["Condition_A"]);
        }

        if (!string.IsNullOrEmpty(sc["Condition_A_Num"]))
        {
            config.Condition_A_Num = uint.Parse(sc["Condition_A_Num"]);
        }

        if (!string.IsNullOrEmpty(sc["Condition_B"]))
        {
            config.Condition_B = ushort.Parse(sc["Condition_B"]);
        }

        if (!string.IsNullOrEmpty(sc["Condition_B_Num"]))
        {
            config.Condition_B_Num = uint.Parse(sc["Condition_B_Num"]);
        }

        if (!string.IsNullOrEmpty(sc["Condition_C"]))
        {
            config.Condition_C = ushort.Parse(sc["Condition_C"]);
        }

        if (!string.IsNullOrEmpty(sc["Condition_C_Num"]))
        {
            config.Condition_C_Num = uint.Parse(sc["Condition_C_Num"]);
        }

        if (!string.IsNullOrEmpty(sc["Condition_D"]))
        {
            config.Condition_D = ushort.Parse(sc["Condition_D"]);
        }

        if (!string.IsNullOrEmpty(sc["Condition_D_Num"]))
        {
            config.Condition_D_Num = uint.Parse(sc["Condition_D_Num"]);
        }

        if (!string.IsNullOrEmpty(sc["rewards_ID"]))
        {
            config.rewards_ID = ushort.Parse(sc["rewards_ID"]);
        }

        if (!string.IsNullOrEmpty(sc["rewards_Num"]))
        {
            config.rewards_Num = uint.Parse(sc["rewards_Num"]);
        }

        return config;
    }

    public ActivityExchangeConfig GetDataById(uint activityId)
    {
        if (_datas == null)
            return null;

        // Searches the list linearly and returns the first match, or null. The ushort activityID
        // is widened to uint for the comparison, so an activityId above 65535 never matches.
        return _datas.Find((x) => { return x.activityID == activityId; });
    }

    public void Add(ActivityExchangeConfig data)
    {
        // Creates the list if Add is called while it is still null.
        if (_datas == null)
            _datas = new List<ActivityExchangeConfig>();

        // Checks for a duplicate activityID; if one exists, the entry already in the list is kept
        // and the new one is dropped with an error log.
        var datatemp = _datas.Find(item => item.activityID == data.activityID);
        if (datatemp != null)
        {
            Debug.LogError("兑换存在相同的activityID：" + data.activityID);
            return; 
        }
        
        _datas.Add(data);
    }

    #endregion Functions
}

public class ActivityExchangeConfig
{
    public ushort activityID;//活动ID
    public ushort activityTagID;//活动类型ID
    public string Tagname;//活动类型名称
    public byte Label_the_priority;//标签优先级
    public int activity_type;//活动类型
    public uint Count;//次数
    public ushort Condition_A;//第一个条件
    public uint Condition_A_Num;//第一个条件数量
    public ushort Condition_B;//第二个条件
    public uint Condition_B_Num;//第二个条件数量
    public ushort Condition_C;//第三个条件
    public uint Condition_C_Num;//第三个条件数量
    public ushort Condition_D;//第四个条件
    public uint Condition_D_Num;//第四个条件数量
    public ushort rewards_ID;//奖励id
    public uint rewards_Num;//奖励数量
}
