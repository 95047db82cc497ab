/*
 * Shows the combined result of several sweeps in one window. RefreshSweepRewards opens the window
 * if needed, sums the results, fills the widgets and keeps the caller's close action. The close
 * button hides the window and then runs that action once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// What a sweep of a cleared level brought: experience and money summed over the sweeps, and the
/// prize items. Widgets: the window's visitor; labels 0 experience, 1 money, then icon i with
/// label i + 2 per item; button 0 closes and runs the owner's close action.
/// </summary>
public class SweepRewardUI : UILogicBase<SweepRewardUI>
{
    private UIVisitor m_visitor;
    private Action m_onClose;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuSweepReward; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        m_visitor = uiCtrlObj.GetComponent<UIVisitor>();
        GUIHelper.RegistButtonEvent(m_visitor.buttons[0].gameObject, CloseOnClick);
    }

    public void RefreshSweepRewards(List<GCMobileCopySweepRst> sweepRst, Action onClose)
    {
        if (!IsShowAndActive())
        {
            Show();
        }
        // Replaces any action left from an earlier refresh that was not yet closed, so only the
        // latest caller is told.
        m_onClose = onClose;
        uint exp = 0;
        uint money = 0;
        List<ItemInMsg_CSharp> prizes = new List<ItemInMsg_CSharp>();
        for (int i = 0; i < sweepRst.Count; i++)
        {
            exp += sweepRst[i].sweepExpVal;
            money += sweepRst[i].sweepMoneyNum;
            ItemInMsg_CSharp[] items = sweepRst[i].sweepPrizeItems;
            for (int j = 0; items != null && j < items.Length; j++)
            {
                // Null entries and entries with item type 0 are skipped, so they take no icon
                // slot; items {A, null, type 0, B} give two prizes.
                if (items[j] != null && items[j].itemType != 0)
                {
                    prizes.Add(items[j]);
                }
            }
        }
        m_visitor.labels[0].text = exp.ToString();
        m_visitor.labels[1].text = money.ToString();
        for (int i = 0; i < m_visitor.sprites.Length; i++)
        {
            // A slot shows a prize only if a prize is left for it and it has a count label. With 6
            // prizes and 4 sprites, the last 2 prizes are not shown.
            bool used = i < prizes.Count && i + 2 < m_visitor.labels.Length;
            m_visitor.sprites[i].enabled = used;
            if (i + 2 < m_visitor.labels.Length)
            {
                m_visitor.labels[i + 2].text = used ? "x" + prizes[i].itemDurableOrNum : string.Empty;
            }
            if (used)
            {
                ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(prizes[i].itemType);
                if (cfg != null)
                {
                    GUIHelper.FormatEquipView(m_visitor.sprites[i], cfg, null, true);
                }
            }
        }
    }

    private void CloseOnClick(GameObject go)
    {
        // The action is cleared before hiding and invoking, so it runs at most once. A refresh
        // started by the action can store a new action without it being wiped.
        Action onClose = m_onClose;
        m_onClose = null;
        Hide(true);
        if (onClose != null)
        {
            onClose();
        }
    }
}
