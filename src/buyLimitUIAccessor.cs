/*
 * Holds scene references for the limited-purchase panel: price groups, countdown labels, buy
 * button, reward table and its scroll view, tip root and tip label.
 */
using UnityEngine;

public class BuyLimitUIAccessor : UIAccessorBase
{
    public Transform m_buyInfoTs;
    public Transform m_crystalCostTs;

    public UILabel m_lblBtnRemainTime;

    public UIButton m_buyBtn;

    public UITableEX m_tableEx;
    public UILabel m_lblRemainTime;
    public UILabel m_lblOldPrice;
    public UILabel m_lblNewPrice;
    public UILabel m_lblCrystalCost;
    public UILabel m_lblPercent;

    public Transform m_showRoot;
    public UIScrollView m_scrollView;
    public UILabel m_lblTip;
}
