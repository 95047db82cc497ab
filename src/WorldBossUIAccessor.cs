/*
 * Holds the scene references WorldBossUI reads, including the row table and the help button root.
 */
using UnityEngine;

public class WorldBossUIAccessor : UIAccessorBase
{
    public Transform m_downArrow;
    public Transform m_upArrow;
    public UITableEX m_itemEx;
    public Transform m_helpButtonRoot;
    public PopupUIAnim m_popupUIAnim;

}
