/*
 * Reads two CSV tables on the first Instance call: escort carts keyed by EscortID, and crate
 * rewards keyed by index. Later lookups are answered from these dictionaries. Each row passes
 * through a parse method that sets only its non-empty columns and leaves the others at their
 * defaults. Loading happens nowhere else, so Instance is the only way in.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the escort tables once: the carts and the progress boxes.
/// </summary>
public class CratedropsForEscortcfgManager
{
    private const string ESCORT_PATH = "Escort_mobile";
    private const string CRATE_PATH = "CratedropsForEscort_mobile";

    private static CratedropsForEscortcfgManager ms_Instance;

    public static CratedropsForEscortcfgManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new CratedropsForEscortcfgManager();
            // ms_Instance is assigned before loading. If a parse throws, later calls get this same
            // instance holding whatever rows were read.
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<uint, EscortConfig> m_Escorts = new Dictionary<uint, EscortConfig>();
    private Dictionary<int, CratedropsForEscortcfg> m_Crates = new Dictionary<int, CratedropsForEscortcfg>();

    private void InitCSVConfig()
    {
        // Carts load before crates, so a throw while parsing the cart table leaves the crate table
        // empty.
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(ESCORT_PATH, true))
        {
            EscortConfig cfg = AnalyzeEscortConfig(sc);
            // A later row with the same EscortID replaces the earlier one, and a row with an empty
            // EscortID goes under key 0.
            m_Escorts[cfg.EscortID] = cfg;
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CRATE_PATH, true))
        {
            CratedropsForEscortcfg cfg = AnalyzeCratedropsForEscortcfg(sc);
            m_Crates[cfg.index] = cfg;
        }
    }

    /// <summary>
    /// An empty cell leaves its field at its default. A non-numeric cell makes Parse throw, and so
    /// does a negative value in a uint column.
    /// </summary>
    private static EscortConfig AnalyzeEscortConfig(SingleContent sc)
    {
        EscortConfig cfg = new EscortConfig();
        if (!string.IsNullOrEmpty(sc["EscortID"])) cfg.EscortID = uint.Parse(sc["EscortID"]);
        if (!string.IsNullOrEmpty(sc["taskType"])) cfg.taskType = int.Parse(sc["taskType"]);
        if (!string.IsNullOrEmpty(sc["Level_min"])) cfg.Level_min = uint.Parse(sc["Level_min"]);
        if (!string.IsNullOrEmpty(sc["NeeditemId"])) cfg.NeeditemId = uint.Parse(sc["NeeditemId"]);
        // Column names, NeeditemNuns included, must match the CSV header exactly, since each cell
        // is looked up by that string.
        if (!string.IsNullOrEmpty(sc["NeeditemNuns"])) cfg.NeeditemNuns = int.Parse(sc["NeeditemNuns"]);
        if (!string.IsNullOrEmpty(sc["RewardCoin"])) cfg.RewardCoin = uint.Parse(sc["RewardCoin"]);
        if (!string.IsNullOrEmpty(sc["RewardCoinPar"])) cfg.RewardCoinPar = uint.Parse(sc["RewardCoinPar"]);
        if (!string.IsNullOrEmpty(sc["RewardExp"])) cfg.RewardExp = uint.Parse(sc["RewardExp"]);
        if (!string.IsNullOrEmpty(sc["RewardExpPar"])) cfg.RewardExpPar = uint.Parse(sc["RewardExpPar"]);
        if (!string.IsNullOrEmpty(sc["RewardItemID_1"])) cfg.RewardItemID_1 = uint.Parse(sc["RewardItemID_1"]);
        if (!string.IsNullOrEmpty(sc["RewardItemNum_1"])) cfg.RewardItemNum_1 = int.Parse(sc["RewardItemNum_1"]);
        if (!string.IsNullOrEmpty(sc["RewardItemID_2"])) cfg.RewardItemID_2 = uint.Parse(sc["RewardItemID_2"]);
        if (!string.IsNullOrEmpty(sc["RewardItemNum_2"])) cfg.RewardItemNum_2 = int.Parse(sc["RewardItemNum_2"]);
        if (!string.IsNullOrEmpty(sc["CarriageHP"])) cfg.CarriageHP = int.Parse(sc["CarriageHP"]);
        return cfg;
    }

    private static CratedropsForEscortcfg AnalyzeCratedropsForEscortcfg(SingleContent sc)
    {
        CratedropsForEscortcfg cfg = new CratedropsForEscortcfg();
        if (!string.IsNullOrEmpty(sc["index"])) cfg.index = int.Parse(sc["index"]);
        if (!string.IsNullOrEmpty(sc["level_min"])) cfg.level_min = int.Parse(sc["level_min"]);
        if (!string.IsNullOrEmpty(sc["levelCoinPar"])) cfg.levelCoinPar = uint.Parse(sc["levelCoinPar"]);
        if (!string.IsNullOrEmpty(sc["levelExpPar"])) cfg.levelExpPar = uint.Parse(sc["levelExpPar"]);
        if (!string.IsNullOrEmpty(sc["RewardCoinNum"])) cfg.RewardCoinNum = uint.Parse(sc["RewardCoinNum"]);
        if (!string.IsNullOrEmpty(sc["RewardExpNum"])) cfg.RewardExpNum = uint.Parse(sc["RewardExpNum"]);
        if (!string.IsNullOrEmpty(sc["RewardItemID_0"])) cfg.RewardItemID_0 = uint.Parse(sc["RewardItemID_0"]);
        if (!string.IsNullOrEmpty(sc["RewardItemNum_0"])) cfg.RewardItemNum_0 = uint.Parse(sc["RewardItemNum_0"]);
        if (!string.IsNullOrEmpty(sc["RewardItemID_1"])) cfg.RewardItemID_1 = uint.Parse(sc["RewardItemID_1"]);
        if (!string.IsNullOrEmpty(sc["RewardItemNum_1"])) cfg.RewardItemNum_1 = uint.Parse(sc["RewardItemNum_1"]);
        return cfg;
    }

    public EscortConfig getEscortcfg(long lEscortID)
    {
        EscortConfig cfg;
        // The cast keeps only the low 32 bits of the id. On a miss, TryGetValue sets cfg to null,
        // which is returned.
        m_Escorts.TryGetValue((uint)lEscortID, out cfg);
        return cfg;
    }

    /// <summary>
    /// One cart of that quality, picked at random; null when the table has none.
    /// </summary>
    public EscortConfig RandGetEscortConfig(int iTaskType)
    {
        // Collects every cart whose taskType matches, then picks one uniformly. The int overload
        // of UnityEngine.Random.Range excludes its upper bound, so with 3 matches it returns index
        // 0, 1 or 2.
        List<EscortConfig> list = new List<EscortConfig>();
        foreach (EscortConfig cfg in m_Escorts.Values)
        {
            if (cfg.taskType == iTaskType)
            {
                list.Add(cfg);
            }
        }
        return list.Count > 0 ? list[UnityEngine.Random.Range(0, list.Count)] : null;
    }

    public CratedropsForEscortcfg getCSVConfigfrom(int iIndex)
    {
        CratedropsForEscortcfg cfg;
        // Returns null when no crate row has that index.
        m_Crates.TryGetValue(iIndex, out cfg);
        return cfg;
    }
}
