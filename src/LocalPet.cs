/// <summary>A pet this client always runs itself (offline levels): AI-driven, on the master's team.</summary>
public class LocalPet : Pet
{
    protected override void _Init()
    {
        m_bIsLocalControl = true;
        m_bIsLocalControlDead = true;
        base._Init();
    }

    protected override InputHandler _CreateInputHandler()
    {
        return new AIInputHandler(this, m_ActorEvent);
    }
}
