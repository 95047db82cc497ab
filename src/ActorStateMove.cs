/*
 * Handlers subscribed in the constructor turn requests into one of three modes. The first is a
 * fixed direction moved along every frame at the given speed, the second is a navigation target
 * watched until it is reached, and the third is standing still. Each change replays the move clip
 * or the first idle clip to match. Target and stop requests, and skill requests, are dropped
 * unless this state is active.
 */
using UnityEngine;

/// <summary>A monster or NPC standing or walking as its input asks: a direction, a target point, or stop.</summary>
public class ActorStateMove : ActorStateBase
{
    public ActorStateMove(Actor owner) : base(owner)
    {
        m_ActorEvent.OnRequestMove += HandleOnRequestMove;
        m_ActorEvent.OnRequestMoveTarget += HandleOnRequestMoveTarget;
        m_ActorEvent.OnRequestStop += HandleOnRequestStop;
        m_ActorEvent.OnRequestUseSkill += HandleOnRequestUseSkill;
    }

    public override EActorState GetActorState()
    {
        return EActorState.Move;
    }

    private Vector3 m_MoveDirection;
    private float m_fSpeed;
    private bool m_bMoveTarget;
    private int m_iEventID = -1;

    public override void OnEnter(object param)
    {
        m_AnimProxy.PlayAnimation(m_ActorCfg.IdleAnims != null && m_ActorCfg.IdleAnims.Length > 0 ? m_ActorCfg.IdleAnims[0] : null, param is bool && (bool)param, 0.3f);
    }

    /// <summary>
    /// Direction and speed are saved before the active check. So a direction requested while
    /// another state runs is moved along from the first Update after Move is entered again, while
    /// the idle clip from OnEnter plays.
    /// </summary>
    private void HandleOnRequestMove(Vector3 direction, float fSpeed)
    {
        m_MoveDirection = direction;
        m_fSpeed = fSpeed;
        if (!IsActived)
            return;
        m_bMoveTarget = false;
        m_Locomotion.ClearNavTarget();
        if (!m_OwnerActor.ActorData.CanMove)
            m_MoveDirection = Vector3.zero;
        _PlayAnim();
    }

    private void HandleOnRequestMoveTarget(Vector3 target, float fSpeed, int iEventID)
    {
        if (!IsActived)
            return;
        m_bMoveTarget = true;
        m_iEventID = iEventID;
        m_fSpeed = fSpeed;
        m_Locomotion.NavigationTargetMove(target, fSpeed);
        _PlayAnim();
    }

    private void HandleOnRequestStop()
    {
        if (!IsActived)
            return;
        m_bMoveTarget = false;
        m_MoveDirection = Vector3.zero;
        m_Locomotion.ClearNavTarget();
        _PlayAnim();
    }

    private void HandleOnRequestUseSkill(UseSkillParam param)
    {
        if (IsActived)
            _HandleOnRequestUseSkill(param);
    }

    private void _PlayAnim()
    {
        bool bMoving = m_bMoveTarget || m_MoveDirection != Vector3.zero;
        if (bMoving)
            m_AnimProxy.PlayAnimation(m_ActorCfg.MoveAnim, false, 0.3f, m_OwnerActor.MoveAnimSpeed);
        else
            m_AnimProxy.PlayAnimation(m_ActorCfg.IdleAnims != null && m_ActorCfg.IdleAnims.Length > 0 ? m_ActorCfg.IdleAnims[0] : null, false, 0.3f);
    }

    public override void Update()
    {
        if (m_bMoveTarget)
        {
            if (m_Locomotion.IsAchieveTarget())
            {
                m_bMoveTarget = false;
                m_Locomotion.ClearNavTarget();
                // -1 means no event. Otherwise the id given with the target is raised when the
                // target is reached.
                if (m_iEventID != -1)
                    GamePlayEvent.Instance().CustomEvnet(m_OwnerActor, m_iEventID);
                _PlayAnim();
            }
        }
        else if (m_MoveDirection != Vector3.zero)
        {
            m_Locomotion.NavigationMove(m_MoveDirection * m_fSpeed);
            m_OwnerActor.TargetRotation = Quaternion.LookRotation(m_MoveDirection);
        }
    }

    public override void OnExit()
    {
        m_bMoveTarget = false;
        m_MoveDirection = Vector3.zero;
        m_Locomotion.ClearNavTarget();
    }
}
