/*
 * Holds references for the extended hint box: the message and charge tip labels, plus the close,
 * OK and ignore buttons.
 */
using UnityEngine;

public class HintBoxExccessor : UIAccessorBase
{
    public UILabel m_msgLabel;
    public GameObject m_closeButton;
    public GameObject m_OkButton;
    public GameObject m_IgnoreButton;
    public UILabel m_lblChargeTip;
}
