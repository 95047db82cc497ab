/*
 * Lazily created singleton that caches the player's current task state from the server's
 * MobilePlayerTaskInfo. The write-only PlayerTaskInfo setter copies the ids, status and progress,
 * resolves the task config and marks the cache as initialised. The read properties return whatever
 * was last copied. Before the first assignment they return zeroes, a null config and Inited false.
 */
using System;

public class TaskInfo
{
    private static TaskInfo ms_Instance;

    private TaskInfo()
    {
    }

    public static TaskInfo Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new TaskInfo();
        }

        return ms_Instance;
    }

    #region Member

    private bool            m_bInited;

    private uint            m_uiTaskID;

    private TaskConfig      m_TaskCfg;

    private uint            m_uiPreTaskID;

    private EMobileTaskStatus  m_eTaskStatus;

    private int             m_iProgress;

    #endregion
    
    public MobilePlayerTaskInfo PlayerTaskInfo
    {
        set
        {
            m_uiTaskID = value.currentTaskID;
            m_uiPreTaskID = value.lastFinishedTaskID;
            m_eTaskStatus = (EMobileTaskStatus)value.currentTaskStatus;
            m_iProgress = (int)value.currentTaskProgress;

            // A task id of 0 means there is no current task: the config is cleared rather than
            // looked up, yet Inited still becomes true.
            if (m_uiTaskID != 0)
            {
                m_TaskCfg = TaskConfigManager.Instance().GetTaskConfig(m_uiTaskID);
            }
            else
            {
                // 未初始化
                m_TaskCfg = null;
            }

            m_bInited = true;
        }
    }
    

    public bool Inited
    {
        get
        {
            return m_bInited;
        }
    }

    public uint CurrentTask
    {
        get
        {
            return m_uiTaskID;
        }
    }

    public TaskConfig CurrentTaskCfg
    {
        get
        {
            return m_TaskCfg;
        }
    }

    public EMobileTaskStatus Status
    {
        get
        {
            return m_eTaskStatus;
        }
        set
        {
            // A status changed locally stays until the next PlayerTaskInfo assignment overwrites
            // it.
            m_eTaskStatus = value;
        }
    }

    public int Progress
    {
        get
        {
            return m_iProgress;
        }
    }

    public uint PreTask
    {
        get
        {
            return m_uiPreTaskID;
        }
    }
}
