using UnityEngine;

/// <summary>
/// Plays the actor's animation clips by name on its Animation component and reports the length
/// of the clip playing. Models here are placeholders without clips: the name is kept and the
/// length is 0, so timed states move on at once.
/// </summary>
public class ActorAnimProxy
{
    private Animation m_Animation;
    private string m_strCurrAnim;
    private float m_fSpeed = 1f;

    // An animation (the wing's) that plays the same clips alongside the body.
    public Animation m_AnimFollower;

    public ActorAnimProxy(Actor owner)
    {
        m_Animation = owner.GetComponentInChildren<Animation>();
    }

    public string CurrAnim
    {
        get { return m_strCurrAnim; }
    }

    public void PlayAnimation(string strAnim, bool bBreak = false, float fFade = 0.3f, float fSpeed = 1f, bool bQueue = false, bool bLoop = false)
    {
        if (string.IsNullOrEmpty(strAnim))
        {
            return;
        }
        if (!bBreak && strAnim == m_strCurrAnim)
        {
            return;
        }
        m_strCurrAnim = strAnim;
        m_fSpeed = fSpeed;
        if (m_Animation != null && m_Animation[strAnim] != null)
        {
            m_Animation[strAnim].speed = fSpeed;
            m_Animation.Play(strAnim);
        }
        if (m_AnimFollower != null && m_AnimFollower[strAnim] != null)
        {
            m_AnimFollower.Play(strAnim);
        }
    }

    public float GetAnimLength()
    {
        if (m_Animation == null || string.IsNullOrEmpty(m_strCurrAnim) || m_Animation[m_strCurrAnim] == null)
        {
            return 0f;
        }
        float fSpeed = m_fSpeed > 0f ? m_fSpeed : 1f;
        return m_Animation[m_strCurrAnim].length / fSpeed;
    }

    public void LateUpdate()
    {
    }
}
