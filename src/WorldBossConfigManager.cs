/*
 * Loads the WorldBoss_mobile table into a list of world boss configs when the manager is
 * constructed, and serves them whole or by ID. The constructor runs _Init, which clears the list
 * and appends one config per CSV row in file order. Each filled cell is converted to the matching
 * property type. WorldBossList exposes the list itself, and GetWorldBossConfig scans it for an ID.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using ICSharpCode.SharpZipLib.GZip;

/// <summary>
/// One table row. Properties whose cell was empty keep 0, null, 0f or the enum's zero value.
/// </summary>
public class WorldBossConfig
{
    public WorldBossConfig() { }

    public int ID { get; set; }     // 全局唯一的key
    public int PreID { get; set; }
    public string Name { get; set; }    // 关卡名字
    public int LevelID { get; set; } // 必须,关卡的唯一ID(全局)
    public int BossMonsterID { get; set; } //BOSSID
    public string BossPrefab { get; set; } // BOSS模型预设
    public int OpenTime { get; set; } // 开启时间(分)
    public int FightLastTime { get; set; } // 持续时间(秒)
    public float YOffset  { get; set; } // 模型偏移量
    public float UIScale { get; set; }
    public int Cost { get; set; }               // 花费体力
    public int Buff1 { get; set; }              // 增益状态1
    public int Buff1Max { get; set; }           // 增益状态1最大值
    public int Buff2 { get; set; }              // 增益状态2
    public int Buff2Max { get; set; }           // 增益状态2最大值
    public int CoinCost { get; set; }           // 真气花费
    public int CrystalCost { get; set; }        // 晶石花费
    public int LimitLevel { get; set; }         // 玩家最低开放等级
    public EWorldBossType WorldBossType { get; set; }       // 世界BOSS类型
}

/// <summary>
/// 世界BOSS配置管理器
/// # 用于管理世界BOSS相关配置,并提供外部的读取接口
/// </summary>
public class WorldBossConfigManager : TSingleton<WorldBossConfigManager>
{
    private const string CONFIG_NAME = "WorldBoss_mobile";

    /// <summary>
    /// Shared by the property and the lookup. File order is kept, and the lookup returns the first
    /// row with a given ID.
    /// </summary>
    private List<WorldBossConfig> m_listWorldBoss = new List<WorldBossConfig>();

    /// <summary>
    /// The table is loaded here, so the CSV read happens on the first creation of the manager.
    /// </summary>
    public WorldBossConfigManager()
    {
        _Init();
    }

    public List<WorldBossConfig> WorldBossList
    {
        get { return m_listWorldBoss; }
    }

    private void _Init()
    {
        // Clearing before the load keeps rows from being appended twice if _Init runs again.
        m_listWorldBoss.Clear();

        SingleContent[] vResults = CSVHelper.ReadConfigFromCSV(CONFIG_NAME, true);

        foreach (SingleContent vSingleContent in vResults)
        {
            WorldBossConfig config = new WorldBossConfig();
            // Every column is optional, and a blank cell skips the assignment. A non-numeric cell
            // in a number column makes int.Parse or float.Parse throw and stops the load.
            if(!string.IsNullOrEmpty(vSingleContent["ID"]))
            {
                config.ID = int.Parse(vSingleContent["ID"]);
            }
            if(!string.IsNullOrEmpty(vSingleContent["PreID"]))
            {
                config.PreID = int.Parse(vSingleContent["PreID"]);
            }
            if(!string.IsNullOrEmpty(vSingleContent["Name"]))
            {
                config.Name = vSingleContent["Name"];
            }
            if(!string.IsNullOrEmpty(vSingleContent["LevelID"]))
            {
                config.LevelID = int.Parse(vSingleContent["LevelID"]);
            }
            // Column names differ from property names in three places: BossID fills BossMonsterID,
            // GoldCoinsCost fills CoinCost, and BossType fills WorldBossType.
            if(!string.IsNullOrEmpty(vSingleContent["BossID"]))
            {
                config.BossMonsterID = int.Parse(vSingleContent["BossID"]);
            }
            if(!string.IsNullOrEmpty(vSingleContent["BossPrefab"]))
            {
                config.BossPrefab = vSingleContent["BossPrefab"];
            }
            if(!string.IsNullOrEmpty(vSingleContent["OpenTime"]))
            {
                config.OpenTime = int.Parse(vSingleContent["OpenTime"]);
            }
            if(!string.IsNullOrEmpty(vSingleContent["FightLastTime"]))
            {
                config.FightLastTime = int.Parse(vSingleContent["FightLastTime"]);
            }
            if(!string.IsNullOrEmpty(vSingleContent["YOffset"]))
            {
                // Invariant culture makes "0.5" parse the same way whatever the device locale.
                config.YOffset = float.Parse(vSingleContent["YOffset"], CultureInfo.InvariantCulture);
            }
            if(!string.IsNullOrEmpty(vSingleContent["UIScale"]))
            {
                config.UIScale = float.Parse(vSingleContent["UIScale"], CultureInfo.InvariantCulture);
            }
            if(!string.IsNullOrEmpty(vSingleContent["Cost"]))
            {
                config.Cost = int.Parse(vSingleContent["Cost"]);
            }
            if(!string.IsNullOrEmpty(vSingleContent["Buff1"]))
            {
                config.Buff1 = int.Parse(vSingleContent["Buff1"]);
            }
            if(!string.IsNullOrEmpty(vSingleContent["Buff1Max"]))
            {
                config.Buff1Max = int.Parse(vSingleContent["Buff1Max"]);
            }
            if(!string.IsNullOrEmpty(vSingleContent["Buff2"]))
            {
                config.Buff2 = int.Parse(vSingleContent["Buff2"]);
            }
            if(!string.IsNullOrEmpty(vSingleContent["Buff2Max"]))
            {
                config.Buff2Max = int.Parse(vSingleContent["Buff2Max"]);
            }
            if(!string.IsNullOrEmpty(vSingleContent["GoldCoinsCost"]))
            {
                config.CoinCost = int.Parse(vSingleContent["GoldCoinsCost"]);
            }
            if(!string.IsNullOrEmpty(vSingleContent["CrystalCost"]))
            {
                config.CrystalCost = int.Parse(vSingleContent["CrystalCost"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["BossType"]))
            {
                // The number is cast straight to EWorldBossType. A value with no matching member
                // is stored as is, because casts to an enum are not range checked.
                config.WorldBossType = (EWorldBossType)(int.Parse(vSingleContent["BossType"]));
            }
            if (!string.IsNullOrEmpty(vSingleContent["LimitLevel"]))
            {
                config.LimitLevel = int.Parse(vSingleContent["LimitLevel"]);
            }
            m_listWorldBoss.Add(config);
        }
    }

    /// <summary>
    /// 世界BOSS配置获取接口
    /// </summary>
    /// <param name="iID">世界BOSSID</param>
    /// <returns>世界BOSS配置</returns>
    public WorldBossConfig GetWorldBossConfig(int iID)
    {
        // Searches in file order; returns null when no row has the ID.
        for(int i = 0; i < m_listWorldBoss.Count; i++)
        {
            if (m_listWorldBoss[i].ID == iID)
            {
                return m_listWorldBoss[i];
            }
        }
        return null;
    }
}
