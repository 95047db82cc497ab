/// <summary>The limits of the god-look camera's focus point (x and the ground's y, which is the
/// world's z).</summary>
public class GodLookParms
{
    public float m_focusXLimitMin;
    public float m_focusXLimitMax;
    public float m_focusYLimitMin;
    public float m_focusYLimitMax;
}
