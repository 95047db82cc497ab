using UnityEngine;

/// <summary>
/// The reward screen of the arena seasons and the online rewards: RefreshPVPPrizes hands it the
/// title, text, items and kind; its button takes the reward of that kind.
/// </summary>
public class RewarUI : UILogicBase<RewarUI>
{
    private RewarType m_type;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuRewardUI; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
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
