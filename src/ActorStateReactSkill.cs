using UnityEngine;

/// <summary>
/// The actor uses a skill: entered with a UseSkillParam naming the slot (or the skill id), it
/// pays the MP, faces the target, hits it once if in range and goes back to Move when the
/// skill's time is up.
/// </summary>
public class ActorStateReactSkill : ActorStateBase
{
    private const float SKILL_DURATION = 0.6f;

    private int m_iSlot = -1;
    private ReactSkillConfig m_SkillCfg;
    private float m_fElapsed;
    private bool m_bFinished = true;
    private bool m_bHitDone;

    public ActorStateReactSkill(Actor owner) : base(owner)
    {
    }

    public int Slot
    {
        get { return m_iSlot; }
    }

    public bool Finished
    {
        get { return m_bFinished; }
    }

    public ReactSkillConfig SkillCfg
    {
        get { return m_SkillCfg; }
    }

    /// <summary>Whether a move request may cut the skill short.</summary>
    public bool CanBreakByMove { get; set; }

    public override EActorState GetActorState()
    {
        return EActorState.Skill;
    }

    public override bool CanChangeToState(EActorState eState, object param)
    {
        if (eState == EActorState.Die || eState == EActorState.Hit || eState == EActorState.HitFly || eState == EActorState.Relife)
            return true;
        return m_bFinished || CanBreakByMove || eState == EActorState.Skill;
    }

    public override void OnEnter(object param)
    {
        UseSkillParam skillParam = param as UseSkillParam;
        m_SkillCfg = null;
        m_iSlot = -1;
        m_fElapsed = 0f;
        m_bHitDone = false;
        m_bFinished = false;
        CanBreakByMove = false;

        if (skillParam != null)
        {
            uint[] slots = m_OwnerActor.ActorData.SkillSlots;
            if (skillParam.iSlotID >= 0 && skillParam.iSlotID < slots.Length)
            {
                m_iSlot = skillParam.iSlotID;
                m_SkillCfg = SkillConfigManager.Instance().GetSkillConfig(slots[m_iSlot]);
            }
            else if (skillParam.iSkillID >= 0 && skillParam.iSkillID < slots.Length)
            {
                // Policies pass the slot the server named as the skill id.
                m_iSlot = skillParam.iSkillID;
                m_SkillCfg = SkillConfigManager.Instance().GetSkillConfig(slots[m_iSlot]);
            }
            if (skillParam.Target != null)
            {
                m_OwnerActor.ActorData.Enemy = skillParam.Target;
            }
        }

        if (m_SkillCfg == null)
        {
            m_bFinished = true;
            return;
        }

        if (m_SkillCfg.MP > 0)
        {
            m_OwnerActor.SubtractMP(m_SkillCfg.MP);
        }
        CanBreakByMove = m_SkillCfg.IsNormalAttack;

        Actor enemy = m_OwnerActor.ActorData.Enemy;
        if (enemy != null && enemy.IsAlive)
        {
            Vector3 dir = enemy.Position - m_OwnerActor.Position;
            dir.y = 0f;
            if (dir.sqrMagnitude > 0.0001f)
            {
                m_OwnerActor.TargetRotation = Quaternion.LookRotation(dir.normalized);
            }
        }
        m_AnimProxy.PlayAnimation(m_SkillCfg.Reactable, true, 0.1f);
    }

    public override void Update()
    {
        if (m_bFinished)
        {
            ChangeState(EActorState.Move);
            return;
        }
        m_fElapsed += m_OwnerActor.DeltaTime;
        if (!m_bHitDone && m_fElapsed >= SKILL_DURATION * 0.5f)
        {
            m_bHitDone = true;
            _Hit();
        }
        if (m_fElapsed >= SKILL_DURATION)
        {
            m_bFinished = true;
            ChangeState(EActorState.Move);
        }
    }

    /// <summary>The skill lands on the enemy if it is alive and in range.</summary>
    private void _Hit()
    {
        Actor enemy = m_OwnerActor.ActorData.Enemy;
        if (enemy == null || !enemy.IsAlive || m_SkillCfg == null)
            return;
        float fRange = m_SkillCfg.Range > 0f ? m_SkillCfg.Range : 2f;
        if (ActorHelper.SimpleVec3Distance(enemy.Position, m_OwnerActor.Position) > fRange + (enemy.ActorCfg != null ? enemy.ActorCfg.Radius : 0f))
            return;
        if (!AIHelper.ShouldHandleHurtInfo(m_OwnerActor, enemy))
            return;
        // Where the server runs the fight, it sends the HP changes back instead.
        if (GameInfo.Instance().IsServerControl && !GameInfo.Instance().IsSyncLocalDamage)
            return;
        DamageResult result = m_SkillCfg.IsNormalAttack
            ? DamageCalculator.CalculateAttackDamage(m_OwnerActor, enemy, m_SkillCfg)
            : DamageCalculator.CalculateSkillDamage(m_OwnerActor.Property, enemy.Property, m_SkillCfg);
        enemy.BeAttacked(m_OwnerActor, m_SkillCfg, result.bHit ? result.uiDamage : 0, result.eCritical, result.bBlock, !result.bHit);
    }

    public override void OnExit()
    {
        m_bFinished = true;
    }
}
