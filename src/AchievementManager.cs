using System.Collections.Generic;

/// <summary>
/// The player's achievements: which are reached and rewarded, and the progress values of their
/// conditions, as the server's pages and change notices hand them. In a battle the reward tip
/// waits until the battle ends.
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

    AchievementManager()
    {
        GlobalEvent ge = GlobalEvent.Instance();
        ge.OnAchievementListPageBeginRst += HandleListBegin;
        ge.OnAchievementListPageDataRst += HandleListData;
        ge.OnAchievementListPageEndRst += NotifyReward;
        ge.OnAchievementChangeRst += HandleChange;
        ge.OnAchievementGetRewardRst += HandleGetReward;
        ge.OnAchievementParamListPageBeginRst += HandleParamBegin;
        ge.OnAchievementParamListPageDataRst += HandleParamData;
        ge.OnAchievementParamChangeRst += HandleParamChange;
    }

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

    void HandleListBegin()
    {
        m_established.Clear();
        m_rewarded.Clear();
    }

    void HandleListData(AchievementListPage page)
    {
        for (int i = 0; i < page.count && i < page.items.Length; i++)
        {
            AchievementItem item = page.items[i];
            m_established[(int)item.id] = item.isEstablished != 0;
            m_rewarded[(int)item.id] = item.isRewarded != 0;
        }
    }

    void HandleChange(int id, int isEstablished, int isRewarded)
    {
        m_established[id] = isEstablished != 0;
        m_rewarded[id] = isRewarded != 0;
        NotifyReward();
    }

    // result 0: the reward is taken.
    void HandleGetReward(int reward, int rewardNum, int id, int result)
    {
        if (result != 0)
        {
            Helper.ShowOpFeedback(result);
            return;
        }
        m_rewarded[id] = true;
        NotifyReward();
    }

    void HandleParamBegin()
    {
        m_params.Clear();
    }

    void HandleParamData(AchievementParamListPage page)
    {
        for (int i = 0; i < page.count && i < page.conditions.Length; i++)
        {
            m_params[page.conditions[i]] = page.values[i];
        }
    }

    void HandleParamChange(int condition, int value)
    {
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
