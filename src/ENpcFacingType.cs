/// <summary>
/// What an NPC faces: Unknow, the local player, or a monster.
/// </summary>
public enum ENpcFacingType
{
    Unknow = 0,
    LocalPlayer,
    Monster,
}
