using UnityEngine;
using System;

/// <summary>
/// The opening animation of a popup: it grows from small to full size while sliding in along
/// m_BasePosition; m_ScaleOnFinish runs when the growth ends.
/// </summary>
public class PopupUIAnim : MonoBehaviour
{
    private const float SCALE_DURATION = 0.2f;
    private static readonly Vector3 START_SCALE = new Vector3(0.1f, 0.1f, 0.1f);

    public TweenPosition m_BasePosition;
    public Action m_ScaleOnFinish;

    private TweenScale m_Scale;

    public UIPanel MUIPanel
    {
        get { return GetComponent<UIPanel>(); }
    }

    /// <summary>
    /// Back to the start pose: small, at the slide's start.
    /// </summary>
    public void ResetState()
    {
        transform.localScale = START_SCALE;
        if (m_BasePosition != null)
        {
            m_BasePosition.ResetToBeginning();
            m_BasePosition.enabled = false;
        }
    }

    public void PlayAnim(float delay = 0f)
    {
        ResetState();
        if (m_Scale == null)
        {
            m_Scale = gameObject.GetComponent<TweenScale>();
            if (m_Scale == null)
            {
                m_Scale = gameObject.AddComponent<TweenScale>();
            }
            m_Scale.SetOnFinished(OnScaleFinished);
        }
        m_Scale.from = START_SCALE;
        m_Scale.to = Vector3.one;
        m_Scale.duration = SCALE_DURATION;
        m_Scale.delay = delay;
        m_Scale.ResetToBeginning();
        m_Scale.PlayForward();
        if (m_BasePosition != null)
        {
            m_BasePosition.delay = delay;
            m_BasePosition.PlayForward();
        }
    }

    private void OnScaleFinished()
    {
        if (m_ScaleOnFinish != null)
        {
            m_ScaleOnFinish();
        }
    }
}
