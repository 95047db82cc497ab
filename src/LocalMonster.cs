/// <summary>
/// A monster the local player plays (the golden castle's guard): driven by hand, by AI, or both,
/// like the local player.
/// </summary>
public class LocalMonster : Monster, HybridControlInterface
{
    /// <summary>
    /// The three handlers are created together in _CreateInputHandler. The hybrid handler holds the
    /// manual and AI handlers, and m_InputHandler points at whichever one the control type selects.
    /// </summary>
    private LocalInputHandler m_ManualInputHandler;
    private AIInputHandler m_AIInputHandler;
    private HybridInputHandler m_HybridInputHandler;
    /// <summary>
    /// Kept so that a SwitchCtrlType call made before the handlers exist still takes effect when
    /// _CreateInputHandler applies it.
    /// </summary>
    private ELocalCtrlType m_eCtrlType = ELocalCtrlType.Manual;

    public bool IsHybridInput()
    {
        return m_ManualInputHandler != null && m_ManualInputHandler.m_InHybrid;
    }

    protected override void _Init()
    {
        m_ePlayerType = EPlayerType.Local;
        base._Init();
        // Assigned after base._Init, so these values replace whatever the base call set.
        m_bIsLocalControl = true;
        m_bIsLocalControlDead = true;
    }

    protected override InputHandler _CreateInputHandler()
    {
        m_ManualInputHandler = new LocalInputHandler(this);
        m_AIInputHandler = new AIInputHandler(this, m_ActorEvent, MonsterCfg.AITickDuration, MonsterCfg.AIStepsInFrame);
        m_HybridInputHandler = new HybridInputHandler(m_ActorEvent);
        m_HybridInputHandler.m_InputHandler = m_ManualInputHandler;
        m_HybridInputHandler.m_AI = m_AIInputHandler;
        _ApplyCtrlType(m_eCtrlType);
        return m_InputHandler;
    }

    public void SwitchCtrlType(ELocalCtrlType eType)
    {
        m_eCtrlType = eType;
        _ApplyCtrlType(eType);
    }

    private void _ApplyCtrlType(ELocalCtrlType eType)
    {
        // Before _CreateInputHandler runs there is nothing to switch, and the stored m_eCtrlType
        // is applied there later.
        if (m_ManualInputHandler == null)
            return;
        m_ManualInputHandler.m_InHybrid = eType == ELocalCtrlType.Hybrid;
        // Manual leaves only the manual handler running and AI only the AI handler. Hybrid pauses
        // neither and marks the manual handler as in hybrid mode.
        m_ManualInputHandler.SetPause(eType == ELocalCtrlType.AI);
        m_AIInputHandler.SetPause(eType == ELocalCtrlType.Manual);
        if (eType == ELocalCtrlType.Manual)
            m_InputHandler = m_ManualInputHandler;
        else if (eType == ELocalCtrlType.AI)
            m_InputHandler = m_AIInputHandler;
        else
            m_InputHandler = m_HybridInputHandler;
    }
}
