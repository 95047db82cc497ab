/// <summary>
/// One state of GameDirector's state machine. ChangeGameState calls OnExit on the state it
/// leaves and OnEnter on the new one; GameDirector.Update calls Update on the current one.
/// </summary>
public abstract class GameStateBase
{
    public abstract EGameState GetGameState();

    public virtual void OnEnter(object param = null)
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnExit()
    {
    }
}
