/*
 * Keeps a monster waiting in its QTE state. Entering pauses the monster's input and plays the
 * looping qte animation. Update counts unscaled time against MonsterCfg.QteDuration, or 3 seconds
 * if that value is not positive or the owner is not a Monster. When the time runs out, the monster
 * is marked dead and moved to Die. Leaving the state by any route unpauses input.
 */
using UnityEngine;

/// <summary>A monster in its QTE (quick-time finish).</summary>
public class MonsterStateQTE : ActorStateBase
{
    public MonsterStateQTE(Actor owner) : base(owner)
    {
    }

    public override EActorState GetActorState()
    {
        return EActorState.QTE;
    }

    private float m_fElapsed;
    private float m_fDuration;

    /// <summary>The monster waits, at 1 HP, for the player's QTE; if time runs out it dies.</summary>
    public override void OnEnter(object param)
    {
        Monster monster = m_OwnerActor as Monster;
        m_fDuration = monster != null && monster.MonsterCfg.QteDuration > 0f ? monster.MonsterCfg.QteDuration : 3f;
        m_fElapsed = 0f;
        m_OwnerActor.SetInputPaused(true);
        m_AnimProxy.PlayAnimation("qte", true, 0.1f);
    }

    public override void Update()
    {
        // Unscaled time, so slow motion or a paused time scale does not stretch the window.
        m_fElapsed += Time.unscaledDeltaTime;
        if (m_fElapsed >= m_fDuration)
        {
            Monster monster = m_OwnerActor as Monster;
            if (monster != null)
                monster.InQTE = false;
            m_OwnerActor.IsAlive = false;
            ChangeState(EActorState.Die);
        }
    }

    public override void OnExit()
    {
        m_OwnerActor.SetInputPaused(false);
    }
}
