using UnityEngine;

/// <summary>
/// Widgets of the escort's result: the experience and gold it brought, and the player plundered
/// (or plundering) with the job.
/// </summary>
public class EscortResultAccessor : UIAccessorBase
{
    public UILabel m_expLabel;
    public UILabel m_goldLabel;
    public UILabel m_targetNameLabel;
    public UILabel m_targetJobLabel;
}
