/*
 * Advances a roll offset at m_speed units a second while rolling; StopRolling starts a linear
 * slow-down over m_stopTime, after which Update snaps the first child to the stop position and
 * calls the callback once.
 */
using UnityEngine;

/// <summary>
/// A slot-machine roll (the player matching screens): its children scroll round while rolling;
/// StopRolling slows it to a stop and then calls back.
/// </summary>
public class RollingAnimation : MonoBehaviour
{
    public float m_speed = 600f;
    public float m_stopTime = 1.0f;

    private bool m_bRolling;
    private bool m_bStopping;
    private float m_fStopElapsed;
    private float m_fOffset;
    private System.Action m_OnStopped;
    private Vector3 m_StopPosition;

    public bool IsRolling
    {
        get { return m_bRolling; }
    }

    public void Reset()
    {
        m_bRolling = false;
        m_bStopping = false;
        m_fOffset = 0f;
        m_OnStopped = null;
    }

    public void StartRolling()
    {
        m_bRolling = true;
        m_bStopping = false;
    }

    /// <summary>Slows to a stop with the strip at stopPosition, then calls onStopped.</summary>
    public void StopRolling(System.Action onStopped, Vector3 stopPosition)
    {
        m_StopPosition = stopPosition;
        // Not rolling: the callback runs at once, as there is no slow-down to wait for.
        if (!m_bRolling)
        {
            if (onStopped != null)
                onStopped();
            return;
        }
        m_bStopping = true;
        m_fStopElapsed = 0f;
        m_OnStopped = onStopped;
    }

    void Update()
    {
        if (!m_bRolling)
            return;
        float fSpeed = m_speed;
        if (m_bStopping)
        {
            m_fStopElapsed += Time.deltaTime;
            // Speed falls linearly to zero: with the defaults, 0.25 s into stopping gives 600 ×
            // 0.75 = 450 units a second.
            fSpeed *= Mathf.Clamp01(1f - m_fStopElapsed / m_stopTime);
            if (m_fStopElapsed >= m_stopTime)
            {
                m_bRolling = false;
                m_bStopping = false;
                m_fOffset = 0f;
                // Without children nothing is placed, but the callback still runs.
                if (transform.childCount > 0)
                    transform.GetChild(0).localPosition = m_StopPosition;
                // The callback is cleared before it runs, so one that calls StopRolling again
                // keeps its new callback.
                System.Action done = m_OnStopped;
                m_OnStopped = null;
                if (done != null)
                    done();
                return;
            }
        }
        m_fOffset += fSpeed * Time.deltaTime;
    }
}
