/*
 * Reads the GoldenHand_mobile table once, on the first Instance call, into a dictionary keyed by
 * each row's Times, and prices runs of golden hand uses from it. GetRewardGold looks up
 * consecutive Times keys through GetGoldenConfig and falls back to the row with the largest Times
 * when a key is missing.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Loads the golden hand table once.
/// </summary>
public class GoldenHandConfigManager
{
    private const string CSV_PATH = "GoldenHand_mobile";

    private static GoldenHandConfigManager ms_Instance;

    public static GoldenHandConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new GoldenHandConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<int, GoldenHandConfig> m_Configs = new Dictionary<int, GoldenHandConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            GoldenHandConfig cfg = AnalyzeGoldenHandConfig(sc);
            // A later row with the same Times replaces the earlier one.
            m_Configs[cfg.Times] = cfg;
        }
    }

    private static GoldenHandConfig AnalyzeGoldenHandConfig(SingleContent sc)
    {
        GoldenHandConfig cfg = new GoldenHandConfig();
        // An empty cell leaves the field at zero; a non-numeric cell makes Parse throw.
        if (!string.IsNullOrEmpty(sc["Times"])) cfg.Times = int.Parse(sc["Times"]);
        if (!string.IsNullOrEmpty(sc["CostType"])) cfg.CostType = int.Parse(sc["CostType"]);
        if (!string.IsNullOrEmpty(sc["Cost"])) cfg.Cost = uint.Parse(sc["Cost"]);
        if (!string.IsNullOrEmpty(sc["BaseGold"])) cfg.BaseGold = uint.Parse(sc["BaseGold"]);
        if (!string.IsNullOrEmpty(sc["LevelGold"])) cfg.LevelGold = uint.Parse(sc["LevelGold"]);
        return cfg;
    }

    public GoldenHandConfig GetGoldenConfig(int iID)
    {
        GoldenHandConfig cfg;
        m_Configs.TryGetValue(iID, out cfg);
        return cfg;
    }

    /// <summary>
    /// The gold that num uses starting after uiIndex spent uses give at that level, adding their
    /// price to uiCost. A use past the table's last row costs and gives as the last row.
    /// </summary>
    public uint GetRewardGold(uint uiIndex, uint uiNum, int iLevel, ref uint uiCost)
    {
        uint uiGold = 0;
        for (uint i = 0; i < uiNum; i++)
        {
            GoldenHandConfig cfg = GetGoldenConfig((int)(uiIndex + i));
            if (cfg == null)
            {
                cfg = LastConfig();
            }
            if (cfg == null)
            {
                // Reached only when the table has no rows, so nothing is added to uiCost and the
                // result is 0.
                break;
            }
            uiCost += cfg.Cost;
            // A negative level counts as 0. For example, BaseGold 100 and LevelGold 5 at level 10
            // give 150 for this use.
            uiGold += cfg.BaseGold + cfg.LevelGold * (uint)Math.Max(0, iLevel);
        }
        return uiGold;
    }

    private GoldenHandConfig LastConfig()
    {
        GoldenHandConfig last = null;
        // All rows are scanned again each time a use falls past the table.
        foreach (GoldenHandConfig cfg in m_Configs.Values)
        {
            if (last == null || cfg.Times > last.Times)
            {
                last = cfg;
            }
        }
        return last;
    }
}
