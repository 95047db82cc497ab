/*
 * Entry turns the actor toward the target on the ground plane, plays the gather clip and starts a
 * timer on the actor's DeltaTime. When the timer reaches the param's duration, or at once without
 * a GatherParam, it asks for Move. TargetID and LeftTime read the stored param, which OnExit
 * drops, so both read 0 afterwards.
 */
using UnityEngine;

/// <summary>Gathering (a crystal, a relic): faces the target and waits out the gather time.</summary>
public class ActorStateGather : ActorStateBase
{
    public ActorStateGather(Actor owner) : base(owner)
    {
    }

    public override EActorState GetActorState()
    {
        return EActorState.Gather;
    }

    public class GatherParam
    {
        public uint m_uiTargetID;
        public float m_fDuration;
        public Vector3 m_TargetPos;

        public GatherParam(uint uiTargetID, float fDuration, Vector3 targetPos)
        {
            m_uiTargetID = uiTargetID;
            m_fDuration = fDuration;
            m_TargetPos = targetPos;
        }
    }

    private GatherParam m_Param;
    private float m_fElapsed;

    public uint TargetID
    {
        get { return m_Param != null ? m_Param.m_uiTargetID : 0; }
    }

    public float LeftTime
    {
        // Example: a duration of 3 with 1.2 elapsed gives 1.8; past the end it stays at 0.
        get { return m_Param != null ? Mathf.Max(0f, m_Param.m_fDuration - m_fElapsed) : 0f; }
    }

    public override void OnEnter(object param)
    {
        m_Param = param as GatherParam;
        m_fElapsed = 0f;
        if (m_Param == null)
        {
            ChangeState(EActorState.Move);
            return;
        }
        Vector3 dir = m_Param.m_TargetPos - m_OwnerActor.Position;
        dir.y = 0f;
        // Skips the turn when the target sits on the actor's spot, because LookRotation of a zero
        // vector gives no usable facing.
        if (dir.sqrMagnitude > 0.0001f)
        {
            m_OwnerActor.TargetRotation = Quaternion.LookRotation(dir.normalized);
        }
        m_AnimProxy.PlayAnimation("gather", true, 0.2f);
    }

    /// <summary>The gather ends when its time is up (the server then says what was got).</summary>
    public override void Update()
    {
        if (m_Param == null)
        {
            return;
        }
        m_fElapsed += m_OwnerActor.DeltaTime;
        if (m_fElapsed >= m_Param.m_fDuration)
        {
            ChangeState(EActorState.Move);
        }
    }

    public override void OnExit()
    {
        m_Param = null;
    }
}
