/// <summary>
/// Actor kinds: Unknow at 0, then Pet, Player, Monster, Npc.
/// </summary>
public enum EActorType
{
    Unknow = 0,
    Pet,
    Player,
    Monster,
    Npc,
}
