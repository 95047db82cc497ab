/// <summary>
/// What every feature manager offers: its screen opens through OnEnter, closes through OnExit,
/// and OnReset drops what the last role left behind.
/// </summary>
public interface ICommonManager
{
    void OnEnter();

    void OnExit();

    void OnReset();
}
