/// <summary>
/// Auto-fight with the player's hands on top: the AI fights, and whenever the player touches the
/// stick or a skill button, the manual input acts that frame.
/// </summary>
public class HybridInputHandler : InputHandler
{
    public LocalInputHandler m_InputHandler;
    public AIInputHandler m_AI;

    public HybridInputHandler(ActorEvent actorEvent)
        : base(actorEvent)
    {
    }

    public override void SetPause(bool bPause)
    {
        base.SetPause(bPause);
        if (m_InputHandler != null)
            m_InputHandler.SetPause(bPause);
        if (m_AI != null)
            m_AI.SetPause(bPause);
    }

    public override void Reset()
    {
        if (m_InputHandler != null)
            m_InputHandler.Reset();
        if (m_AI != null)
            m_AI.Reset();
    }

    public override void Update()
    {
        if (m_InputHandler != null)
            m_InputHandler.Update();
        if (m_AI != null)
            m_AI.SetPause(m_bPaused || (m_InputHandler != null && m_InputHandler.HaveInput));
        if (m_AI != null)
            m_AI.Update();
    }
}
