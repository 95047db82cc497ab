/*
 * Reads two CSV tables on the first Instance() call and keeps them for lookups: lottery papers
 * keyed by their paper number, and a flat list of the item rows the papers can give. Instance()
 * creates the manager and runs InitCSVConfig before returning it, so callers see both tables
 * already filled. Paper lookups use the dictionary. Item lookups scan the list in table order,
 * either by the caller's level range or by row id.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the lottery box tables once: the pages and the items they can give.
/// </summary>
public class OpenValueableboxConfigManager
{
    private const string PAPER_PATH = "LotteryPaper_mobile";
    private const string ITEM_PATH = "OpenValueablebox_mobile";

    /// <summary>
    /// Set on the first Instance() call and reused for the life of the process.
    /// </summary>
    private static OpenValueableboxConfigManager ms_Instance;

    public static OpenValueableboxConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new OpenValueableboxConfigManager();
            // If a row fails to parse, the exception leaves ms_Instance assigned with only the
            // rows read so far, and later calls return that partly filled manager without loading
            // again.
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<int, LotteryPaper> m_Papers = new Dictionary<int, LotteryPaper>();
    private List<OpenValueableboxConfig> m_Items = new List<OpenValueableboxConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(PAPER_PATH, true))
        {
            LotteryPaper cfg = AnalyzeLotteryPaper(sc);
            // The indexer assignment means a repeated paper number keeps the last row instead of
            // throwing, and a row with an empty paper cell is stored under 0.
            m_Papers[cfg.paper] = cfg;
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(ITEM_PATH, true))
        {
            // Rows keep their table order, and both item lookups below return results in that
            // order.
            m_Items.Add(AnalyzeOpenValueableboxConfig(sc));
        }
    }

    private static LotteryPaper AnalyzeLotteryPaper(SingleContent sc)
    {
        LotteryPaper cfg = new LotteryPaper();
        // An empty cell leaves the field at its default value, while a non-numeric cell throws
        // from int.Parse and stops the whole load.
        if (!string.IsNullOrEmpty(sc["paper"])) cfg.paper = int.Parse(sc["paper"]);
        if (!string.IsNullOrEmpty(sc["needCrystalTypeForOne"])) cfg.needCrystalTypeForOne = int.Parse(sc["needCrystalTypeForOne"]);
        if (!string.IsNullOrEmpty(sc["useCrystalNum_1"])) cfg.useCrystalNum_1 = uint.Parse(sc["useCrystalNum_1"]);
        if (!string.IsNullOrEmpty(sc["needCrystalTypeForTen"])) cfg.needCrystalTypeForTen = int.Parse(sc["needCrystalTypeForTen"]);
        if (!string.IsNullOrEmpty(sc["useCrystalNum_10"])) cfg.useCrystalNum_10 = uint.Parse(sc["useCrystalNum_10"]);
        if (!string.IsNullOrEmpty(sc["freetime"])) cfg.freetime = int.Parse(sc["freetime"]);
        return cfg;
    }

    private static OpenValueableboxConfig AnalyzeOpenValueableboxConfig(SingleContent sc)
    {
        OpenValueableboxConfig cfg = new OpenValueableboxConfig();
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = uint.Parse(sc["ID"]);
        if (!string.IsNullOrEmpty(sc["paper"])) cfg.paper = int.Parse(sc["paper"]);
        if (!string.IsNullOrEmpty(sc["papername"])) cfg.papername = sc["papername"];
        if (!string.IsNullOrEmpty(sc["itemId"])) cfg.itemId = uint.Parse(sc["itemId"]);
        if (!string.IsNullOrEmpty(sc["itemName"])) cfg.itemName = sc["itemName"];
        if (!string.IsNullOrEmpty(sc["itemNum"])) cfg.itemNum = int.Parse(sc["itemNum"]);
        if (!string.IsNullOrEmpty(sc["itemRare"])) cfg.itemRare = int.Parse(sc["itemRare"]);
        if (!string.IsNullOrEmpty(sc["showProbability"])) cfg.showProbability = int.Parse(sc["showProbability"]);
        if (!string.IsNullOrEmpty(sc["levelMin"])) cfg.levelMin = int.Parse(sc["levelMin"]);
        if (!string.IsNullOrEmpty(sc["levelMax"])) cfg.levelMax = int.Parse(sc["levelMax"]);
        return cfg;
    }

    public LotteryPaper getLotteryPaper(int iPaper)
    {
        LotteryPaper cfg;
        // An unknown paper number returns the default LotteryPaper value that TryGetValue leaves
        // in cfg.
        m_Papers.TryGetValue(iPaper, out cfg);
        return cfg;
    }

    /// <summary>
    /// The items shown to a role of that level, all pages together.
    /// </summary>
    public OpenValueableboxConfig[] getShowitemInfolist(int iLevel)
    {
        List<OpenValueableboxConfig> list = new List<OpenValueableboxConfig>();
        foreach (OpenValueableboxConfig cfg in m_Items)
        {
            // A levelMax of 0 means the row has no upper bound. With levelMin 10 and levelMax 0,
            // levels 10 and 90 both match. With levelMin 10 and levelMax 20, level 15 matches but
            // 21 does not. An empty levelMin cell parses to 0, so every non-negative level passes
            // that bound.
            if (iLevel >= cfg.levelMin && (cfg.levelMax == 0 || iLevel <= cfg.levelMax))
            {
                list.Add(cfg);
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// The row with that id, or null.
    /// </summary>
    public OpenValueableboxConfig getitemcfg(uint uiID)
    {
        foreach (OpenValueableboxConfig cfg in m_Items)
        {
            // This is a linear scan, so if two rows share an ID the first one in table order is
            // returned.
            if (cfg.ID == uiID)
            {
                return cfg;
            }
        }
        return null;
    }
}
