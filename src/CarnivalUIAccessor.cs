/*
 * Scene references for the carnival window: tag and task tables, own row, scroll views, header
 * sprite and title.
 */
using UnityEngine;

public class CarnivalUIAccessor : UIAccessorBase
{
    public UITableEX m_leftTagEx;

    public UITableEX m_taskEx;
    public CarnivalElement m_myElement;

    public UIScrollView m_scrollView;
    public UIScrollView m_leftScrollView;

    public UISprite m_spMiddle;
    public UILabel m_lblMyRank;

    public UIScrollBar m_scrollBar;

    public UILabel m_lblTitle;
}
