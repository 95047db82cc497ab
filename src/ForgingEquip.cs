/*
 * Loads forging reward rows from the ForgingEquipReward_mobile table into a list on the first
 * Instance() call. Each row ties an ID and ForgingGrade to up to three item and count pairs and a
 * job. Data exposes the whole list, and GetData(job) returns the rows for one job in table order.
 * IsReceive is not read from the table, so it starts false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ForgingEquipConfig
{
    public ForgingEquipConfig()
    { }

    public UInt32 ID { get; set; }
    public UInt32 ForgingGrade { get; set; }
    public UInt32 Item1ID { get; set; }
    public UInt32 Item1Num { get; set; }
    public UInt32 Item2ID { get; set; }
    public UInt32 Item2Num { get; set; }
    public UInt32 Item3ID { get; set; }
    public UInt32 Item3Num { get; set; }
    public E_JOB_TYPE Job { get; set; }
    public bool IsReceive { get; set; }
}


public class ForgingEquipConfigManager
{
    #region 配置
    const string CSV_PATH = "ForgingEquipReward_mobile";

    private static ForgingEquipConfigManager _Instance;

    private List<ForgingEquipConfig> _datas;
    public List<ForgingEquipConfig> Data
    {
        get { return _datas; }
    }

    public static ForgingEquipConfigManager Instance()
    {
        if (_Instance == null)
        {
            _Instance = new ForgingEquipConfigManager();
            _Instance.InitCSVCofig();
        }

        return _Instance;
    }

    private void InitCSVCofig()
    {
        if (_datas == null)
        {
            _datas = new List<ForgingEquipConfig>();
        }

        SingleContent[] contents = CSVHelper.ReadConfigFromCSV(CSV_PATH, true);
        foreach (SingleContent sc in contents)
        {
            ForgingEquipConfig config = AnalyzeConfig(sc);
            // AnalyzeConfig always returns a new object, so every row is added.
            if (config != null)
            {
                _datas.Add(config);
            }
        }
    }

    private ForgingEquipConfig AnalyzeConfig(SingleContent sc)
    {
        ForgingEquipConfig config = new ForgingEquipConfig();

        if (!string.IsNullOrEmpty(sc["ID"]))
        {
            // The numeric columns use UInt32.Parse, so a negative or non-numeric cell throws and
            // stops loading. Empty cells leave the field at 0.
            config.ID = UInt32.Parse(sc["ID"]);
        }

        if (!string.IsNullOrEmpty(sc["ForgingGrade"]))
        {
            config.ForgingGrade = UInt32.Parse(sc["ForgingGrade"]);
        }

        if (!string.IsNullOrEmpty(sc["Item1ID"]))
        {
            config.Item1ID = UInt32.Parse(sc["Item1ID"]);
        }

        if (!string.IsNullOrEmpty(sc["Item1Num"]))
        {
            config.Item1Num = UInt32.Parse(sc["Item1Num"]);
        }

        if (!string.IsNullOrEmpty(sc["Item2ID"]))
        {
            config.Item2ID = UInt32.Parse(sc["Item2ID"]);
        }

        if (!string.IsNullOrEmpty(sc["Item2Num"]))
        {
            config.Item2Num = UInt32.Parse(sc["Item2Num"]);
        }

        if (!string.IsNullOrEmpty(sc["Item3ID"]))
        {
            config.Item3ID = UInt32.Parse(sc["Item3ID"]);
        }

        if (!string.IsNullOrEmpty(sc["Item3Num"]))
        {
            config.Item3Num = UInt32.Parse(sc["Item3Num"]);
        }

        if (!string.IsNullOrEmpty(sc["Job"]))
        {
            // The number is cast to E_JOB_TYPE without a range check, so any integer is stored as
            // it is.
            config.Job = (E_JOB_TYPE)(int.Parse(sc["Job"]));
        }
        return config;
    }

    public List<ForgingEquipConfig> GetData(E_JOB_TYPE job)
    {
        // Returns null, not an empty list, when no row has this job or the list is missing, so
        // callers must check for null.
        List<ForgingEquipConfig> li = null;
        if (_datas != null)
        {
            foreach (ForgingEquipConfig fec in _datas)
            {
                if (fec.Job == job)
                {
                    if (li == null)
                    {
                        li = new List<ForgingEquipConfig>();
                    }
                    li.Add(fec);
                }
            }
        }

        return li;
    }
    #endregion
}
