/// <summary>Knocked flying by a hit: carried away at the skill's speed for its time, then back to Move.</summary>
public class ActorStateHitFly : ActorStateHit
{
    public ActorStateHitFly(Actor owner) : base(owner)
    {
    }

    public override EActorState GetActorState()
    {
        return EActorState.HitFly;
    }

    protected override float DefaultDuration { get { return 0.8f; } }
    protected override string AnimName { get { return "hitfly"; } }
    protected override float SkillDuration(ReactSkillConfig skill) { return skill.HitFlyDuration; }
    protected override float SkillSpeed(ReactSkillConfig skill) { return skill.HitFlySpeed; }
}
