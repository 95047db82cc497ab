using UnityEngine;

/// <summary>
/// The reward screen of the arena seasons and the online rewards: RefreshPVPPrizes hands it the
/// title, text, items and kind; its button takes the reward of that kind. Widgets: the window's
/// visitor; label 0 the title, 1 the text, then icon i with label i + 2 per item.
/// </summary>
public class RewarUI : UILogicBase<RewarUI>
{
    private RewarType m_type;
    private UIVisitor m_visitor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuRewardUI; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        m_visitor = uiCtrlObj.GetComponent<UIVisitor>();
        GUIGlobalEvent.Instance().OnRefreshPVPPrizes += OnRefreshPVPPrizes;
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnRefreshPVPPrizes -= OnRefreshPVPPrizes;
        base.DestroyMenuProc();
    }

    private void OnRefreshPVPPrizes(string season, string rankdata, UIItem[] items, RewarType type)
    {
        m_type = type;
        m_visitor.labels[0].text = season;
        m_visitor.labels[1].text = rankdata;
        for (int i = 0; i < m_visitor.sprites.Length && i + 2 < m_visitor.labels.Length; i++)
        {
            bool used = items != null && i < items.Length && items[i] != null && items[i].Cfg != null;
            m_visitor.sprites[i].enabled = used;
            m_visitor.labels[i + 2].text = used ? items[i].GetItemName() + " x" + items[i].Count : string.Empty;
            if (used)
            {
                GUIHelper.FormatEquipView(m_visitor.sprites[i], items[i].Cfg, null, true);
            }
        }
    }

    /// <summary>The arena's prizes go through GameStateCity's queue; an online reward is claimed
    /// here and the screen closes.</summary>
    void GetOnClick()
    {
        if (m_type == RewarType.PVP)
        {
            GUIGlobalEventHandler.Instance().GetPVPPrizes();
        }
        else if (m_type == RewarType.ONLINE)
        {
            NetworkProxy.SendMsg(new CGMobileGetOnlineRewardReq(), true, false);
            Hide();
        }
    }
}
