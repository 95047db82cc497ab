/*
 * Holds the hint box panel, its message label and the objects faded in and out.
 */
using UnityEngine;

public class HintBoxAccessor : UIAccessorBase
{
    public UIPanel m_Panel;
    public UILabel m_MSGLabel;
    public GameObject[] m_FadeGO;
}
