using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The achievement list screen: a row for each group of the achievement table (its chain of
/// achievements, pre to next), showing the group's first achievement whose reward is not taken
/// (the last when all are): its name, the progress of its condition against its target, its
/// reward, and a reward button that is enabled once it is reached. The list and each change come
/// from AchievementManager; the button asks it for the reward. The close button closes it.
/// </summary>
public class AChievementUI : UILogicBase<AChievementUI>
{
    public AchievementAccessor m_accessor;

    // id -> the server's state of it
    private Dictionary<int, AchievementItem> m_items = new Dictionary<int, AchievementItem>();
    private List<UIVisitor> m_rows = new List<UIVisitor>();
    // the achievement each row shows
    private List<int> m_rowIds = new List<int>();

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuAchievement; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<AchievementAccessor>();
        }
        GUIHelper.ShowActive(m_accessor.m_itemPrefab.transform, false);
        GUIGlobalEvent.Instance().OnRefreshAchievementList += RefreshList;
        GUIGlobalEvent.Instance().OnRefreshAchievementitem += RefreshItem;
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnRefreshAchievementList -= RefreshList;
        GUIGlobalEvent.Instance().OnRefreshAchievementitem -= RefreshItem;
        m_items.Clear();
        m_rows.Clear();
        m_rowIds.Clear();
        base.DestroyMenuProc();
    }

    private void RefreshList(AchievementItem[] items)
    {
        m_items.Clear();
        foreach (AchievementItem item in items)
        {
            m_items[(int)item.id] = item;
        }
        foreach (UIVisitor row in m_rows)
        {
            NGUITools.Destroy(row.gameObject);
        }
        m_rows.Clear();
        m_rowIds.Clear();
        AchievementConfig[] groups = AchievementConfigManager.Instance().getGroupedList();
        for (int i = 0; i < groups.Length; i++)
        {
            GameObject go = NGUITools.AddChild(m_accessor.m_grid.gameObject, m_accessor.m_itemPrefab.gameObject);
            GUIHelper.ShowActive(go.transform, true);
            UIVisitor row = go.GetComponent<UIVisitor>();
            row.indexStr = "Achievement";
            row.Index = i;
            UIEventListener.Get(row.buttons[0].gameObject).onClick = RewardOnClick;
            m_rows.Add(row);
            m_rowIds.Add(0);
            ShowRow(i, groups[i]);
        }
        m_accessor.m_grid.Reposition();
    }

    private void RefreshItem(AchievementItem item, int index)
    {
        if (index < 0 || index >= m_rows.Count)
        {
            return;
        }
        m_items[(int)item.id] = item;
        ShowRow(index, AchievementConfigManager.Instance().getGroupedList()[index]);
    }

    private bool IsRewarded(int id)
    {
        AchievementItem item;
        return m_items.TryGetValue(id, out item) && item.isRewarded != 0;
    }

    private void ShowRow(int index, AchievementConfig config)
    {
        while (config.nextId != 0 && IsRewarded(config.id))
        {
            config = AchievementConfigManager.Instance().getConfig(config.nextId);
        }
        AchievementItem item;
        bool reached = m_items.TryGetValue(config.id, out item) && item.isEstablished != 0;
        UIVisitor row = m_rows[index];
        m_rowIds[index] = config.id;
        row.labels[0].text = config.name;
        row.labels[1].text = Mathf.Min(AchievementManager.Instance().GetParam(config.condition), config.param1) + "/" + config.param1;
        ItemConfig reward = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)config.reward);
        row.labels[2].text = (reward != null ? reward.name : string.Empty) + " x" + config.rewardNum;
        row.buttons[0].isEnabled = reached && !IsRewarded(config.id);
    }

    private void RewardOnClick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().AchievementPrizes(m_rowIds[go.transform.parent.GetComponent<UIVisitor>().Index]);
    }

    private void CloseBtnOnClick()
    {
        Hide(true);
    }
}
