using System;

/// <summary>
/// Something CountDownManager runs every frame until it is done: tagged with a type so one kind
/// can be found again, told each frame and once when finished.
/// </summary>
public abstract class ActionBase
{
    public enum Type
    {
        Normal,
        Guardian,
    }

    public Type type = Type.Normal;
    public Action<ActionBase> OnUpdateCallBack;
    public Action<ActionBase> OnFinishCallBack;

    private bool m_stopped;

    public bool IsStopped
    {
        get { return m_stopped; }
    }

    public void Stop()
    {
        m_stopped = true;
    }

    protected void Restart()
    {
        m_stopped = false;
    }

    // One frame; true once the action is over.
    public abstract bool Tick(float deltaTime);
}
