using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sacred ruins' screen: the entrance page with the ruins' open time and the match button,
/// and the match page listing the players matched so far (the city's replies), whose cancel
/// button leaves the queue.
/// </summary>
public class SacredRuinsUI : UILogicBase<SacredRuinsUI>
{
    public SacredRuinsAccessor m_accessor;

    private readonly List<string> m_matched = new List<string>();

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuSacredRuins; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<SacredRuinsAccessor>();
        }
        GUIGlobalEvent.Instance().OnSacredRuinsOpenStatus += HandleOnOpenStatus;
        GUIGlobalEvent.Instance().OnSacredRuinsMatchResult += HandleOnMatchResult;
        GUIGlobalEvent.Instance().OnSacredRuinsMatchPlayerEnd += HandleOnMatchPlayer;
        GUIHelper.RegistButtonEvent(m_accessor.m_MetchBtn.gameObject, go => GUIGlobalEventHandler.Instance().RequestSacredRuinsMecth());
        GUIHelper.ShowActive(m_accessor.m_Entrance, true);
        GUIHelper.ShowActive(m_accessor.m_Metch, false);
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnSacredRuinsOpenStatus -= HandleOnOpenStatus;
        GUIGlobalEvent.Instance().OnSacredRuinsMatchResult -= HandleOnMatchResult;
        GUIGlobalEvent.Instance().OnSacredRuinsMatchPlayerEnd -= HandleOnMatchPlayer;
        base.DestroyMenuProc();
    }

    /// <summary>
    /// Opens on the entrance page; the match button is usable only when enable is set. The ruins'
    /// open time is asked of the server.
    /// </summary>
    public void ShowWithEnableBtn(bool enable)
    {
        if (!IsShowAndActive())
        {
            Show();
        }
        GUIHelper.SetButtonActive(enable, m_accessor.m_MetchBtn);
        GUIGlobalEventHandler.Instance().RequestSacredRuinsGetOpenStatus();
    }

    /// <summary>The time the ruins stay open; closed, there is nothing to match.</summary>
    private void HandleOnOpenStatus(ECrossBattleStatusType type, uint seconds)
    {
        bool open = type == ECrossBattleStatusType.ECBST_OPENING && seconds > 0;
        GUIHelper.SetButtonActive(open, m_accessor.m_MetchBtn);
        if (open)
        {
            TimeCoolDown cd = TimeCoolDown.Begin(m_accessor.m_openTime, seconds);
            cd.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHMS;
        }
    }

    /// <summary>In the queue: the match page; out of it: the entrance page again.</summary>
    private void HandleOnMatchResult(bool success)
    {
        m_matched.Clear();
        GUIHelper.ShowActive(m_accessor.m_Entrance, !success);
        GUIHelper.ShowActive(m_accessor.m_Metch, success);
        m_accessor.m_TeamWrapAssist.Create(0, 0, m_accessor.m_HeadElement, SetMatchedPlayer);
    }

    /// <summary>A player matched: the match page's list shows each once.</summary>
    private void HandleOnMatchPlayer(CopyTeamInfoChg infoChg)
    {
        if (!m_matched.Contains(infoChg.roleName))
        {
            m_matched.Add(infoChg.roleName);
        }
        m_accessor.m_TeamWrapAssist.Create(m_matched.Count, m_matched.Count, m_accessor.m_HeadElement, SetMatchedPlayer);
    }

    private void SetMatchedPlayer(Transform item, int index)
    {
        item.GetComponent<UIVisitor>().labels[0].text = m_matched[index];
    }

    void CancelMetchBtnOnClick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().RequestSacredRuinsCancelMecth();
    }

    void CloseBtnOnClick(GameObject go)
    {
        Hide();
    }
}
