/*
 * Gathers the exchange ids the server streams back, keeps how many of each the player has already
 * received, and rebuilds the panel rows whenever progress or a reward result comes in. m_open
 * makes repeated OnEnter calls subscribe only once and OnExit unsubscribe only once. m_waiting
 * lets only replies to this manager's own request add ids, and it stays true until a reply marked
 * end arrives. OnExit clears ids, counts and the waiting flag, so the next OnEnter starts from
 * nothing.
 */
using System.Collections.Generic;

/// <summary>
/// The exchange panel opened from the main window: OnEnter shows it and asks the server for the
/// live exchanges and the player's use of them; the rows go to the panel through
/// GUIGlobalEvent.OnRefreshExchangeInMainUIInfoDeleaget. Rows are built the same way as in the
/// activity window (OpenActivityManager).
/// </summary>
public class ExchangeInMainUIManager : ICommonManager
{
    private static ExchangeInMainUIManager m_instance;

    public static ExchangeInMainUIManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new ExchangeInMainUIManager();
        }
        return m_instance;
    }

    /// <summary>
    /// m_exchangeIDs holds the ids from the server's replies, and m_exchangeRcv maps an exchange id
    /// to the count already received.
    /// </summary>
    private List<ushort> m_exchangeIDs = new List<ushort>();
    private Dictionary<ushort, ushort> m_exchangeRcv = new Dictionary<ushort, ushort>();
    private bool m_waiting;
    private bool m_open;

    public void OnEnter()
    {
        if (!m_open)
        {
            m_open = true;
            GlobalEvent.Instance().OnExchangeFromLocalDelegate += OnExchangeFromLocal;
            GlobalEvent.Instance().OnExchangeProgressDataDelegate += OnExchangeProgressData;
            GlobalEvent.Instance().OnGetExchangeItemRstDelegate += OnGetExchangeItemRst;
            GUIGlobalEventHandler.Instance().OnExchangeInMainUISendRequesetDelegate += SendRequest;
            GUIGlobalEventHandler.Instance().OnGetExchangeInMainRewardDelegate += OnGetReward;
        }
        ComponentSingleton<ExchangeInMainUI>.Ins.Show();
        SendRequest();
    }

    public void OnExit()
    {
        if (m_open)
        {
            m_open = false;
            GlobalEvent.Instance().OnExchangeFromLocalDelegate -= OnExchangeFromLocal;
            GlobalEvent.Instance().OnExchangeProgressDataDelegate -= OnExchangeProgressData;
            GlobalEvent.Instance().OnGetExchangeItemRstDelegate -= OnGetExchangeItemRst;
            GUIGlobalEventHandler.Instance().OnExchangeInMainUISendRequesetDelegate -= SendRequest;
            GUIGlobalEventHandler.Instance().OnGetExchangeInMainRewardDelegate -= OnGetReward;
        }
        ComponentSingleton<ExchangeInMainUI>.Ins.Hide(true);
        m_exchangeIDs.Clear();
        m_exchangeRcv.Clear();
        m_waiting = false;
    }

    public void OnReset()
    {
        OnExit();
    }

    void SendRequest()
    {
        // Clearing first means a repeated request rebuilds the id list rather than appending
        // duplicates to it.
        m_exchangeIDs.Clear();
        m_waiting = true;
        NetworkProxy.SendMsg(new CGMobileExchangeItemReq(), true, false);
    }

    void OnExchangeFromLocal(GCMobileExchangeItemRes data, bool inMainUI)
    {
        // Replies meant for the activity window (inMainUI false), and replies arriving after the
        // end marker or after OnExit, add nothing.
        if (!inMainUI || data == null || !m_waiting)
        {
            return;
        }
        OpenActivityManager.CollectExchangeIDs(data.baseInfo, m_exchangeIDs);
        // The id list may arrive over several replies; only the one flagged end stops collection.
        if (data.end)
        {
            m_waiting = false;
        }
    }

    void OnExchangeProgressData(GCMobileExchangeInfoInPlayerRes data)
    {
        OpenActivityManager.ReadExchangeProgress(data, m_exchangeRcv);
        // Runs on every progress reply; if no ids have arrived yet, Refresh does nothing and the
        // counts wait for the next refresh.
        Refresh();
    }

    void Refresh()
    {
        if (m_exchangeIDs.Count == 0)
        {
            // With no ids there are no rows to build, so the panel keeps what it shows.
            return;
        }
        Dictionary<ushort, List<OpenActivityManager.ConvertItemDetail>> byTag = OpenActivityManager.BuildConvertDetails(m_exchangeIDs, m_exchangeRcv);
        foreach (KeyValuePair<ushort, List<OpenActivityManager.ConvertItemDetail>> pair in byTag)
        {
            // One event per group that BuildConvertDetails returns, carrying that group's key and
            // rows.
            GUIGlobalEvent.Instance().SetRefreshExchangeInMainUIInfo(pair.Key, pair.Value);
        }
    }

    void OnGetReward(ushort activityId)
    {
        OpenActivityManager.SendExchangeItem(activityId);
    }

    void OnGetExchangeItemRst(OperationActionSysRst rst, ushort activityId, ushort alreadyRcvNum)
    {
        // Results for exchanges this panel did not list are ignored.
        if (!m_exchangeIDs.Contains(activityId))
        {
            return;
        }
        if (rst != OperationActionSysRst.E_OperationActionSys_OK)
        {
            // On failure the message for the result code is shown and the stored counts stay as
            // they were.
            Helper.showOpMsg((int)rst);
            return;
        }
        // On success the server's received count replaces the local one, and then the rows are
        // rebuilt.
        m_exchangeRcv[activityId] = alreadyRcvNum;
        Refresh();
    }
}
