/*
 * Holds the widget references RebornUI uses for the revive panel: countdown labels, cost icons and
 * amounts, the revive and return buttons, and the world union count and hint labels.
 */
using UnityEngine;

public class RebornAccessor : UIAccessorBase
{
    public UILabel m_remain_TimeLabel;
    public UILabel m_cur_RebornCoin;
    public UILabel m_need_RebornCoin;

    public UILabel m_lblTop;
    public UILabel m_lblRebornDesc;
    public Transform m_btnReturnTown;
    public Transform m_btnRebornNow;
    public Transform m_tranTimeInfo;
    public UISprite m_curicon;
    public UISprite m_needicon;
    public Transform m_costRoot;
    public UIVisitor m_rebornBtn;
    public Transform m_worldUnionCountRoot;
    public UILabel m_worldUnionCountLabel;
    public UIButton m_rebornuibtn;
    public UILabel m_hintLabel;
}
