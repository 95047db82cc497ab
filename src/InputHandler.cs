/// <summary>
/// Turns a source of control (touch, AI, network sync) into ActorEvent requests. The actor calls
/// Update each frame and pauses it through SetPause.
/// </summary>
public class InputHandler
{
    protected ActorEvent m_ActorEvent;
    protected bool m_bPaused;

    public InputHandler(ActorEvent actorEvent)
    {
        m_ActorEvent = actorEvent;
    }

    public virtual void SetPause(bool bPause)
    {
        m_bPaused = bPause;
    }

    public virtual bool IsPaused()
    {
        return m_bPaused;
    }

    public virtual void Reset()
    {
    }

    public virtual void Update()
    {
    }
}
