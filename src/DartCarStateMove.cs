/// <summary>The escort cart's move state: it moves like any monster, but only where its route
/// sends it, and never starts a skill.</summary>
public class DartCarStateMove : ActorStateMove
{
    public DartCarStateMove(Actor owner) : base(owner)
    {
    }

    protected override void _HandleOnRequestUseSkill(UseSkillParam param)
    {
    }
}
