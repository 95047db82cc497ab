using UnityEngine;

/// <summary>
/// The fight statistics of the sacred ruins, over its prefab accessor: the user's group won or
/// lost (the server's end of the ruins); a tap on it closes it.
/// </summary>
public class SacredRuinsBattleStatisticUI : UILogicBase<SacredRuinsBattleStatisticUI>
{
    public SacredRuinsBattleStatisticAccessor m_accessor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuSacredRuinsBattleStatistic; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<SacredRuinsBattleStatisticAccessor>();
        }
        GUIGlobalEvent.Instance().OnSacredRuinsBattleStatistic += HandleOnBattleStatistic;
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnSacredRuinsBattleStatistic -= HandleOnBattleStatistic;
        base.DestroyMenuProc();
    }

    /// <summary>The user's group's result: its victory or its failure side shows (a result of 1 is a win).</summary>
    private void HandleOnBattleStatistic(int selfGroupResult, CrossBattleEndRewardItem[] winRewards, CrossBattleEndRewardItem[] loseRewards)
    {
        bool won = selfGroupResult == 1;
        GUIHelper.ShowActive(m_accessor.m_victoryBg.transform, won);
        GUIHelper.ShowActive(m_accessor.m_victoryBox.transform, won);
        GUIHelper.ShowActive(m_accessor.m_failureBg.transform, !won);
        GUIHelper.ShowActive(m_accessor.m_failureBox.transform, !won);
    }

    void OnModalClick()
    {
        Hide();
    }
}
