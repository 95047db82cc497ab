using System.Collections.Generic;

/// <summary>
/// The boss fights' rankings, kept from the moment the game starts (GameDirector makes it) so a
/// boss level shows the ranking sent before it was entered.
/// </summary>
public class GlobalBossFightInfo
{
    public EBossFightType m_eCurrentBossFightType = EBossFightType.E_BFT_WORLDBOSS;

    private Dictionary<EBossFightType, BossFightInfo> m_dictInfo = new Dictionary<EBossFightType, BossFightInfo>();

    public GlobalBossFightInfo()
    {
        GlobalEvent.Instance().OnUnionBossFightingNewRank += HandleOnUnionBossFightingNewRank;
    }

    void HandleOnUnionBossFightingNewRank(EBossFightType eType, uint uiTotalDamage, uint uiLeftHP, MobileFightingRankInfo selfRankInfo, MobileFightingRankInfo[] rankInfoArr, uint curPlayerNum)
    {
        BossFightInfo info = GetBossFightInfo(eType);
        if (info == null)
        {
            info = new BossFightInfo();
            m_dictInfo[eType] = info;
        }
        info.m_uiTotalDamage = uiTotalDamage;
        info.m_uiLeftHP = uiLeftHP;
        info.m_SelfRankInfo = selfRankInfo;
        info.m_arrRankInfo = rankInfoArr;
        info.m_curPlayerNum = curPlayerNum;
    }

    public BossFightInfo GetBossFightInfo(EBossFightType eType)
    {
        BossFightInfo info;
        m_dictInfo.TryGetValue(eType, out info);
        return info;
    }

    /// <summary>The fight of the current boss type; an empty one before any ranking came.</summary>
    public BossFightInfo CurrentBossFightInfo()
    {
        BossFightInfo info = GetBossFightInfo(m_eCurrentBossFightType);
        if (info == null)
        {
            info = new BossFightInfo();
            m_dictInfo[m_eCurrentBossFightType] = info;
        }
        return info;
    }
}
