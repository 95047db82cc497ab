/*
 * Moves a player actor in one of two modes and keeps its animation in step. In direction mode,
 * OnRequestMove stores a direction and speed, and Update feeds them to m_Locomotion each frame
 * while a MoveBegin/Idle/Move/MoveEnd sub-state machine picks the animations. In target mode,
 * OnRequestMoveTarget hands a destination to navigation, and Update waits for arrival before
 * stopping and raising a game event. The event handlers are subscribed in the constructor, and
 * OnExit resets both modes.
 */
using UnityEngine;

/// <summary>
/// An optional OnEnter parameter that starts the state already moving in a direction at a speed.
/// </summary>
public class PlayerMoveParam
{
    public Vector3 m_Direction;
    public float m_fSpeed;

    public PlayerMoveParam(Vector3 direction, float fSpeed)
    {
        m_Direction = direction;
        m_fSpeed = fSpeed;
    }
}

public class PlayerStateMove : ActorStateBase
{
    protected enum ESubState
    {
        Unknow = 0,

        MoveBegin,
        Idle,
        Move,
        MoveEnd,

        Max,
    }

    private AudioObject m_Footstep;
    protected Vector3 m_MoveDirection;
    protected Vector3 m_MoveTarget;
    protected float m_fSpeed;
    protected bool m_bMoveTarget;
    protected int m_iAchieveTargetEventID;
    protected bool m_isInCity = false;

    protected ESubState m_eSubState = ESubState.Unknow;
    /// <summary>
    /// Seconds spent in the current sub-state. It advances only in direction mode and is reset by
    /// every sub-state change.
    /// </summary>
    protected float m_fSubStateElapsed;

    protected bool m_bForce;

    public PlayerStateMove(Actor owner) : base(owner)
    {
        m_ActorEvent.OnRequestMove += new ActorEvent.RequestMoveHandler(HandleOnRequestMove);
        m_ActorEvent.OnRequestMoveTarget += new ActorEvent.RequestMoveTargetHandler(HandleOnRequestMoveTarget);
        m_ActorEvent.OnRequestStop += new ActorEvent.RequestStopHandler(HandleOnRequestStop);
        m_ActorEvent.OnRequestUseSkill += new ActorEvent.RequestUseSkillHandler(HandleOnRequestUseSkill);
    }

    public bool IsInCity
    {
        get { return m_isInCity; }
        set { m_isInCity = value; }
    }

    public override EActorState GetActorState()
    {
        return EActorState.Move;
    }

    public override bool CanChangeToState(EActorState eState, object param)
    {
        if (eState != EActorState.Move)
        {
            // Leaving Move returns the sub-state to Unknow, so on the next entry
            // _SetSubState(MoveBegin) is not skipped as a repeat.
            m_eSubState = ESubState.Unknow;
        }

        return true;
    }

    public void Reset()
    {
        // Idle plays only when no direction is pending and the state is active. The target and
        // direction are cleared either way.
        if (m_MoveDirection == Vector3.zero && IsActived)
        {
            _PlayIdleAnim(false, 0.3f);
        }

        m_bMoveTarget = false;
        m_Locomotion.ClearNavTarget();
        m_MoveDirection = Vector3.zero;
    }

    public override void OnEnter(object param)
    {
        if (m_Footstep == null && !string.IsNullOrEmpty(GameInfo.Instance().FootstepSFX))
        {
            _PlayFootstep();
        }

        m_bForce = false;

        if (param != null)
        {
            // param must be null, a PlayerMoveParam or a boxed bool; any other type makes the
            // unboxing cast throw.
            PlayerMoveParam moveParam = param as PlayerMoveParam;
            if (moveParam != null)
            {
                m_MoveDirection = moveParam.m_Direction;
                m_fSpeed = moveParam.m_fSpeed;
            }
            else
            {
                m_bForce = (bool)param;
            }                    
        }
        
        // A forced entry plays idle at once with break and no fade. Otherwise, an entry from
        // another state starts at MoveBegin.
        if (m_bForce)
        {
            _PlayIdleAnim(true, 0f);
        }
        else if (m_eFromState != EActorState.Move)
        {
            _SetSubState(ESubState.MoveBegin);
        }

        // Only an entry from another state asks for a move sync.
        if (m_eFromState != EActorState.Move)
        {
            m_ActorEvent.RequestSyncMove();
        }
    }

    public void _PlayFootstep()
    {
    }

    public override void Update()
    {
       
        if (!m_bMoveTarget)
        {
            if (m_MoveDirection == Vector3.zero)
            {
                if (m_eSubState == ESubState.Idle)
                {
                    _SetSubState(ESubState.Idle);
                }
                else if (m_eSubState == ESubState.MoveBegin)
                {
                    if (m_fSubStateElapsed >= m_AnimProxy.GetAnimLength())
                    {
                        _SetSubState(ESubState.Idle);
                    }
                }
                else if (m_eSubState == ESubState.Move)
                {
                    _SetSubState(ESubState.MoveEnd);
                }
                else if (m_eSubState == ESubState.MoveEnd)
                {
                    if (m_fSubStateElapsed >= m_AnimProxy.GetAnimLength())
                    {
                        _SetSubState(ESubState.Idle);
                    }

                    // While the end animation plays, the actor keeps sliding forward at
                    // MoveEndSpeed.
                    m_Locomotion.NavigationMove(m_OwnerActor.Transform.forward * m_ActorCfg.MoveEndSpeed);
                }
            }
            else
            {
                if (m_eSubState == ESubState.Idle)
                {
                    _SetSubState(ESubState.Move);
                }
                else if (m_eSubState == ESubState.MoveBegin)
                {
                    // Move starts 0.5 seconds before the begin animation ends, so with a
                    // 1.2-second animation the switch comes at 0.7 seconds.
                    if (m_fSubStateElapsed >= m_AnimProxy.GetAnimLength() - 0.5f)
                    {
                        _SetSubState(ESubState.Move);
                    }
                }
                else
                {
                    _SetSubState(ESubState.Move);
                }

                m_Locomotion.NavigationMove(m_MoveDirection * m_fSpeed);
                Quaternion targetRotation = Quaternion.LookRotation(m_MoveDirection);
                m_OwnerActor.TargetRotation = targetRotation;
            }

            m_fSubStateElapsed += Time.deltaTime;
        }
        else if (m_Locomotion.IsAchieveTarget())
        {
            Vector3 targetPos = m_Locomotion.GetDestination();
            Vector3 vDelta = m_OwnerActor.Position - targetPos;
            // Arrival also needs |dx|+|dz| under 0.25, and height is ignored: offsets of 0.1 and
            // 0.1 give 0.2 and count as arrived.
            if ( Mathf.Abs(vDelta.x) + Mathf.Abs(vDelta.z) < 0.25f )
            {
                m_bMoveTarget = false;
                m_MoveDirection = Vector3.zero;
                m_Locomotion.ClearNavTarget();

                // An event ID of -1 means no event is raised on arrival.
                if (m_iAchieveTargetEventID != -1)
                {
                    GamePlayEvent.Instance().CustomEvnet(m_OwnerActor, m_iAchieveTargetEventID);
                }

                _SetSubState(ESubState.Idle);
                _PlayIdleAnim(false, 0.3f);
            }
        }
    }

    public override void OnExit()
    {
        Reset();
    }

    protected void _SetSubState(ESubState eSubState)
    {
        if (m_eSubState == eSubState)
        {
            return;
        }

        // Some sub-states redirect by calling this method again. Each call resets
        // m_fSubStateElapsed only at its end, so the checks below still see the time spent in the
        // previous sub-state.
        m_eSubState = eSubState;

        if (m_eSubState == ESubState.Idle)
        {
            _PlayIdleAnim(false, 0.3f);
        }
        else if (m_eSubState == ESubState.MoveBegin)
        {
            // Only a winged actor with no enemy has a begin animation. Other actors go straight to
            // Idle or Move, depending on the stored direction.
            if (m_OwnerActor.Wing != null && m_OwnerActor.ActorData.Enemy == null)
            {
                _PlayMoveBeginAnim();
            }
            else if (m_MoveDirection == Vector3.zero)
            {
                _SetSubState(ESubState.Idle);
            }
            else
            {
                _SetSubState(ESubState.Move);
            }
        }
        else if (m_eSubState == ESubState.Move)
        {
            _PlayMoveAnim();
        }
        else if (m_eSubState == ESubState.MoveEnd)
        {
            // A move shorter than 0.5 seconds, or any move in the city, ends straight in Idle:
            // stopping after 0.3 seconds plays no end animation.
            if (m_fSubStateElapsed < 0.5f || m_isInCity)
            {
                _SetSubState(ESubState.Idle);
            }
            else
            {
                _PlayMoveEndAnim();
            }
        }

        m_fSubStateElapsed = 0.0f;
    }

    protected void HandleOnRequestMove(Vector3 direction, float fSpeed)
    {
        // Direction and speed are stored before the active check. A request made while the state
        // is inactive is therefore kept, unless OnEnter's parameter replaces it.
        m_MoveDirection = direction;
        m_fSpeed = fSpeed;
        if (!IsActived)
        {
            return;
        }

        // While walking to a target, a zero direction with a non-zero speed is ignored and does
        // not cancel the walk; zero speed or a real direction cancels it.
        if (m_bMoveTarget && direction == Vector3.zero && fSpeed != 0.0f)
        {
            return;
        }

        m_MoveDirection = direction;
        m_fSpeed = fSpeed;

        // Any accepted request cancels a target walk and idles, and direction mode then continues
        // from the stored values.
        if (m_bMoveTarget)
        {
            m_Locomotion.ClearNavTarget();
            _PlayIdleAnim(false, 0.3f);
            _SetSubState(ESubState.Idle);
            m_bMoveTarget = false;
        }
        else if (IsInCity && m_MoveDirection == Vector3.zero)
        {
            _PlayIdleAnim(false, 0.3f);
            _SetSubState(ESubState.Idle);
        }

        // An actor that can't move is left with zero speed and direction, though the animation
        // changes above have already run.
        if (!m_OwnerActor.ActorData.CanMove)
        {
            m_fSpeed = 0f;
            m_MoveDirection = Vector3.zero;
        }
    }

    private void HandleOnRequestMoveTarget(Vector3 target, float fSpeed, int iEventID)
    {
        if (!IsActived)
        {
            return;
        }

        m_MoveTarget = target;
        m_fSpeed = fSpeed;
        m_bMoveTarget = true;
        m_iAchieveTargetEventID = iEventID;

        // Target mode plays the move animation directly and leaves the sub-state unchanged. It
        // also switches off the owner's turning toward a target.
        m_Locomotion.NavigationTargetMove(target, fSpeed);
        
        _PlayMoveAnim();

        m_OwnerActor.RotateToTarget = false;
    }

    public bool IsMoveToTarget()
    {
        return m_bMoveTarget;
    }

    private void HandleOnRequestStop()
    {
        if (!IsActived)
        {
            return;
        }
        
        // The stored direction is kept unless the actor can't move, so Update resumes direction
        // mode with it.
        m_Locomotion.ClearNavTarget();
        _PlayIdleAnim(false, 0.3f);
        m_bMoveTarget = false;

        if (!m_OwnerActor.ActorData.CanMove)
        {
            m_fSpeed = 0f;
            m_MoveDirection = Vector3.zero;
        }
    }

    protected void HandleOnRequestUseSkill(UseSkillParam param)
    {
        if (!IsActived)
        {
            return;
        }

        _HandleOnRequestUseSkill(param);
    }

    private void _PlayMoveBeginAnim()
    {
        // The flying look applies when the owner has a Wing and no Enemy, and the helpers below
        // use the same test to choose flying or ground animations.
        if (m_OwnerActor.Wing != null && m_OwnerActor.ActorData.Enemy == null)
        {
            m_AnimProxy.PlayAnimation(m_ActorCfg.FlyMoveBeginAnim, true, 0.3f, m_OwnerActor.MoveAnimSpeed);
        }
    }

    private void _PlayIdleAnim(bool bBreak=false, float fFade=0.3f)
    {
        if (m_OwnerActor.Wing == null || m_OwnerActor.ActorData.Enemy != null)
        {
            if (m_isInCity)
            {
                m_AnimProxy.PlayAnimation(m_ActorCfg.CityIdleAnims[0], bBreak, fFade, 1f);
            }
            else
            {
                m_AnimProxy.PlayAnimation(m_ActorCfg.IdleAnims[0], bBreak, fFade, 1f);
            }

            if (m_Footstep != null && m_Footstep.IsPlaying())
            {
                m_Footstep.FadeOut(0.1f);
            }
        }
        else
        {
            m_AnimProxy.PlayAnimation(m_ActorCfg.FlyIdleAnim, bBreak, fFade, 1f);
        }
    }

    private void _PlayMoveAnim()
    {
        if (m_OwnerActor.Wing == null || m_OwnerActor.ActorData.Enemy != null)
        {
            if (m_isInCity)
            {
                m_AnimProxy.PlayAnimation(m_ActorCfg.CityMoveAnim, false, 0.3f, m_OwnerActor.MoveAnimSpeed);
                
            }
            else
            {
                m_AnimProxy.PlayAnimation(m_ActorCfg.MoveAnim, false, 0.3f, m_OwnerActor.MoveAnimSpeed);
                
            }

            if (m_Footstep != null && !m_Footstep.IsPlaying())
            {
                _PlayFootstep();
            }
        }
        else
        {
            m_AnimProxy.PlayAnimation(m_ActorCfg.FlyMoveAnim, false, 0.3f);

            if (m_Footstep != null && m_Footstep.IsPlaying())
            {
                m_Footstep.Stop();
            }
        }
    }

    private void _PlayMoveEndAnim()
    {
        if (m_OwnerActor.Wing == null || m_OwnerActor.ActorData.Enemy != null)
        {
            // In the city, MoveEnd never reaches this helper, because _SetSubState turns it into
            // Idle first.
            if (m_isInCity)
            {
            }
            else
            {
                m_AnimProxy.PlayAnimation(m_ActorCfg.MoveEndAnim, false, 0.3f);
            }
        }
        else
        {
            m_AnimProxy.PlayAnimation(m_ActorCfg.FlyMoveEndAnim, false, 0.3f);
        }
    }
}
