using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fight statistics of the sacred ruins, over its prefab accessor: the user's group won or
/// lost with each side's rewards (the server's end of the ruins), and a row of each player's
/// statistics (the end's player info); a tap on it closes it.
/// </summary>
public class SacredRuinsBattleStatisticUI : UILogicBase<SacredRuinsBattleStatisticUI>
{
    public SacredRuinsBattleStatisticAccessor m_accessor;

    private CrossBattleEndPlayerInfo[] m_players;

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
        GUIGlobalEvent.Instance().OnSacredRuinsEndPlayerInfoNoti += HandleOnEndPlayerInfo;
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnSacredRuinsBattleStatistic -= HandleOnBattleStatistic;
        GUIGlobalEvent.Instance().OnSacredRuinsEndPlayerInfoNoti -= HandleOnEndPlayerInfo;
        base.DestroyMenuProc();
    }

    /// <summary>The user's group's result: its victory or its failure side shows (a result of 1 is a
    /// win); each side's award cells show its rewards.</summary>
    private void HandleOnBattleStatistic(int selfGroupResult, CrossBattleEndRewardItem[] winRewards, CrossBattleEndRewardItem[] loseRewards)
    {
        bool won = selfGroupResult == 1;
        GUIHelper.ShowActive(m_accessor.m_victoryBg.transform, won);
        GUIHelper.ShowActive(m_accessor.m_victoryBox.transform, won);
        GUIHelper.ShowActive(m_accessor.m_failureBg.transform, !won);
        GUIHelper.ShowActive(m_accessor.m_failureBox.transform, !won);
        ShowRewards(m_accessor.m_victoryAwardList, winRewards);
        ShowRewards(m_accessor.m_failureAwardList, loseRewards);
    }

    /// <summary>A cell for each reward of a known item, the rest hidden.</summary>
    private void ShowRewards(List<UIVisitor> cells, CrossBattleEndRewardItem[] rewards)
    {
        for (int i = 0; i < cells.Count; i++)
        {
            ItemConfig cfg = i < rewards.Length ? ItemConfigManager.Instance().GetItemConfigFromCSV(rewards[i].itemID) : null;
            GUIHelper.ShowActive(cells[i].transform, cfg != null);
            if (cfg != null)
            {
                GUIHelper.FormatEquipView(cells[i].sprites[0], cfg, cells[i].sprites[1], true);
                cells[i].labels[0].text = rewards[i].itemNum.ToString();
            }
        }
    }

    /// <summary>The players' statistics: a row each with the name, the kills and the points.</summary>
    private void HandleOnEndPlayerInfo(byte num, CrossBattleEndPlayerInfo[] players)
    {
        m_players = players;
        m_accessor.m_StatisticInfoWrapAssist.Create(num, num, m_accessor.m_StatisticItem, SetStatisticItem);
    }

    private void SetStatisticItem(Transform item, int index)
    {
        UIVisitor row = item.GetComponent<UIVisitor>();
        row.labels[0].text = m_players[index].roleName;
        row.labels[1].text = m_players[index].killNum.ToString();
        row.labels[2].text = m_players[index].point.ToString();
    }

    void OnModalClick()
    {
        Hide();
    }
}
