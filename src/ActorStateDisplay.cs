/*
 * Plays the requested show clip and times it with Time.deltaTime against the clip length read
 * right after it starts, then switches to the idle clip. While the show clip runs, a state change
 * is refused unless its param is a DisplayParam with force set.
 */
using UnityEngine;

/// <summary>The role on show (select and info screens): a show clip, then its idle clip.</summary>
public class ActorStateDisplay : ActorStateBase
{
    public ActorStateDisplay(Actor owner) : base(owner)
    {
    }

    public override EActorState GetActorState()
    {
        return EActorState.Display;
    }

    public class DisplayParam
    {
        public string anim;
        public string idleanim;
        public bool force;
    }

    private string m_strIdleAnim;
    private float m_fElapsed;
    private float m_fLength;
    private bool m_bShowing;

    /// <summary>True while the show clip plays, before the idle clip takes over.</summary>
    public bool IsShowing
    {
        get { return m_bShowing; }
    }

    public override bool CanChangeToState(EActorState eState, object param)
    {
        DisplayParam displayParam = param as DisplayParam;
        return !m_bShowing || (displayParam != null && displayParam.force);
    }

    public override void OnEnter(object param)
    {
        DisplayParam displayParam = param as DisplayParam;
        if (displayParam == null)
        {
            // A missing param leaves the earlier clip name, timer and showing flag as they were.
            return;
        }
        m_strIdleAnim = displayParam.idleanim;
        m_AnimProxy.PlayAnimation(displayParam.anim, true, 0.2f);
        m_fLength = m_AnimProxy.GetAnimLength();
        m_fElapsed = 0f;
        // When anim equals idleanim there is nothing to wait for, so the clip just plays and state
        // changes are allowed at once.
        m_bShowing = displayParam.anim != displayParam.idleanim;
    }

    public override void Update()
    {
        if (!m_bShowing)
        {
            return;
        }
        m_fElapsed += Time.deltaTime;
        if (m_fElapsed >= m_fLength)
        {
            m_bShowing = false;
            m_AnimProxy.PlayAnimation(m_strIdleAnim, false, 0.3f);
        }
    }

    public override void OnExit()
    {
        m_bShowing = false;
    }
}
