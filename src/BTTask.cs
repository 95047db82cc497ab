using System;

/// <summary>
/// One task of a behaviour: a step that reports whether it succeeded.
/// </summary>
public class BTTask
{
    private Func<bool> m_task;

    public BTTask(Func<bool> task)
    {
        m_task = task;
    }

    public bool Run()
    {
        return m_task != null && m_task();
    }
}
