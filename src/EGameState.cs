/// <summary>
/// Game states from Unknow at 0 through CharacterCreating at 9.
/// </summary>
public enum EGameState
{
    Unknow = 0,
    Loading,
    Play,
    Preload,
    Login,
    SelectRole,
    City,
    Reloading,
    Title,
    CharacterCreating,
}
