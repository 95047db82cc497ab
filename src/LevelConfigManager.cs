/*
 * Loads the Level_mobile CSV into a dictionary keyed by level ID on first use, turning each row
 * into a LevelConfig, and answers lookups by ID or by level type. Instance creates and fills the
 * single object together, so the table is complete before any lookup and later calls reuse it. In
 * every row, an empty cell keeps the field's constructed value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the level table once and serves its rows by id or by level kind.
/// </summary>
public class LevelConfigManager
{
    private const string CSV_PATH = "Level_mobile";

    private static LevelConfigManager ms_Instance;

    public static LevelConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new LevelConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<int, LevelConfig> m_LevelConfigs = new Dictionary<int, LevelConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            LevelConfig cfg = AnalyzeLevelConfig(sc);
            // Duplicate IDs overwrite, so the last row with a given ID is the one served.
            m_LevelConfigs[cfg.ID] = cfg;
        }
    }

    private static LevelConfig AnalyzeLevelConfig(SingleContent sc)
    {
        LevelConfig cfg = new LevelConfig();
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = int.Parse(sc["ID"]);
        if (!string.IsNullOrEmpty(sc["Name"])) cfg.Name = sc["Name"];
        // The type cell is matched to an ELevelType member by name, ignoring case. A name that
        // matches no member throws and stops the load.
        if (!string.IsNullOrEmpty(sc["Type"])) cfg.Type = (ELevelType)Enum.Parse(typeof(ELevelType), sc["Type"], true);
        if (!string.IsNullOrEmpty(sc["Scene"])) cfg.Scene = sc["Scene"];
        if (!string.IsNullOrEmpty(sc["BGMusic"])) cfg.BGMusic = sc["BGMusic"];
        if (!string.IsNullOrEmpty(sc["DesignWorks"])) cfg.DesignWorks = sc["DesignWorks"];
        if (!string.IsNullOrEmpty(sc["Reactable"])) cfg.Reactable = sc["Reactable"];
        if (!string.IsNullOrEmpty(sc["GroupAIReactable"])) cfg.GroupAIReactable = sc["GroupAIReactable"];
        if (!string.IsNullOrEmpty(sc["ProloadPrefabs"])) cfg.ProloadPrefabs = CSVHelper.ConvertToArrayData(sc["ProloadPrefabs"]);
        if (!string.IsNullOrEmpty(sc["Entry"])) cfg.Entry = ToVector3Array(sc["Entry"]);
        // The yaw cell goes through the same array split as other list cells and is then converted
        // to floats. Its element count is not checked against the number of Entry points.
        if (!string.IsNullOrEmpty(sc["EntryYaw"])) cfg.EntryYaw = CSVHelper.ArrayDataConvertToFloat(CSVHelper.ConvertToArrayData(sc["EntryYaw"]));
        if (!string.IsNullOrEmpty(sc["RequestPlayerNum"])) cfg.RequestPlayerNum = int.Parse(sc["RequestPlayerNum"]);
        // InvariantCulture makes a cell such as 2.5 parse with a dot on any device locale. The
        // int.Parse calls around it use the current culture.
        if (!string.IsNullOrEmpty(sc["Star02"])) cfg.Star02 = float.Parse(sc["Star02"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["Star03"])) cfg.Star03 = float.Parse(sc["Star03"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["SweepExp"])) cfg.SweepExp = int.Parse(sc["SweepExp"]);
        if (!string.IsNullOrEmpty(sc["SweepMoney"])) cfg.SweepMoney = int.Parse(sc["SweepMoney"]);
        // Any nonzero integer means true and 0 means false. A text value such as true throws.
        if (!string.IsNullOrEmpty(sc["UnderWater"])) cfg.UnderWater = int.Parse(sc["UnderWater"]) != 0;
        return cfg;
    }

    /// <summary>
    /// A list of points: the points separated by '|', each "x;y;z".
    /// </summary>
    private static Vector3[] ToVector3Array(string strCell)
    {
        // A cell with two '|'-separated parts yields a two-element array, each part going through
        // the CSVHelper conversions. A trailing '|' gives an empty last part that is still
        // converted.
        string[] points = strCell.Split('|');
        Vector3[] result = new Vector3[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            result[i] = CSVHelper.ArrayDataConvertToVector3(CSVHelper.ConvertToArrayData(points[i]));
        }
        return result;
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public LevelConfig GetLevelConfig(int iID)
    {
        LevelConfig cfg;
        m_LevelConfigs.TryGetValue(iID, out cfg);
        return cfg;
    }

    /// <summary>
    /// The first level of that kind in table order, or null.
    /// </summary>
    public LevelConfig GetLevelConfigByLevelType(ELevelType eType)
    {
        // Scans every row on each call and returns the first match the dictionary yields. When
        // several levels share a type, only that one is ever returned here.
        foreach (LevelConfig cfg in m_LevelConfigs.Values)
        {
            if (cfg.Type == eType)
            {
                return cfg;
            }
        }
        return null;
    }
}
