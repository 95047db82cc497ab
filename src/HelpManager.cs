/*
 * Lazily creates a single HelpManager. Its enter, exit and reset hooks are all empty, so fetching
 * the instance has no other effect.
 */
using UnityEngine;

public class HelpManager : ICommonManager
{
    private static HelpManager m_instance = null;

    public static HelpManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new HelpManager();
        }
        return m_instance;
    }

    public void OnEnter()
    {

    }

    public void OnExit()
    {
    }

    public void OnReset()
    {

    }
}
