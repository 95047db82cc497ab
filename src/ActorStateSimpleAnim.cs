/*
 * Looping clips never end the state themselves. A one-shot clip is timed on the actor's DeltaTime
 * against the length read just after it starts, then Move is asked for.
 */
using UnityEngine;

/// <summary>Plays one clip (looping until another state is asked for, or once and back to Move).</summary>
public class ActorStateSimpleAnim : ActorStateBase
{
    public ActorStateSimpleAnim(Actor owner) : base(owner)
    {
    }

    public override EActorState GetActorState()
    {
        return EActorState.SimpleAnim;
    }

    public class SimplaAnimParam
    {
        public string m_strAnim;
        public bool m_bLoop;
    }

    private bool m_bLoop;
    private float m_fElapsed;
    private float m_fLength;

    public override void OnEnter(object param)
    {
        SimplaAnimParam animParam = param as SimplaAnimParam;
        m_bLoop = animParam != null && animParam.m_bLoop;
        m_fElapsed = 0f;
        if (animParam != null)
        {
            m_AnimProxy.PlayAnimation(animParam.m_strAnim, true, 0.2f);
        }
        // Without a param no new clip is started, so the length comes from whatever GetAnimLength
        // returns for the clip already running.
        m_fLength = m_AnimProxy.GetAnimLength();
    }

    public override void Update()
    {
        if (m_bLoop)
        {
            return;
        }
        m_fElapsed += m_OwnerActor.DeltaTime;
        if (m_fElapsed >= m_fLength)
        {
            ChangeState(EActorState.Move);
        }
    }
}
