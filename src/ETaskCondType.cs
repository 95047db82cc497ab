/// <summary>
/// Task condition types; killing monsters is the only member, 0.
/// </summary>
public enum ETaskCondType
{
    EMobileTaskCondKillMonster = 0,
}
