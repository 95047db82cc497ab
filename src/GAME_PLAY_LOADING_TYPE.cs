/// <summary>
/// Loading modes for game play; OnlyTower is the only member, valued zero.
/// </summary>
public enum GAME_PLAY_LOADING_TYPE
{
    OnlyTower = 0,
}
