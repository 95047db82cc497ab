using UnityEngine;

/// <summary>
/// Widgets of the devil square lottery: the drawing page, the result page and the tip line.
/// </summary>
public class DevilSquareLotteryAccessor : UIAccessorBase
{
    public Transform m_LotteryRoot;
    public Transform m_ResultRoot;
    public UILabel m_TipLabel;
}
