// Stands in for the FXMaker effect components (NcCurveAnimation, NcSpriteAnimation, NcUvAnimation,
// NcDuplicator, NcParticleSystem). Nothing is drawn. The curve and sprite animations keep their
// timing: m_fDurationTime seconds after they start (or ResetAnimation), they send
// m_OnEndAniFunction to the GameObject given to SetCallBackEndAnimation.
using UnityEngine;

public class NcEffectBehaviour : MonoBehaviour
{
}

public class NcEffectAniBehaviour : NcEffectBehaviour
{
    public float m_fDurationTime = 1f;
    public string m_OnEndAniFunction = "OnEndAnimation";
    protected GameObject m_OnEndAniCallBack;
    private float m_fStartTime = -1f;

    public void SetCallBackEndAnimation(GameObject callBackGo)
    {
        m_OnEndAniCallBack = callBackGo;
    }

    public void ResetAnimation()
    {
        m_fStartTime = Time.time;
    }

    protected virtual void Start()
    {
        ResetAnimation();
    }

    protected virtual void Update()
    {
        if (m_fStartTime < 0f || Time.time - m_fStartTime < m_fDurationTime)
        {
            return;
        }
        m_fStartTime = -1f;
        if (m_OnEndAniCallBack != null && !string.IsNullOrEmpty(m_OnEndAniFunction))
        {
            m_OnEndAniCallBack.SendMessage(m_OnEndAniFunction, SendMessageOptions.DontRequireReceiver);
        }
    }
}

public class NcCurveAnimation : NcEffectAniBehaviour
{
}

public class NcSpriteAnimation : NcEffectAniBehaviour
{
}

public class NcUvAnimation : NcEffectBehaviour
{
    public float m_fScrollSpeedX = 1f;
}

public class NcDuplicator : NcEffectBehaviour
{
    /// <summary>The copy this duplicator made of its object; the stand-in makes none.</summary>
    public GameObject GetCloneObject()
    {
        return null;
    }
}

public class NcParticleSystem : NcEffectBehaviour
{
}
