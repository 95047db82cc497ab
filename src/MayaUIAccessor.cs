/*
 * Holds public references to the Maya screen's widgets, which screen code reads by field name. The
 * class has no logic, so any field not assigned stays null. Several fields are arrays of labels
 * and MayaVisitor entries for the from and to dialog and for the property list, and their lengths
 * are whatever was assigned.
 */
using UnityEngine;

/// <summary>
/// Widgets of the MayaUI screen's prefab, as its screen logic reads them.
/// </summary>
public class MayaUIAccessor : UIAccessorBase
{
    public UILabel m_right_property_btnlbl;
    public TweenScale m_obtain_arrowBgTS;
    public TweenAlpha m_obtain_bottomRootTA;
    public BoxCollider m_right_quality_collider;
    public Transform m_dlg_Super_Obtain;
    public TweenPosition m_obtain_fromTP;
    public TweenPosition m_obtain_toTP;
    public TweenScale m_obtain_arrowTS;
    public UIVisitor m_preForceTipVisitor;
    public UISprite m_right_quality_spObtain;
    public Transform m_right_property_dot;
    public UITableEX m_bodyPartsEx;
    public UILabel m_quality_lblSeeingNum;
    public UILabel m_right_property_explbl;
    public Transform m_right_property;
    /// <summary>
    /// m_dlg_QualityInfo_from and m_dlg_QualityInfo_to are separate arrays, and nothing here ties
    /// their lengths together.
    /// </summary>
    public UILabel[] m_dlg_QualityInfo_from;
    public TweenPosition m_obtain_upTP;
    public UILabel m_lblDisplayExp;
    public UITableEX m_leftTableEx;
    public UITableEX m_tagEx;
    public UILabel m_right_quality_lblMaya_num;
    public Transform m_right_quality_vfxRoot;
    public UIScrollView m_upTagScrollView;
    public UILabel m_right_choose_lblQuality;
    public Transform m_right_quality;
    public Transform m_costLayout;
    public UILabel m_lblVipFree;
    public UILabel[] m_dlg_QualityInfo_to;
    public Transform m_info_Up;
    public Transform m_right_property_inner;
    public UILabel m_lblMayaTotal;
    public UIButton m_right_qualigy_mayaBroken;
    public Transform m_right_quality_vfxBrokenRoot;
    public Transform m_right_quality_container;
    public MayaVisitor[] m_right_property_info;
    public UILabel m_right_choose_lblDesc;
    public Transform m_right_choose;
    public UILabel m_right_quality_lblCount;
    public UILabel m_right_property_lblTip;
    /// <summary>
    /// m_dlg_vistor_from and m_dlg_visitor_to are spelled differently, so references have to use
    /// each name exactly.
    /// </summary>
    public MayaVisitor[] m_dlg_vistor_from;
    public UISprite m_dlg_title;
    public MayaVisitor[] m_dlg_visitor_to;
}
