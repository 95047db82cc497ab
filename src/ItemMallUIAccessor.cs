/*
 * Gives the item-mall screen's code direct references to its widgets: the item info root and the
 * item prototype, the crystal, medal, honor and stamp panels with their labels, the tag tables,
 * arrows and arrow panel, the cost info, the help button root, the collider, the popup animations
 * and a flip curve. The class holds no logic; every field is public so screen code can read it
 * directly.
 */
using UnityEngine;

/// <summary>
/// Widgets of the ItemMallUI screen's prefab, as its screen logic reads them.
/// </summary>
public class ItemMallUIAccessor : UIAccessorBase
{
    public Transform m_itemInfoRoot;
    public GameObject m_upInfoCrystal;
    public GameObject m_upInfoMedal;
    public GameObject m_upInfoHonor;
    public Transform m_TransCrystalMallTip;
    public UILabel m_medalLbl;
    public UISprite m_blackBG;
    public UITableEX m_rightSubTagEx;
    public GameObject m_leftArrow;
    public GameObject m_rightArrow;
    public UILabel m_honorLbl;
    public UILabel m_blueCrystalLbl;
    public UILabel m_redCrystalLbl;
    public UILabel m_StampLbl;
    public BoxCollider m_BigCollider;
    public Transform m_TransCostInfo;
    public UIPanel m_TransArrowPanel;
    public PopupUIAnim m_MailPopAnim;
    public PopupUIAnim m_popupUIAnim;
    public Transform m_helpButtonRoot;
    public GameObject m_itemMallPrototype;
    public GameObject m_upInfoStamp;
    public UILabel m_LblCrystalMallTip;
    public UILabel m_lblStoreType;
    public UITableEX m_upTagEx;
    public PopupUIAnim m_GirlPopAnim;
    public PopupUIAnim m_ChargeBtnAnim;
    public AnimationCurve m_flipCurve;
}
