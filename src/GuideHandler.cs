using UnityEngine;

/// <summary>
/// The newbie guide runner. System guides (ids below 10000) are taken in order: when the screen
/// of the next guide's first step opens and the role's level allows it, the guide begins; each
/// step points at a button (the newbie arrow box) and is done when the player uses it (or taps,
/// or upgrades a skill, as the step says). The last guide done is saved per role.
/// </summary>
public class GuideHandler : TSingleton<GuideHandler>
{
    private const int BRANCH_GUIDE_ID = 10000;

    public static bool ShowLogEnabled = false;

    public bool Enabled = true;

    // The last system guide done, and the steps done of the current guide.
    public int GuideAchievedID;
    public int AchievedStep;

    private GuideConfig m_GuideCfg;
    private int m_iStepIndex = -1;
    private bool m_bWasPressed;

    public GuideConfig GuideCfg
    {
        get { return m_GuideCfg; }
    }

    public GuideStep Step
    {
        get
        {
            if (m_GuideCfg == null || m_GuideCfg.Steps == null || m_iStepIndex < 0 || m_iStepIndex >= m_GuideCfg.Steps.Count)
                return null;
            return m_GuideCfg.Steps[m_iStepIndex];
        }
    }

    public bool InGuide
    {
        get { return Step != null; }
    }

    private static void _Log(string strMsg)
    {
        if (ShowLogEnabled)
            Logger.Log("[Guide] " + strMsg);
    }

    /// <summary>Begins the next system guide if its first step is on this screen and the level
    /// allows it (or GuideHelper.MeetCondition forces it). True when a guide began.</summary>
    public bool TryBeginNewGuide(GUIMenuConfig.E_UINameType eUI)
    {
        if (!Enabled || InGuide)
            return false;
        GuideConfig cfg = GuideConfigManager.Instance().GetGuideConfig(GuideAchievedID + 1);
        if (cfg == null || cfg.Steps == null || cfg.Steps.Count == 0)
            return false;
        GuideStep first = cfg.Steps[0];
        int iLevel = MyPlayerInfo.Instance().Level;
        bool bMeet = GuideHelper.MeetCondition || (first.Level <= iLevel && iLevel < first.SkipLevel);
        if (first.UIPage != eUI || !bMeet)
            return false;
        GuideHelper.MeetCondition = false;
        m_GuideCfg = cfg;
        AchievedStep = 0;
        _Log("begin guide " + cfg.ID);
        _EnterStep(0);
        return true;
    }

    private void _EnterStep(int iIndex)
    {
        m_iStepIndex = iIndex;
        GuideStep step = Step;
        if (step == null)
        {
            EndGuide();
            return;
        }
        _Log("guide " + m_GuideCfg.ID + " step " + step.Index);
        if (!string.IsNullOrEmpty(step.ButtonName))
        {
            NewbieParms parms = new NewbieParms();
            parms.targetName = step.ButtonName;
            parms.clickType = NewbieUI.E_ClickType.Button;
            parms.operaionMode = NewbieUI.E_OperationMode.Click;
            parms.dir = step.ArrowDir;
            parms.msg = step.ArrowText;
            parms._offset = step.ArrowOffset;
            parms.frameOffset = step.FrameOffset;
            parms.callback = CompleteStep;
            ComponentSingleton<NewbieUI>.Ins.CreateArrowBox(parms);
        }
    }

    /// <summary>The current step is done: the next one begins, or the guide ends.</summary>
    public void CompleteStep()
    {
        if (!InGuide)
            return;
        ++AchievedStep;
        ComponentSingleton<NewbieUI>.Ins.Hide(true);
        _EnterStep(m_iStepIndex + 1);
    }

    public void EndGuide()
    {
        if (m_GuideCfg != null)
        {
            _Log("end guide " + m_GuideCfg.ID);
            if (m_GuideCfg.ID < BRANCH_GUIDE_ID && m_GuideCfg.ID > GuideAchievedID)
            {
                GuideAchievedID = m_GuideCfg.ID;
                GuideHelper.SaveGuideInfo(GuideAchievedID);
            }
        }
        m_GuideCfg = null;
        m_iStepIndex = -1;
        AchievedStep = 0;
        ComponentSingleton<NewbieUI>.Ins.Hide(true);
    }

    /// <summary>Each city frame: a step that any tap completes is done on a tap.</summary>
    public void Updata()
    {
        bool bPressed = Input.GetMouseButton(0);
        bool bTapped = bPressed && !m_bWasPressed;
        m_bWasPressed = bPressed;
        GuideStep step = Step;
        if (step != null && step.CompleteCond == EGuideCompleteCond.AnyTap && bTapped)
        {
            CompleteStep();
        }
    }

    /// <summary>The role's state changed (level, functions): a guide may begin on the main screen.</summary>
    public void RefreshGuideState()
    {
        if (!InGuide)
            TryBeginNewGuide(GUIMenuConfig.E_UINameType.MenuMainUI);
    }

    /// <summary>A skill upgrade answered: a guide step waiting for it is done on success.</summary>
    public void GuideHandler_OnSkillUpgrade(int iResult)
    {
        if (iResult == 0 && InGuide)
            CompleteStep();
    }

    /// <summary>Another role: no guide running and none done.</summary>
    public void Reset()
    {
        m_GuideCfg = null;
        m_iStepIndex = -1;
        AchievedStep = 0;
        GuideAchievedID = 0;
    }
}
