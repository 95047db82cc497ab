using UnityEngine;

/// <summary>
/// A boss's QTE finish (kept as TSingleton while the level has one; its presence makes the
/// clearing screen the QTE one): the boss waits at 1 HP for QteDuration seconds, the time left
/// is shown, and the boss dies when it runs out.
/// </summary>
public class QTEHandler
{
    private Monster m_Monster;
    private float m_fLeftTime;

    public Monster Monster
    {
        get { return m_Monster; }
    }

    public float LeftTime
    {
        get { return m_fLeftTime; }
    }

    public bool InQTE
    {
        get { return m_Monster != null && m_Monster.InQTE; }
    }

    public void QTEBegin(Monster monster)
    {
        m_Monster = monster;
        m_fLeftTime = monster.MonsterCfg.QteDuration > 0f ? monster.MonsterCfg.QteDuration : 3f;
        GUIGlobalEvent.Instance().SetQTELeftTime(m_fLeftTime);
    }

    public void Update()
    {
        if (m_Monster == null)
            return;
        m_fLeftTime = Mathf.Max(0f, m_fLeftTime - Time.unscaledDeltaTime);
        GUIGlobalEvent.Instance().SetQTELeftTime(m_fLeftTime);
        if (!m_Monster.InQTE || m_fLeftTime <= 0f)
        {
            m_Monster = null;
        }
    }
}
