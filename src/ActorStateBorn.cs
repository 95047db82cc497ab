using UnityEngine;

/// <summary>Appearing: the spawn clip and effect, unbeatable until it ends, then Move.</summary>
public class ActorStateBorn : ActorStateBase
{
    public ActorStateBorn(Actor owner) : base(owner)
    {
    }

    public override EActorState GetActorState()
    {
        return EActorState.Born;
    }

    private float m_fElapsed;
    private float m_fLength;

    public override bool CanChangeToState(EActorState eState, object param)
    {
        return eState == EActorState.Die || m_fElapsed >= m_fLength;
    }

    /// <summary>param true: play the config's spawn clip even when the actor has none of its own.</summary>
    public override void OnEnter(object param)
    {
        bool bForce = param is bool && (bool)param;
        string strAnim = !string.IsNullOrEmpty(m_OwnerActor.SpawnAnim) ? m_OwnerActor.SpawnAnim
            : (bForce ? m_ActorCfg.SpawnAnim : null);
        m_fElapsed = 0f;
        if (!string.IsNullOrEmpty(strAnim))
        {
            m_AnimProxy.PlayAnimation(strAnim, true, 0f);
            m_fLength = m_AnimProxy.GetAnimLength();
        }
        else
        {
            m_AnimProxy.PlayAnimation(m_ActorCfg.IdleAnims != null && m_ActorCfg.IdleAnims.Length > 0 ? m_ActorCfg.IdleAnims[0] : null, false, 0.3f);
            m_fLength = 0f;
        }
        if (!string.IsNullOrEmpty(m_ActorCfg.SpawnEffect))
        {
            VFX vfx = BattleHelper.PlayVFX(m_ActorCfg.SpawnEffect, 3.0f, m_OwnerActor.Position, m_OwnerActor.Rotation, true);
            if (vfx != null)
            {
                vfx.Transform.parent = m_OwnerActor.Transform;
            }
        }
        // A spawn with no clip has no unbeatable time (the elapsed time only counts down from above 0).
        m_OwnerActor.Unbeatable = m_fLength > 0f;
        m_OwnerActor.UnbeatableElapsed = m_fLength;
    }

    public override void Update()
    {
        m_fElapsed += m_OwnerActor.DeltaTime;
        if (m_fElapsed >= m_fLength)
        {
            ChangeState(EActorState.Move);
        }
    }
}
