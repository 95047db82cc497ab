/*
 * Holds inspector references for the help window: the title and content labels, the menu table,
 * both scroll views and the popup animation.
 */
using UnityEngine;

public class HelpUIAccessor : UIAccessorBase
{
    public UILabel m_lblTitle;
    public UILabel m_lblContent;
    public UITableEX m_menuTableEx;
    public UIScrollView m_menuScrollView;
    public UIScrollView m_contentScrollView;
    public PopupUIAnim m_popupUIAnim;
}
