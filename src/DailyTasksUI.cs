using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The daily task board's screen, over the board (DailyTasksManager; the city runs the board's
/// requests, GameStateCity). It shows what the city hands it: the dice left, the die's steps, the
/// round's progress and boxes, the task of the player's square, a random square's award. The roll
/// button throws the die; once the die has rolled (ROLL_TIME) the screen tells the city to walk.
/// The task's buttons go to it, abandon it, complete it at once or take its gift; an open box's
/// button takes it; the close button leaves the board.
/// </summary>
public class DailyTasksUI : UILogicBase<DailyTasksUI>
{
    private const float ROLL_TIME = 1f;

    public DailyTasksAccessor m_accessor;

    // A roll was asked for: the next steps shown are the die's.
    private bool m_rolling;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuDailyTasks; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<DailyTasksAccessor>();
        }
        GUIHelper.RegistButtonEvent(m_accessor.m_diceBtn.gameObject, DiceOnClick);
        GUIHelper.RegistButtonEvent(m_accessor.m_goBtn.gameObject, delegate { GUIGlobalEventHandler.Instance().RequestGoToDoDailyTask(); });
        GUIHelper.RegistButtonEvent(m_accessor.m_abandonBtn.gameObject, delegate { GUIGlobalEventHandler.Instance().RequestAbandonTask(); });
        GUIHelper.RegistButtonEvent(m_accessor.m_completeBtn.gameObject, delegate { GUIGlobalEventHandler.Instance().RequestCompleteTaskRN(); });
        GUIHelper.RegistButtonEvent(m_accessor.m_giftBtn.gameObject, delegate { GUIGlobalEventHandler.Instance().RequestGetTaskGiftByDailyTask(); });
        foreach (UIButton box in m_accessor.m_boxBtns)
        {
            box.isEnabled = false;
            GUIHelper.RegistButtonEvent(box.gameObject, BoxOnClick);
        }
        SetRemainCount(DailyTaskInfo.Instance().GetCanUseCount(), DailyTaskInfo.Instance().maxUseCount);

        GUIGlobalEvent g = GUIGlobalEvent.Instance();
        g.OnSetDailyTaskRemainCount += SetRemainCount;
        g.OnActiveDailyTask_BeginBtn += ActiveBeginBtn;
        g.OnRefreshDailyTasksStepNum += RefreshStep;
        g.OnRefreshDailyTask_GetReward += RefreshTask;
        g.OnSetDailyTaskProgress += SetProgress;
        g.OnSetRewardBoxState += SetBoxState;
        g.OnSetDailyTaskRadomAward += SetRandomAward;
        g.OnRefreshDailyTasksFixedAward += SetFixedAward;
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent g = GUIGlobalEvent.Instance();
        g.OnSetDailyTaskRemainCount -= SetRemainCount;
        g.OnActiveDailyTask_BeginBtn -= ActiveBeginBtn;
        g.OnRefreshDailyTasksStepNum -= RefreshStep;
        g.OnRefreshDailyTask_GetReward -= RefreshTask;
        g.OnSetDailyTaskProgress -= SetProgress;
        g.OnSetRewardBoxState -= SetBoxState;
        g.OnSetDailyTaskRadomAward -= SetRandomAward;
        g.OnRefreshDailyTasksFixedAward -= SetFixedAward;
        StopAllCoroutines();
        m_rolling = false;
        base.DestroyMenuProc();
    }

    private void DiceOnClick(GameObject go)
    {
        m_rolling = true;
        ShowTask(null, false);
        GUIGlobalEventHandler.Instance().BeginDice();
    }

    private void BoxOnClick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().GetBoxAwardDailyTask(Array.IndexOf(m_accessor.m_boxBtns, go.GetComponent<UIButton>()));
    }

    private void AddDiceBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().UseAddDiceItem();
    }

    private void CloseBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().CloseDailyTasksMenu();
    }

    // Also raised once the server has taken a task's abandon, completion or gift: out of a roll,
    // the task shown follows the board's (an abandoned or rewarded one goes).
    private void SetRemainCount(int canUseCount, int maxUseCount)
    {
        m_accessor.m_diceCountLabel.text = canUseCount + "/" + maxUseCount;
        if (m_accessor.m_diceBtn.isEnabled)
        {
            DailyTaskStruct task = DailyTaskInfo.Instance().GetCurTask_ServerRef();
            bool done = task.curTaskStatus == (int)TaskStatusForDailyTask.CompleteTask_DailyTask;
            bool open = done || task.curTaskStatus == (int)TaskStatusForDailyTask.None_DailyTask || task.curTaskStatus == (int)TaskStatusForDailyTask.BeingTask_DailyTask;
            ShowTask(open ? DailyTasksConfigManager.Instance().GetTaskConfigForDailyTaskConfig((int)task.taskID) : null, done);
        }
    }

    private void ActiveBeginBtn(bool active)
    {
        m_accessor.m_diceBtn.isEnabled = active;
    }

    private void RefreshStep(string stepInfo)
    {
        m_accessor.m_stepLabel.text = stepInfo;
        if (m_rolling && !string.IsNullOrEmpty(stepInfo))
        {
            m_rolling = false;
            StartCoroutine(EndRoll());
        }
    }

    private IEnumerator EndRoll()
    {
        yield return new WaitForSeconds(ROLL_TIME);
        GUIGlobalEventHandler.Instance().EndDiceEndCallBack();
    }

    private void RefreshTask(DailyTaskStruct task, int gridID)
    {
        ShowTask(DailyTasksConfigManager.Instance().GetTaskConfigForDailyTaskConfig((int)task.taskID),
            task.curTaskStatus == (int)TaskStatusForDailyTask.CompleteTask_DailyTask);
    }

    // No task (cfg null): no text and no button.
    private void ShowTask(TaskConfigForDailyTaskConfig cfg, bool done)
    {
        m_accessor.m_taskLabel.text = cfg != null ? string.Format(cfg.taskIntroduction, cfg.challengeNum) : string.Empty;
        m_accessor.m_goBtn.isEnabled = cfg != null && !done;
        m_accessor.m_abandonBtn.isEnabled = cfg != null && !done;
        m_accessor.m_completeBtn.isEnabled = cfg != null && !done;
        m_accessor.m_giftBtn.isEnabled = cfg != null && done;
    }

    private void SetProgress(int curRewardCount, int maxRewardCount, Action onFinish)
    {
        m_accessor.m_progress.value = maxRewardCount > 0 ? (float)curRewardCount / maxRewardCount : 0f;
        if (onFinish != null)
        {
            onFinish();
        }
    }

    private void SetBoxState(int index, int state)
    {
        if (index < m_accessor.m_boxBtns.Length)
        {
            m_accessor.m_boxBtns[index].isEnabled = state == DailyTaskInfo.BOX_CAN_OPEN;
        }
    }

    private void SetRandomAward(RandGridForDailyTaskConfig gridCfg, int awardCount, Action onFinish)
    {
        if (gridCfg != null)
        {
            m_accessor.m_randomAwardIcon.spriteName = gridCfg.icon;
        }
        m_accessor.m_randomAwardLabel.text = "x" + awardCount;
        if (onFinish != null)
        {
            onFinish();
        }
    }

    private void SetFixedAward(int coin, int exp)
    {
        m_accessor.m_fixedCoinLabel.text = coin.ToString();
        m_accessor.m_fixedExpLabel.text = exp.ToString();
    }
}
