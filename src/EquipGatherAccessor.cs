/*
 * Holds only public, inspector-assigned references to labels, buttons, sprites, tables, transforms
 * and panels of an equipment screen. It has no logic of its own, so whatever script reads it
 * depends on the scene wiring every field it touches. Any field left unassigned in the scene stays
 * null, and any use of it fails at runtime rather than here.
 */
using UnityEngine;

public class EquipGatherAccessor:MonoBehaviour
{
    public UILabel m_lblTopRoomInfo;
    public UIButton m_closeBtn;
    public Transform m_equipGather;
    public Transform m_equipHoleEx;
    public Transform m_equipSelect;

    public Transform m_select_leftArrow;
    public Transform m_select_rightArrow;
    public UITableEX m_selectEx;
    public UIScrollView m_selectScroll;
    public Transform m_strengthenInfoEx;
    public Transform m_angryInfoBtn;
    public Transform m_angryInfoTip;
    public UISprite m_angryInfoBG;
    public UILabel m_lowestLbl;
    public UILabel m_lblInactiveTip;
    public UIVisitor m_angryInfoVisitor;
    /// <summary>
    /// The array lengths come only from what is assigned in the inspector. No code here fixes or
    /// checks them, so any caller indexing these arrays must match the scene setup.
    /// </summary>
    public UISprite[] m_rightLight;
    public UIVisitor[] m_leftLightVistor;
    public UISprite m_angrySkillLight;
    public UIButton m_modifyBtn;
    public UIVisitor m_equipSelectVistor;
    public UISprite m_strengthLight;
    public UISprite m_strengthLightBG;
    public UISprite m_angryInfoLight;
    public UILabel m_lblJadeCost;
    public UILabel m_lblGoldCost;
    public Transform m_modifyInfo;
    public Transform m_rewardBoxTip;
    public UISprite m_rewardBoxTipBG;
    public UITableEX m_rewardBoxEx;

    public Transform m_fullValueTip;
    public UILabel m_lblFullValueTip;
    public UILabel m_lblPlayerLevelLimit;
    public Transform m_helpButtonRoot;

    public PopupUIAnim m_popupUIAnim;

    public UISprite[] m_Stars;
    public UILabel m_lbStrengthTip;
    public UILabel m_lbCurrentLevelStrength;
    public UILabel m_lbNextLevelStrength;

    public UILabel[] m_lbAttributes;

    public UILabel m_lbAttrReturnTip;
    public UILabel[] m_lbAttrReturn;
    public UILabel m_lbAttrReturnStar;

    public UIPanel m_plStrengthen;
    public GameObject[] m_objHideFullLevel;
    public GameObject m_lbMofifyFullLevel;

    public Transform m_svStrengthen;

    public GameObject m_objStarShining;
}
