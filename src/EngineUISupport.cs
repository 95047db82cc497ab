/*
 * Holds inspector-assigned references for an activity screen: a left-side wrap list and scroll bar
 * shared by the screen, and widgets grouped by section S1 through S9. OpenActivityVisitor extends
 * a visitor with a tag record and an array of tables. Neither class has behavior of its own; other
 * code reads these fields to fill and toggle the views.
 */
using UnityEngine;

public class OpenActivityUIAccessor : UIAccessorBase
{

    public UIWrapContentAssist m_LeftBtnWrapAssist;
    public GameObject m_wrapContentElement;

    // S1
    public UILabel m_S1Time;
    public UILabel m_S1_info_label;

    public UITableEX m_S1TableEx;

    // S2
    public UISprite m_defaultSmallBg;
    public UITableEX m_S2TableEx;
    public GameObject[] m_S2Tags;
    public Transform[] m_STrans;
    public UITexture[] m_Textures;
    public Transform m_S2ShowRoot;

    // S3
    public UIInput m_S3Input;

    // S4
    public UIPopupList m_S4PopupList;
    public UITableEX m_S4TableEx;

    // S5
    public UITableEX m_S5TableEx;

    // S6
    public UIVisitor m_S6RewardItemVi;
    public Transform m_S6ShowRoot;

    public UIScrollBar m_leftScrollBar;
    public UISprite m_s1BgSprite;

    public UILabel m_s6BlueCost;

    //s7
    public Transform ExchangeTs;
    public GameObject ConvertTemplateParent;
    public GameObject ConvertTemplate;
    public UILabel ExchangeTimeRangeLabel;

    //s8红包
    public UILabel m_S8_lblBtn;
    public GameObject m_S8_red_envelope;
    public GameObject m_S8_golden_envelope;
    public UIButton m_S8_putInBtn;
    public UILabel m_S8Time;

    //s9 回馈礼金
    public UITableEX m_S9TableEx;

}

/// <summary>
/// Adds a tag record and a set of tables to the base visitor, with no logic of its own.
/// </summary>
public class OpenActivityVisitor : UIVisitor
{
    public OpenActivityTag m_tagData = null;  //固定的第一个节点
    public UITableEX[] m_tableExs;
}
