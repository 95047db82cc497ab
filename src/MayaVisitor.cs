using UnityEngine;

/// <summary>
/// A body part of the crazy-routine (Maya) page, or one energy hole of it: the light columns
/// that fill by quality, what is shown on it and its tip.
/// </summary>
public class MayaVisitor : UIVisitor
{
    public int m_partIndex;
    public UISprite[] m_guangZhu;
    public Transform[] m_showTrans;
    public Transform m_energyHoleTrans;
    public MayaTip m_mayaTip;
}
