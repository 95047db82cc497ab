using UnityEngine;

/// <summary>
/// The level result screen: time, stars, best combo, kills, coin, experience and the drops, from
/// the clearing data the level sends; the reward button collects them.
/// </summary>
public class LevelClearingUI : UILogicBase<LevelClearingUI>
{
    public enum E_LevelType
    {
        ELEVEL_NORMAL_TYPE,
        ELEVEL_QTE_TYPE,
        PVE,
    }

    public LevelClearingAccessor m_accessor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuLevelClearing; }
    }

    protected override bool NeedModal
    {
        get { return true; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<LevelClearingAccessor>();
        }
        GUIGlobalEvent.Instance().OnSetLevelClearingDatas += SetLevelClearingDatas;
        GUIGlobalEvent.Instance().OnSetDevilSquareWinAward += SetDevilSquareWinAward;
        GUIGlobalEvent.Instance().OnSetQualifyWinDatas += SetQualifyWinDatas;
        GUIGlobalEvent.Instance().OnSetBossWinDatas += SetBossWinDatas;
        GUIGlobalEvent.Instance().OnSet1v1Win += Set1v1Win;
        GUIHelper.RegistButtonEvent(m_accessor.m_GetRewardBtn, GetRewardOnClick);
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnSetLevelClearingDatas -= SetLevelClearingDatas;
        GUIGlobalEvent.Instance().OnSetDevilSquareWinAward -= SetDevilSquareWinAward;
        GUIGlobalEvent.Instance().OnSetQualifyWinDatas -= SetQualifyWinDatas;
        GUIGlobalEvent.Instance().OnSetBossWinDatas -= SetBossWinDatas;
        GUIGlobalEvent.Instance().OnSet1v1Win -= Set1v1Win;
        base.DestroyMenuProc();
    }

    private void SetLevelClearingDatas(LevelPVEClearingData data)
    {
        m_accessor.m_LevelName.text = data.levelName;
        m_accessor.m_ClearTime.text = GUIHelper.ConvertTimeToString(data.clearedTime);
        for (int i = 0; i < m_accessor.m_Stars.Length; i++)
        {
            m_accessor.m_Stars[i].enabled = i < data.starCount;
        }
        m_accessor.m_MaxHit.text = data.maxHit.ToString();
        m_accessor.m_Kills.text = data.killmonstCount.ToString();
        m_accessor.m_Coin.text = data.coin.ToString();
        m_accessor.m_Exp.text = data.exp.ToString();
        int drops = data.dropItems == null ? 0 : data.dropItems.Length;
        for (int i = 0; i < m_accessor.m_DropItems.Length; i++)
        {
            UIVisitor cell = m_accessor.m_DropItems[i];
            bool used = i < drops && data.dropItems[i] != null && data.dropItems[i].Cfg != null;
            GUIHelper.ShowActive(cell.transform, used);
            if (used)
            {
                GUIHelper.FormatEquipView(cell.sprites[0], data.dropItems[i].Cfg, cell.sprites[1], true);
                cell.labels[0].text = data.dropItems[i].Count.ToString();
            }
        }
    }

    /// <summary>The devil square's end: the waves beaten, and its prizes as the drops.</summary>
    private void SetDevilSquareWinAward(int WN, LevelClearingAward[] awards)
    {
        m_accessor.m_Kills.text = WN.ToString();
        for (int i = 0; i < m_accessor.m_DropItems.Length; i++)
        {
            UIVisitor cell = m_accessor.m_DropItems[i];
            ItemConfig cfg = i < awards.Length ? ItemConfigManager.Instance().GetItemConfigFromCSV((uint)awards[i].itemID) : null;
            GUIHelper.ShowActive(cell.transform, cfg != null);
            if (cfg != null)
            {
                GUIHelper.FormatEquipView(cell.sprites[0], cfg, cell.sprites[1], true);
                cell.labels[0].text = awards[i].reward.ToString();
            }
        }
    }

    /// <summary>A won qualifying duel: its gold and honor, and no drops.</summary>
    private void SetQualifyWinDatas(int coin, int honor)
    {
        m_accessor.m_Coin.text = coin.ToString();
        m_accessor.m_Honor.text = honor.ToString();
        ShowDrops(null);
    }

    /// <summary>A boss fight's end: the rank as the title, the damage reward (the world boss's
    /// damage) as the hit, its experience, the rank's and the last hit's gold as the coin, the
    /// contribution as the count, and the rank's item as the drop.</summary>
    private void SetBossWinDatas(int rank, int dpsReward, int dpsExpReward, int rankReward, int comtributionReward, UIItem award, int lastHitReward, UIItem answerReward)
    {
        m_accessor.m_LevelName.text = GUIHelper.ParseStringTable(1050434) + rank;
        m_accessor.m_MaxHit.text = dpsReward.ToString();
        m_accessor.m_Exp.text = dpsExpReward.ToString();
        m_accessor.m_Coin.text = (rankReward + lastHitReward).ToString();
        m_accessor.m_Kills.text = comtributionReward.ToString();
        ShowDrops(award);
    }

    /// <summary>The union fight's end: the union's score as the count, the medals as the coin.</summary>
    private void Set1v1Win(int medal, int intergral, bool win)
    {
        m_accessor.m_Kills.text = intergral.ToString();
        m_accessor.m_Coin.text = medal.ToString();
        ShowDrops(null);
    }

    private void ShowDrops(UIItem award)
    {
        for (int i = 0; i < m_accessor.m_DropItems.Length; i++)
        {
            UIVisitor cell = m_accessor.m_DropItems[i];
            bool used = i == 0 && award != null && award.Cfg != null;
            GUIHelper.ShowActive(cell.transform, used);
            if (used)
            {
                GUIHelper.FormatEquipView(cell.sprites[0], award.Cfg, cell.sprites[1], true);
                cell.labels[0].text = award.Count.ToString();
            }
        }
    }

    private void GetRewardOnClick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
        Hide(true);
    }
}
