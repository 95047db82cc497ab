/// <summary>
/// Actor states, numbered from Unknow at 0 in the order listed.
/// </summary>
public enum EActorState
{
    Unknow = 0,
    Die,
    Born,
    Patrol,
    Move,
    Skill,
    Hit,
    HitFly,
    Gather,
    Relife,
    SimpleAnim,
    Return,
    QTE,
    Display,
}
