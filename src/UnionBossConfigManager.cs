/*
 * Loads the UnionBoss_mobile CSV table once into boss config objects and sorts them by the
 * IsUnionBoss flag. The first Instance call builds the single manager and runs Init. Init fills a
 * master list and puts each of the same objects into either the union-boss list or the
 * dungeon-boss list. Callers then read those lists through the two properties or look up one row
 * by ID. Every list hands out the shared objects themselves, so a change one caller makes to a
 * config is seen by all others.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnionBossConfigManager
{
    private const string CONFIG_NAME = "UnionBoss_mobile";

    /// <summary>
    /// Every parsed row, in file order, which GetUnionBossCfg searches. The two lists below hold
    /// the same instances, and each row is in exactly one of them.
    /// </summary>
    private List<UnionBossConfig> m_listBoss = new List<UnionBossConfig>();
    private List<UnionBossConfig> m_listUnionBoss = new List<UnionBossConfig>();
    private List<UnionBossConfig> m_listDungeonBoss = new List<UnionBossConfig>();

    #region Singleton

    private static UnionBossConfigManager ms_Instance = null;
    /// <summary>
    /// Creates the manager and loads the table on first use only; later calls return the same
    /// instance without reading the CSV again.
    /// </summary>
    public static UnionBossConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new UnionBossConfigManager();
            ms_Instance.Init();
        }
        return ms_Instance;
    }

    /// <summary>
    /// Private, so Instance is the only way to get a manager, and Instance always runs Init right
    /// after construction.
    /// </summary>
    private UnionBossConfigManager()
    {

    }

    /// <summary>
    /// Returns the field's list rather than a copy, so adding or removing entries here changes what
    /// every caller sees.
    /// </summary>
    public List<UnionBossConfig> UnionBossList
    {
        get { return m_listUnionBoss; }
    }

    public List<UnionBossConfig> DungeonBossList
    {
        get { return m_listDungeonBoss; }
    }

    private void Init()
    {
        // Clearing first keeps the lists from holding duplicate rows if Init runs again on the
        // same instance.
        m_listBoss.Clear();
        m_listUnionBoss.Clear();
        m_listDungeonBoss.Clear();

        SingleContent[] vResults = CSVHelper.ReadConfigFromCSV(CONFIG_NAME, true);

        foreach (SingleContent vSingleContent in vResults)
        {
            UnionBossConfig config = new UnionBossConfig();
            // Each column is optional. An empty cell leaves the property at its default (0, null
            // or false). A non-numeric cell in a numeric column makes int.Parse throw and stops
            // the load.
            if (!string.IsNullOrEmpty(vSingleContent["ID"]))
            {
                config.ID = int.Parse(vSingleContent["ID"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["PreID"]))
            {
                config.PreID = int.Parse(vSingleContent["PreID"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["IsUnionBoss"]))
            {
                // Only the exact value 1 marks a union boss. A 0, a 2 or an empty cell all leave
                // the flag false, so such rows go to the dungeon list.
                config.IsUnionBoss = int.Parse(vSingleContent["IsUnionBoss"]) == 1 ? true : false ;
            }
            if (!string.IsNullOrEmpty(vSingleContent["Name"]))
            {
                config.Name = vSingleContent["Name"];
            }
            if (!string.IsNullOrEmpty(vSingleContent["BossID"]))
            {
                config.BossID = int.Parse(vSingleContent["BossID"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["RecommendForce"]))
            {
                config.RecommendForce = int.Parse(vSingleContent["RecommendForce"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["LevelID"]))
            {
                config.LevelID = int.Parse(vSingleContent["LevelID"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["BossPrefab"]))
            {
                config.BossPrefab = vSingleContent["BossPrefab"];
            }
            if (!string.IsNullOrEmpty(vSingleContent["YOffset"]))
            {
                // Invariant culture makes "1.5" parse as 1.5 even on devices whose locale uses a
                // comma as the decimal separator.
                config.YOffset = float.Parse(vSingleContent["YOffset"], System.Globalization.CultureInfo.InvariantCulture);
            }
            if (!string.IsNullOrEmpty(vSingleContent["UIScale"]))
            {
                config.UIScale = float.Parse(vSingleContent["UIScale"], System.Globalization.CultureInfo.InvariantCulture);
            }
            if (!string.IsNullOrEmpty(vSingleContent["Cost"]))
            {
                config.Cost = int.Parse(vSingleContent["Cost"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["Buff1"]))
            {
                config.Buff1 = int.Parse(vSingleContent["Buff1"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["Buff1Max"]))
            {
                config.Buff1Max = int.Parse(vSingleContent["Buff1Max"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["Buff2"]))
            {
                config.Buff2 = int.Parse(vSingleContent["Buff2"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["Buff2Max"]))
            {
                config.Buff2Max = int.Parse(vSingleContent["Buff2Max"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["GoldCoinsCost"]))
            {
                // The GoldCoinsCost column is stored under the property CoinCost.
                config.CoinCost = int.Parse(vSingleContent["GoldCoinsCost"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["CrystalCost"]))
            {
                config.CrystalCost = int.Parse(vSingleContent["CrystalCost"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["ContributionPrizeBase"]))
            {
                config.ContributionPrizeBase = int.Parse(vSingleContent["ContributionPrizeBase"]);
            }
            m_listBoss.Add(config);

            if (config.IsUnionBoss)
            {
                m_listUnionBoss.Add(config);
            }
            else
            {
                m_listDungeonBoss.Add(config);
            }
        }
    }

    /// <summary>
    /// Searches all rows in order and returns the first whose ID matches, or null when none does.
    /// With duplicate IDs, the later rows are never found.
    /// </summary>
    public UnionBossConfig GetUnionBossCfg(int iID)
    {
        for (int i = 0; i < m_listBoss.Count; i++)
        {
            if (m_listBoss[i].ID == iID)
            {
                return m_listBoss[i];
            }
        }
        return null;
    }
    #endregion
}
