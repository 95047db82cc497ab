using System.Collections.Generic;

/// <summary>
/// The abyss: fifteen floors (1..15) fought in order. It keeps the floors the server sends, draws
/// the day's levels for them, and knows the floor to fight next and the yesterday's top power
/// that scales the abyss monsters.
/// </summary>
public class AbyssLevelManager
{
    public const int LEVEL_NUM = AbyssSys.LEVEL_NUM;

    private static AbyssLevelManager ms_Instance;

    private AbyssLevel[] m_levels = new AbyssLevel[0];

    // Whether the abyss lesson (the first visit) is done: it decides how floors are drawn.
    public bool m_isTeachFinish;

    public static AbyssLevelManager Instance()
    {
        if (ms_Instance == null)
            ms_Instance = new AbyssLevelManager();
        return ms_Instance;
    }

    public AbyssLevel[] AbyssLevels
    {
        get { return m_levels; }
        set { m_levels = value ?? new AbyssLevel[0]; }
    }

    // From the abyss reply: the top fight power of yesterday, the floor up to which fights are
    // skipped, and when the power is next refreshed.
    public float HighFightYesterday { get; set; }
    public int DontFightInLevel { get; set; }
    public ulong AbyssRefreshFightNumTime { get; set; }

    /// <summary>Today's floors are drawn once every floor has a level.</summary>
    public bool IsInitedToday
    {
        get
        {
            if (m_levels.Length < LEVEL_NUM)
                return false;
            for (int i = 1; i < LEVEL_NUM; ++i)
            {
                if (m_levels[i] == null || m_levels[i].abyssLevelID == 0)
                    return false;
            }
            return true;
        }
    }

    /// <summary>The first floor still locked, or LEVEL_NUM when all are passed.</summary>
    public int CurrentLevelIndex
    {
        get
        {
            for (int i = 1; i < m_levels.Length; ++i)
            {
                if (m_levels[i] != null && m_levels[i].isLock)
                    return i;
            }
            return LEVEL_NUM;
        }
    }

    public bool IsAllLevelCleared
    {
        get { return CurrentLevelIndex >= m_levels.Length; }
    }

    public AbyssLevel CurrentAbyssLevel
    {
        get
        {
            int i = CurrentLevelIndex;
            return i < m_levels.Length ? m_levels[i] : null;
        }
    }

    public float CurrentLevelPowerFactor
    {
        get
        {
            AbyssLevelIndexConfig cfg = AbyssLevelConfigManager.Instance().GetAbyssLevelIndexConfig(CurrentLevelIndex);
            return cfg != null ? cfg.PowerFactor : 1.0f;
        }
    }

    /// <summary>The level of each floor, as the refresh request sends them.</summary>
    public uint[] AbyssLevelIDArray
    {
        get
        {
            uint[] ids = new uint[LEVEL_NUM];
            for (int i = 0; i < m_levels.Length && i < LEVEL_NUM; ++i)
                ids[i] = m_levels[i] != null ? m_levels[i].abyssLevelID : 0;
            return ids;
        }
    }

    /// <summary>
    /// Draws a level for every floor not yet passed: during the lesson in the fixed order, after
    /// it at random from the pool of floors 1-7 or 8-15.
    /// </summary>
    public void RefreshLevelData()
    {
        if (m_levels.Length < LEVEL_NUM)
        {
            AbyssLevel[] levels = new AbyssLevel[LEVEL_NUM];
            for (int i = 0; i < LEVEL_NUM; ++i)
                levels[i] = i < m_levels.Length && m_levels[i] != null ? m_levels[i] : new AbyssLevel();
            m_levels = levels;
        }
        AbyssLevelRandomConfig random = AbyssLevelConfigManager.Instance().RandomConfig;
        List<int> used = new List<int>();
        for (int i = 1; i < LEVEL_NUM; ++i)
        {
            AbyssLevel level = m_levels[i];
            if (!level.isLock && level.abyssLevelID != 0)
            {
                used.Add((int)level.abyssLevelID);
                continue;
            }
            int[] pool = null;
            if (random != null)
            {
                if (!m_isTeachFinish && random.BeforeAchievementOrder != null && i - 1 < random.BeforeAchievementOrder.Length)
                {
                    level.abyssLevelID = (uint)random.BeforeAchievementOrder[i - 1];
                    continue;
                }
                pool = i <= 7 ? random.AfterAchievementRandomSrc1_7 : random.AfterAchievementRandomSrc8_15;
            }
            if (pool == null || pool.Length == 0)
                continue;
            int id = pool[UnityEngine.Random.Range(0, pool.Length)];
            for (int tries = 0; tries < pool.Length && used.Contains(id); ++tries)
                id = pool[(System.Array.IndexOf(pool, id) + 1) % pool.Length];
            used.Add(id);
            level.abyssLevelID = (uint)id;
        }
    }
}
