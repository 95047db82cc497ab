using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the count downs and other frame actions, in real time, and calls each one's finish
/// callback when it ends.
/// </summary>
public class CountDownManager : MonoBehaviour
{
    private List<ActionBase> m_actions = new List<ActionBase>();

    public void AddAction(ActionBase action)
    {
        if (action != null && !m_actions.Contains(action))
        {
            m_actions.Add(action);
        }
    }

    // null when none of the type runs
    public List<ActionBase> GetActions(ActionBase.Type type)
    {
        List<ActionBase> list = m_actions.FindAll(x => x.type == type && !x.IsStopped);
        return list.Count > 0 ? list : null;
    }

    // A new game: nothing of the last one keeps running.
    public void OnGameRestart()
    {
        m_actions.Clear();
    }

    void Update()
    {
        float dt = Time.unscaledDeltaTime;
        foreach (ActionBase action in m_actions.ToArray())
        {
            if (action.IsStopped)
            {
                m_actions.Remove(action);
                continue;
            }
            if (action.Tick(dt))
            {
                m_actions.Remove(action);
                if (action.OnFinishCallBack != null)
                {
                    action.OnFinishCallBack(action);
                }
            }
        }
    }
}
