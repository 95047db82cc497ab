using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A test robot driven by states, tasks and events: the subclass registers its tasks in the
/// order they run; the first runs on Start, and each event handled (TryHandleEvent, called from
/// the subclass's Update) runs the next one. The state is the subclass's to set.
/// </summary>
public class RobotBehaviourBase<TState, CState, TTask, CTask, TEvent, CEvent> : MonoBehaviour
{
    private List<KeyValuePair<TTask, BTTask>> m_listTasks = new List<KeyValuePair<TTask, BTTask>>();
    private Queue<TEvent> m_queueEvents = new Queue<TEvent>();
    private int m_iNextTask;

    public TState State { get; private set; }

    /// <summary>The task that ran last, and whether it succeeded.</summary>
    public TTask LastTask { get; private set; }
    public bool LastTaskResult { get; private set; }

    void Start()
    {
        if (InitHandlers())
            _RunNextTask();
    }

    public virtual bool InitHandlers()
    {
        m_listTasks.Clear();
        m_queueEvents.Clear();
        m_iNextTask = 0;
        return true;
    }

    protected void SetState(TState state)
    {
        State = state;
    }

    protected void RegisterTask(TTask task, BTTask handler)
    {
        m_listTasks.Add(new KeyValuePair<TTask, BTTask>(task, handler));
    }

    protected void AddEvent(TEvent evt)
    {
        m_queueEvents.Enqueue(evt);
    }

    /// <summary>Handles one queued event: the next task runs.</summary>
    protected void TryHandleEvent()
    {
        if (m_queueEvents.Count == 0)
            return;
        TEvent evt = m_queueEvents.Dequeue();
        if (Logger.ms_bEnabled) Logger.Log("[Robot] event " + evt + " in state " + State);
        _RunNextTask();
    }

    private void _RunNextTask()
    {
        if (m_iNextTask >= m_listTasks.Count)
            return;
        KeyValuePair<TTask, BTTask> task = m_listTasks[m_iNextTask++];
        LastTask = task.Key;
        LastTaskResult = task.Value.Run();
    }
}
