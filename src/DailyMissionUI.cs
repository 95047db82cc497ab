/*
 * Builds the three reward lists of the daily mission screen as rows cloned from one hidden prefab.
 * It subscribes to the global events when the menu is built and unsubscribes when it is destroyed.
 * Reach-level and strengthen rows are drawn at once from their config tables, while action-point
 * rows wait for the list event. Row buttons and tab clicks go out through GUIGlobalEventHandler.
 * Tab switching comes back in through the toggle event, where ShowTab shows one grid and hides the
 * others.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The daily mission screen, three tabs: the level rewards of the role's job (ReachLevel_mobile,
/// taken ones from the server's reach-level info), the day's free action points (the list
/// NotificationManager hands it) and the strengthen rewards (ForgingEquipReward_mobile, taken ones
/// as NotificationManager marked them). A row's button asks DailyMissionManager for its reward;
/// the tabs and the close button go through GUIGlobalEventHandler too.
/// </summary>
public class DailyMissionUI : UILogicBase<DailyMissionUI>
{
    public DailyMissionAccessor m_accessor;

    /// <summary>
    /// Holds every row made by AddRow across all three grids. ClearRows uses each row's parent
    /// transform to tell which grid a row belongs to.
    /// </summary>
    private List<UIVisitor> m_rows = new List<UIVisitor>();
    // the reach-level gifts taken (config ids), from the last info
    private int[] m_receivedGifts = new int[0];

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuDailyMission; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<DailyMissionAccessor>();
        }
        // The prefab stays hidden as a template, and AddRow shows each clone it makes.
        GUIHelper.ShowActive(m_accessor.m_itemPrefab.transform, false);
        GlobalEvent.Instance().OnRewardToReachLevelDelegate += OnReachLevelInfo;
        GUIGlobalEventHandler.Instance().OnGetActionPointDelegate += ShowActionPoints;
        GUIGlobalEventHandler.Instance().OnDailyMissionApTipDelegate += ShowApTip;
        GUIGlobalEventHandler.Instance().OnDailyMissionStrengthRewardTip += ShowStrengthTip;
        GUIGlobalEventHandler.Instance().OnDailyMissionUIToggleDelegate += ShowTab;
        // Reach-level rows are first drawn with the empty taken list, so none shows as taken until
        // OnReachLevelInfo redraws them.
        ShowReachLevel();
        ShowStrength();
        ShowTab(EDailyMsToggle.ReachLevel);
    }

    protected override void DestroyMenuProc()
    {
        // Removes exactly the handlers added in InitMenuProc, so the events stop calling into this
        // menu after it is destroyed.
        GlobalEvent.Instance().OnRewardToReachLevelDelegate -= OnReachLevelInfo;
        GUIGlobalEventHandler.Instance().OnGetActionPointDelegate -= ShowActionPoints;
        GUIGlobalEventHandler.Instance().OnDailyMissionApTipDelegate -= ShowApTip;
        GUIGlobalEventHandler.Instance().OnDailyMissionStrengthRewardTip -= ShowStrengthTip;
        GUIGlobalEventHandler.Instance().OnDailyMissionUIToggleDelegate -= ShowTab;
        m_rows.Clear();
        base.DestroyMenuProc();
    }

    private void OnReachLevelInfo(RewardToReachLevel info)
    {
        // The info's array replaces the held one entirely, then the whole tab is rebuilt from it.
        m_receivedGifts = info.hasReceiveGift;
        ShowReachLevel();
    }

    private void ShowReachLevel()
    {
        List<ReachLevelConfig> configs = ReachLevelConfigManager.Instance().GetData((E_JOB_TYPE)MyPlayerInfo.Instance().JobType);
        UIGrid grid = m_accessor.m_reachLevelGrid;
        ClearRows(grid);
        for (int i = 0; i < configs.Count; i++)
        {
            ReachLevelConfig config = configs[i];
            // A config counts as taken when its ID appears in the last received list.
            bool received = System.Array.IndexOf(m_receivedGifts, config.ID) >= 0;
            // The config ID becomes the row's reward id, and the loop position becomes the row's
            // Index.
            UIVisitor row = AddRow(grid, "ReachLevel", i, (uint)config.ID, id => GUIGlobalEventHandler.Instance().GetReachLevelReward(id));
            row.labels[0].text = "Lv." + config.needLevel;
            row.labels[1].text = RewardText(config.Item1ID, config.Item1Num, config.Item2ID, config.Item2Num);
            // The button is enabled only when the reward is not yet taken and the role's level has
            // reached needLevel. For example, needLevel 30 at level 29 stays disabled.
            row.buttons[0].isEnabled = !received && MyPlayerInfo.Instance().Level >= config.needLevel;
        }
        grid.Reposition();
    }

    private void ShowActionPoints(List<DailyMissionActionPoint> points)
    {
        UIGrid grid = m_accessor.m_actionPointGrid;
        ClearRows(grid);
        for (int i = 0; i < points.Count; i++)
        {
            // Row ids come from each point's index field, not from its position in the list.
            UIVisitor row = AddRow(grid, "ActionPoint", i, (uint)points[i].index, id => GUIGlobalEventHandler.Instance().GetActionPoint(id));
            row.labels[0].text = points[i].des;
            row.labels[1].text = points[i].ap.ToString();
            row.buttons[0].isEnabled = !points[i].IsGetState;
        }
        grid.Reposition();
    }

    private void ShowStrength()
    {
        List<ForgingEquipConfig> configs = ForgingEquipConfigManager.Instance().GetData((E_JOB_TYPE)MyPlayerInfo.Instance().JobType);
        UIGrid grid = m_accessor.m_strengthGrid;
        ClearRows(grid);
        int level = NotificationManager.Instance().strengthLevel;
        // A null config list leaves the grid empty instead of throwing.
        for (int i = 0; configs != null && i < configs.Count; i++)
        {
            ForgingEquipConfig config = configs[i];
            UIVisitor row = AddRow(grid, "Strength", i, config.ID, id => GUIGlobalEventHandler.Instance().GetStrengthReward(id));
            row.labels[0].text = "+" + config.ForgingGrade;
            row.labels[1].text = RewardText(config.Item1ID, config.Item1Num, config.Item2ID, config.Item2Num, config.Item3ID, config.Item3Num);
            // The button is enabled when the config is not marked received and the strengthen
            // level is at least ForgingGrade. For example, level 7 enables the +5 and +7 rows but
            // not +10.
            row.buttons[0].isEnabled = !config.IsReceive && level >= config.ForgingGrade;
        }
        grid.Reposition();
    }

    private void ShowApTip(bool visible, int count)
    {
        GUIHelper.ShowActive(m_accessor.m_apTipLabel.transform, visible);
        m_accessor.m_apTipLabel.text = count.ToString();
    }

    // The strengthen rewards' marks change with the tip (NotificationManager recounts them first).
    private void ShowStrengthTip(bool visible, int count)
    {
        GUIHelper.ShowActive(m_accessor.m_strengthTipLabel.transform, visible);
        m_accessor.m_strengthTipLabel.text = count.ToString();
        ShowStrength();
    }

    private void ShowTab(EDailyMsToggle type)
    {
        // Exactly one grid shows for each of the three tab values; any other value hides all
        // three.
        GUIHelper.ShowActive(m_accessor.m_reachLevelGrid.transform, type == EDailyMsToggle.ReachLevel);
        GUIHelper.ShowActive(m_accessor.m_actionPointGrid.transform, type == EDailyMsToggle.ActionPoint);
        GUIHelper.ShowActive(m_accessor.m_strengthGrid.transform, type == EDailyMsToggle.Strength);
    }

    // "name xN" of each item (id, count pairs) the table names.
    private static string RewardText(params uint[] idNums)
    {
        List<string> names = new List<string>();
        // Steps through id and count pairs. The i + 1 bound skips a trailing unpaired value, and
        // an id of 0 or one with no item config adds nothing.
        for (int i = 0; i + 1 < idNums.Length; i += 2)
        {
            ItemConfig item = idNums[i] != 0 ? ItemConfigManager.Instance().GetItemConfigFromCSV(idNums[i]) : null;
            if (item != null)
            {
                names.Add(item.name + " x" + idNums[i + 1]);
            }
        }
        // Names are joined with single spaces. For example, the pairs (A, 2, 0, 0) yield only "A's
        // name x2".
        return string.Join(" ", names.ToArray());
    }

    private void ClearRows(UIGrid grid)
    {
        // Walks backwards so that RemoveAt does not shift rows still to be visited. Only rows
        // under this grid are destroyed, and the other tabs keep theirs.
        for (int i = m_rows.Count - 1; i >= 0; i--)
        {
            if (m_rows[i].transform.parent == grid.transform)
            {
                NGUITools.Destroy(m_rows[i].gameObject);
                m_rows.RemoveAt(i);
            }
        }
    }

    // A row whose button asks for the reward of id.
    private UIVisitor AddRow(UIGrid grid, string name, int index, uint id, System.Action<uint> request)
    {
        GameObject go = NGUITools.AddChild(grid.gameObject, m_accessor.m_itemPrefab.gameObject);
        GUIHelper.ShowActive(go.transform, true);
        UIVisitor row = go.GetComponent<UIVisitor>();
        row.indexStr = name;
        row.Index = index;
        // The click ignores its button argument and calls request with the id captured here, so
        // each row asks for its own reward.
        UIEventListener.Get(row.buttons[0].gameObject).onClick = button => request(id);
        m_rows.Add(row);
        return row;
    }

    /// <summary>
    /// Tab clicks only call SetDailyMissionUIToggle. The grids change in ShowTab, which listens on
    /// the toggle event.
    /// </summary>
    private void ReachLevelTabOnClick()
    {
        GUIGlobalEventHandler.Instance().SetDailyMissionUIToggle(EDailyMsToggle.ReachLevel);
    }

    private void ActionPointTabOnClick()
    {
        GUIGlobalEventHandler.Instance().SetDailyMissionUIToggle(EDailyMsToggle.ActionPoint);
    }

    private void StrengthTabOnClick()
    {
        GUIGlobalEventHandler.Instance().SetDailyMissionUIToggle(EDailyMsToggle.Strength);
    }

    private void CloseOnClick()
    {
        GUIGlobalEventHandler.Instance().SetCloseDailyMissionUI();
    }
}
