using UnityEngine;

/// <summary>
/// How an actor shows a hit: its materials glow (emissive) for a moment. Models here draw
/// nothing, so only the glow's time is kept.
/// </summary>
public class HitHandler
{
    private Actor m_Owner;
    private float m_fEmissiveEnd;

    public HitHandler(Actor owner)
    {
        m_Owner = owner;
    }

    public bool IsEmissive
    {
        get { return Time.time < m_fEmissiveEnd; }
    }

    public void SetEmissive(float fDuration = 0.1f)
    {
        m_fEmissiveEnd = Time.time + fDuration;
    }
}
