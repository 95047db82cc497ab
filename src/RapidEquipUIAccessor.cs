/*
 * Holds the widget references that RapidEquipUI reads from its control object to show a candidate.
 */
using UnityEngine;

public class RapidEquipUIAccessor : UIAccessorBase
{
    public Transform m_btnClose;
    public Transform m_btnRapidEquip;
    public UISprite m_icon;
    public UISprite m_iconBg;
    public UILabel m_level;
    public UILabel m_lblPowerSpan;
    public UILabel m_lblName;
    public Transform m_item;
}
