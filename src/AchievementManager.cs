/*
 * Keeps three maps filled by server events: the reached flags and the rewarded flags by
 * achievement id, and the progress values by condition. The constructor subscribes the handlers
 * when Instance is first called. A list download comes as a begin event that clears the flag maps,
 * data pages that fill them, and an end event that sends every known achievement to the screen.
 * The progress values follow the same begin and page pattern. List end, change and reward replies
 * end in NotifyReward, which does nothing while m_inBattle is set, so exitBattle sends the state
 * as it then stands.
 */
using System.Collections.Generic;

/// <summary>
/// The player's achievements: which are reached and rewarded, and the progress values of their
/// conditions, as the server's pages and change notices hand them. In a battle the reward tip
/// waits until the battle ends. Opening the achievement menu shows its screen and asks the server
/// for the values and the list; the screen gets the list, each changed achievement (at its group's
/// index in the grouped table) and a popup for each one newly reached; its reward button asks for
/// the reward.
/// </summary>
public class AchievementManager
{
    private static AchievementManager m_instance;

    public static AchievementManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new AchievementManager();
        }
        return m_instance;
    }

    // id -> reached, rewarded
    private Dictionary<int, bool> m_established = new Dictionary<int, bool>();
    private Dictionary<int, bool> m_rewarded = new Dictionary<int, bool>();
    // condition -> value
    private Dictionary<int, int> m_params = new Dictionary<int, int>();
    private bool m_inBattle;

    /// <summary>
    /// Private, so the subscriptions are made once, through Instance; OnReset clears the data but
    /// keeps them.
    /// </summary>
    AchievementManager()
    {
        GlobalEvent ge = GlobalEvent.Instance();
        ge.OnAchievementListPageBeginRst += HandleListBegin;
        ge.OnAchievementListPageDataRst += HandleListData;
        ge.OnAchievementListPageEndRst += HandleListEnd;
        ge.OnAchievementChangeRst += HandleChange;
        ge.OnAchievementGetRewardRst += HandleGetReward;
        ge.OnAchievementParamListPageBeginRst += HandleParamBegin;
        ge.OnAchievementParamListPageDataRst += HandleParamData;
        ge.OnAchievementParamChangeRst += HandleParamChange;
        GUIGlobalEventHandler.Instance().OnOpenAchievementMenu += HandleOpenMenu;
        GUIGlobalEventHandler.Instance().OnAchievementPrizes += RequestReward;
    }

    /// <summary>
    /// An id counts when it is reached and its rewarded flag is false or missing: with established
    /// {3: true} and no entry 3 in m_rewarded, this is true.
    /// </summary>
    public bool hasReward
    {
        get
        {
            foreach (KeyValuePair<int, bool> kv in m_established)
            {
                bool rewarded;
                if (kv.Value && !(m_rewarded.TryGetValue(kv.Key, out rewarded) && rewarded))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool checkAchievementIsAchieved(int id)
    {
        bool reached;
        return m_established.TryGetValue(id, out reached) && reached;
    }

    /// <summary>
    /// A condition with no value received yields 0, since TryGetValue leaves the default.
    /// </summary>
    public int GetParam(int condition)
    {
        int value;
        m_params.TryGetValue(condition, out value);
        return value;
    }

    public void OnEnter()
    {
        GUIGlobalEventHandler.Instance().OpenAchievementMenu();
    }

    public void enterBattle()
    {
        m_inBattle = true;
    }

    public void exitBattle()
    {
        m_inBattle = false;
        NotifyReward();
    }

    public void OnReset()
    {
        m_established.Clear();
        m_rewarded.Clear();
        m_params.Clear();
        m_inBattle = false;
    }

    void HandleOpenMenu()
    {
        ComponentSingleton<AChievementUI>.Ins.Show();
        NetworkProxy.SendMsg(new CGMobileAchievementParamListReq());
        NetworkProxy.SendMsg(new CGMobileAchievementListReq());
    }

    void RequestReward(int id)
    {
        NetworkProxy.SendMsg(new CGMobileAchievementGetRewardReq { id = id });
    }

    AchievementItem GetItem(int id)
    {
        bool rewarded;
        m_rewarded.TryGetValue(id, out rewarded);
        // Builds a new item from both maps; an unknown id gives isEstablished 0 and isRewarded 0.
        return new AchievementItem { id = (uint)id, isEstablished = checkAchievementIsAchieved(id) ? 1 : 0, isRewarded = rewarded ? 1 : 0 };
    }

    // The screen shows the achievement's group (the grouped table's row of its head).
    void RefreshItem(int id)
    {
        AchievementConfig config = AchievementConfigManager.Instance().getConfig(id);
        if (config != null)
        {
            // The index is the group's row, found from the head id; an id without a config is not
            // refreshed, and the screen ignores an index outside its rows.
            GUIGlobalEvent.Instance().RefreshAchievementitem(GetItem(id), AchievementConfigManager.Instance().getHeadIdIndex(config.headId));
        }
    }

    void HandleListEnd()
    {
        List<AchievementItem> items = new List<AchievementItem>();
        // Only ids in m_established are sent; HandleListData sets both maps for each id, so they
        // normally share keys.
        foreach (int id in m_established.Keys)
        {
            items.Add(GetItem(id));
        }
        GUIGlobalEvent.Instance().RefreshAchievementList(items.ToArray());
        NotifyReward();
    }

    void HandleListBegin()
    {
        m_established.Clear();
        m_rewarded.Clear();
    }

    void HandleListData(AchievementListPage page)
    {
        // Bounded by both count and the array length, so a count larger than the page cannot read
        // past it.
        for (int i = 0; i < page.count && i < page.items.Length; i++)
        {
            AchievementItem item = page.items[i];
            m_established[(int)item.id] = item.isEstablished != 0;
            m_rewarded[(int)item.id] = item.isRewarded != 0;
        }
    }

    void HandleChange(int id, int isEstablished, int isRewarded)
    {
        // Worked out before the flags are overwritten, so the popup shows only when an id goes
        // from not reached to reached; a repeated notice for an id already reached shows none.
        bool reached = !checkAchievementIsAchieved(id) && isEstablished != 0;
        m_established[id] = isEstablished != 0;
        m_rewarded[id] = isRewarded != 0;
        RefreshItem(id);
        if (reached)
        {
            if (!ComponentSingleton<ACPopupUI>.Ins.IsShow)
            {
                ComponentSingleton<ACPopupUI>.Ins.Show();
            }
            GUIGlobalEvent.Instance().NoticeACPopup(GetItem(id));
        }
        NotifyReward();
    }

    // result 1: the reward is taken.
    void HandleGetReward(int reward, int rewardNum, int id, int result)
    {
        // Any other result leaves the flags as they are and sends no notice.
        if (result != 1)
        {
            return;
        }
        m_rewarded[id] = true;
        RefreshItem(id);
        NotifyReward();
    }

    void HandleParamBegin()
    {
        m_params.Clear();
    }

    void HandleParamData(AchievementParamListPage page)
    {
        // Both arrays are PAGE_SIZE long, so the bound on conditions also holds for values.
        for (int i = 0; i < page.count && i < page.conditions.Length; i++)
        {
            m_params[page.conditions[i]] = page.values[i];
        }
    }

    void HandleParamChange(int condition, int value)
    {
        // No row is redrawn here; ShowRow reads GetParam when the screen next shows the row.
        m_params[condition] = value;
    }

    void NotifyReward()
    {
        if (!m_inBattle)
        {
            GlobalEvent.Instance().NotifyHasAchievementReward(hasReward);
        }
    }
}
