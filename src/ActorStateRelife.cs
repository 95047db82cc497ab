/*
 * Besides restoring HP and MP, entry plays the relife clip and a 3-second effect parented to the
 * actor so that it follows it. After RELIFE_TIME of the actor's DeltaTime the state asks for Move.
 */
using UnityEngine;

/// <summary>Revived.</summary>
public class ActorStateRelife : ActorStateBase
{
    public ActorStateRelife(Actor owner) : base(owner)
    {
    }

    public override EActorState GetActorState()
    {
        return EActorState.Relife;
    }

    private const float RELIFE_TIME = 1.0f;
    private float m_fElapsed;

    /// <summary>Back on its feet at full HP and MP; a moment unbeatable, then Move.</summary>
    public override void OnEnter(object param)
    {
        m_OwnerActor.IsAlive = true;
        m_OwnerActor.ActorData.HP = m_OwnerActor.ActorData.MaxHP;
        m_OwnerActor.ActorData.MP = m_OwnerActor.ActorData.MaxMP;
        m_OwnerActor.Unbeatable = true;
        // UnbeatableElapsed gets the same one second as the state's own timer.
        m_OwnerActor.UnbeatableElapsed = RELIFE_TIME;
        m_fElapsed = 0f;
        m_AnimProxy.PlayAnimation("relife", true, 0.1f);
        VFX vfx = BattleHelper.PlayVFX("Prefabs/VFX/common/login", 3.0f, m_OwnerActor.Position, m_OwnerActor.Rotation, true);
        if (vfx != null)
        {
            vfx.Transform.parent = m_OwnerActor.Transform;
        }
    }

    public override void Update()
    {
        m_fElapsed += m_OwnerActor.DeltaTime;
        if (m_fElapsed >= RELIFE_TIME)
        {
            ChangeState(EActorState.Move);
        }
    }
}
