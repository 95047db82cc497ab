using UnityEngine;

/// <summary>
/// The main quest in the city: shows the current task (TaskInfo) on the main menu's mission HUD,
/// plays dialogs section by section in DialogUI, and walks the local player to an NPC
/// (GlobalEvent.PathFindingToNpc); on arrival the NPC's dialog plays, and its end reports a chat
/// task with that NPC done. Path finding stops when a menu or the chat opens or the player is
/// moved away. OnExit drops the instance; the next Instance() subscribes again.
/// </summary>
public class TaskHandler : TSingleton<TaskHandler>
{
    // How near (on the ground) the player must come to the NPC to talk to it.
    private const float ARRIVE_DISTANCE = 2f;

    private uint m_uiShownTask;
    private EMobileTaskStatus m_eShownStatus;
    private bool m_bShown;

    private bool m_bPathFinding;
    private uint m_uiTargetNpcCfgID;

    private DialogConfig m_Dialog;
    private int m_iSection;
    private float m_fWaitTime;
    private int m_iPerChar;
    private bool m_bWriterEffect;
    // The NPC whose dialog plays, 0 for a dialog the level plays.
    private uint m_uiDialogNpcCfgID;

    private TaskHandler()
    {
        GlobalEvent.Instance().OnPathFindingToNpc += PathFindingToNpc;
        GUIGlobalEventHandler h = GUIGlobalEventHandler.Instance();
        h.OnRequestNextDialog += NextDialog;
        h.OnClickDialogSkip += EndDialog;
        h.OnRequestExitDialog += EndDialog;
    }

    public void OnExit()
    {
        GlobalEvent.Instance().OnPathFindingToNpc -= PathFindingToNpc;
        GUIGlobalEventHandler h = GUIGlobalEventHandler.Instance();
        h.OnRequestNextDialog -= NextDialog;
        h.OnClickDialogSkip -= EndDialog;
        h.OnRequestExitDialog -= EndDialog;
        ResetPathFinding();
        m_Dialog = null;
        Release();
    }

    public void Update()
    {
        if (!m_bPathFinding)
        {
            return;
        }
        LocalPlayer player = ActorManager.Instance().LocalPlayer;
        Npc npc = ActorManager.Instance().GetNpcByNpcCfgID(m_uiTargetNpcCfgID);
        if (player == null || npc == null)
        {
            ResetPathFinding();
            return;
        }
        Vector3 offset = npc.Position - player.Position;
        offset.y = 0;
        if (offset.magnitude <= ARRIVE_DISTANCE)
        {
            ResetPathFinding();
            if (npc.NpcCfg != null && npc.NpcCfg.DialogID != 0)
            {
                BeginDialog(npc.NpcCfg.DialogID, ENpcDlgType.Normal, 0f, 0, false);
                m_uiDialogNpcCfgID = npc.NpcCfg.ID;
            }
        }
    }

    /// <summary>
    /// Shows the current task on the mission HUD (nothing when there is none); without bForce only
    /// when the task or its status changed since the last time.
    /// </summary>
    public void RefreshTaskUI(bool bForce)
    {
        TaskInfo info = TaskInfo.Instance();
        if (!bForce && m_bShown && m_uiShownTask == info.CurrentTask && m_eShownStatus == info.Status)
        {
            return;
        }
        m_bShown = true;
        m_uiShownTask = info.CurrentTask;
        m_eShownStatus = info.Status;

        TaskConfig cfg = info.CurrentTaskCfg;
        if (cfg == null)
        {
            GUIGlobalEvent.Instance().ShowMissionHUD(null, null);
            return;
        }
        UIMissionData data = new UIMissionData();
        data.mType = UIMissionData.Type.NPCPIC;
        data.status = info.Status == EMobileTaskStatus.EMobileTaskInProcedure
            ? UIMissionData.EMissionStatus.Executing : UIMissionData.EMissionStatus.Complete;
        data.msg = info.Progress.ToString();
        GUIGlobalEvent.Instance().ShowMissionHUD(data, GoDoTask);
    }

    // The task HUD's button: a monster to kill is found on the world map.
    void GoDoTask()
    {
        TaskConfig cfg = TaskInfo.Instance().CurrentTaskCfg;
        if (cfg != null && cfg.TaskType == ETaskCondType.EMobileTaskCondKillMonster
            && !ComponentSingleton<WorldMapUI>.Ins.IsShowAndActive())
        {
            WorldMapManager.Instance().OnEnter();
        }
    }

    /// <summary>
    /// The current task's reward items; the task table of this build lists none.
    /// </summary>
    public UIItem[] GetTaskRewards()
    {
        return new UIItem[0];
    }

    public void ResetPathFinding()
    {
        if (!m_bPathFinding)
        {
            return;
        }
        m_bPathFinding = false;
        m_uiTargetNpcCfgID = 0;
        LocalPlayer player = ActorManager.Instance().LocalPlayer;
        if (player != null)
        {
            player.ActorEvent.RequestStop();
        }
    }

    void PathFindingToNpc(uint uiNpcCfgID)
    {
        LocalPlayer player = ActorManager.Instance().LocalPlayer;
        Npc npc = ActorManager.Instance().GetNpcByNpcCfgID(uiNpcCfgID);
        if (player == null || npc == null)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.LogWarning("TaskHandler: no path to npc " + uiNpcCfgID);
            }
            return;
        }
        m_bPathFinding = true;
        m_uiTargetNpcCfgID = uiNpcCfgID;
        player.ActorEvent.RequestMoveToTarget(npc.Position, player.Speed, -1);
    }

    /// <summary>
    /// Closes the open menus (they come back when the dialog ends) and shows the dialog's first
    /// section; a dialog missing from the table is skipped.
    /// </summary>
    public void BeginDialog(uint uiDialogID, ENpcDlgType eType, float fWaitTime, int iPerChar, bool bWriterEffect)
    {
        DialogConfig cfg = DialogConfigManager.Instance().GetDialogConfig(uiDialogID);
        if (cfg == null || cfg.DialogSections == null || cfg.DialogSections.Length == 0)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.LogWarning("TaskHandler: no dialog " + uiDialogID);
            }
            return;
        }
        m_Dialog = cfg;
        m_iSection = 0;
        m_fWaitTime = fWaitTime;
        m_iPerChar = iPerChar;
        m_bWriterEffect = bWriterEffect;
        m_uiDialogNpcCfgID = 0;

        MenuPlatform.Ins.CloseAndCacheMenus();
        ComponentSingleton<DialogUI>.Ins.Show();
        ShowSection();
    }

    void ShowSection()
    {
        bool isEnd = m_iSection == m_Dialog.DialogSections.Length - 1;
        GUIGlobalEvent.Instance().RefreshDialogInfo(m_Dialog.DialogSections[m_iSection], isEnd, m_fWaitTime, m_iPerChar, m_bWriterEffect);
    }

    void NextDialog()
    {
        if (m_Dialog == null)
        {
            return;
        }
        m_iSection++;
        if (m_iSection < m_Dialog.DialogSections.Length)
        {
            ShowSection();
        }
        else
        {
            EndDialog();
        }
    }

    public void EndDialog()
    {
        if (m_Dialog == null)
        {
            return;
        }
        m_Dialog = null;
        ComponentSingleton<DialogUI>.Ins.Hide(true);
        MenuPlatform.Ins.OpenAllCacheMenus();

        // Talking to the NPC the current task names finishes that task's chat.
        TaskConfig cfg = TaskInfo.Instance().CurrentTaskCfg;
        if (m_uiDialogNpcCfgID != 0 && cfg != null && cfg.TaskType != ETaskCondType.EMobileTaskCondKillMonster
            && cfg.TaskCondID == (int)m_uiDialogNpcCfgID)
        {
            CGMobileFinishNpcChatTask req = new CGMobileFinishNpcChatTask();
            req.taskTypeID = cfg.ID;
            req.npcTypeID = m_uiDialogNpcCfgID;
            NetworkProxy.SendMsg(req);
        }
        m_uiDialogNpcCfgID = 0;
    }
}
