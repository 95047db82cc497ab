using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fight record of the level (a component on the level object): the local player's biggest
/// hit, longest combo, kills, the damage it took, and the hurt reports and killed monsters the
/// server is sent at the end.
/// </summary>
public class LevelStatistics : MonoBehaviour
{
    // Hits closer together than this count as one combo.
    private const float COMBO_INTERVAL = 2.0f;

    private static LevelStatistics ms_Instance;

    private int m_iCurrCombo;
    private float m_fLastHitTime = -100f;

    public int MaxDamage { get; private set; }
    public int MaxHit { get; private set; }
    public int KillCount { get; private set; }
    public int HurtAccumulate { get; private set; }

    public List<ReportHurtInfo> ReportHurtInfoList { get; set; }

    // Killed monsters: for each region, monster config id -> count.
    private Dictionary<int, Dictionary<int, int>> m_dictKilled = new Dictionary<int, Dictionary<int, int>>();

    public static LevelStatistics Instance()
    {
        return ms_Instance;
    }

    void Awake()
    {
        ms_Instance = this;
    }

    void OnDestroy()
    {
        if (ms_Instance == this)
            ms_Instance = null;
    }

    public Dictionary<int, Dictionary<int, int>> KilledMonsters
    {
        get { return m_dictKilled; }
    }

    /// <summary>The local player hit defender: biggest hit, combo, and a kill when it died.</summary>
    public void OnDamage(Actor attacker, Actor defender, uint uiDamage, ECriticalType eCrit, bool bBlock, bool bDodge)
    {
        if (bDodge || uiDamage == 0 || uiDamage == uint.MaxValue)
            return;
        if ((int)uiDamage > MaxDamage)
            MaxDamage = (int)uiDamage;
        float fNow = Time.time;
        m_iCurrCombo = fNow - m_fLastHitTime <= COMBO_INTERVAL ? m_iCurrCombo + 1 : 1;
        m_fLastHitTime = fNow;
        if (m_iCurrCombo > MaxHit)
            MaxHit = m_iCurrCombo;
        if (defender != null && !defender.IsAlive && defender.ActorType == EActorType.Monster)
            ++KillCount;
    }

    public void AddReportHurtInfo(ReportHurtInfo info)
    {
        if (ReportHurtInfoList == null)
            ReportHurtInfoList = new List<ReportHurtInfo>();
        ReportHurtInfoList.Add(info);
        LocalPlayer player = ActorManager.Instance().LocalPlayer;
        if (player != null && info.defenderID == player.ID)
            HurtAccumulate += info.damage;
    }

    /// <summary>Counts a monster the level has killed, under its region.</summary>
    public void AddMonsterToKillMonsterInfo(Monster monster)
    {
        if (monster == null || monster.MonsterCfg == null)
            return;
        Dictionary<int, int> region;
        if (!m_dictKilled.TryGetValue(monster.Region, out region))
        {
            region = new Dictionary<int, int>();
            m_dictKilled[monster.Region] = region;
        }
        int iCount;
        region.TryGetValue(monster.MonsterCfg.ID, out iCount);
        region[monster.MonsterCfg.ID] = iCount + 1;
    }
}
