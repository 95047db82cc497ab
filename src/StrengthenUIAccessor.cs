/*
 * Holds the equipment screen's widget references for its logic, grouped by section. Strengthening
 * has the probability slider, cost labels and protect toggle. Gem inlay has the gem table, scroll
 * view and arrows. Reforging has the lock slots and the cost and hint labels. The tags, equipment
 * list and shop button are shared. Apart from the fade on enable, nothing here reads or writes
 * these fields; the screen logic does.
 */
using UnityEngine;

/// <summary>
/// Widgets of the StrengthenUI screen's prefab, as its screen logic reads them.
/// </summary>
public class StrengthenUIAccessor : UIAccessorBase
{
    public UISliderLimit m_Strengthen_Probability_Slider;
    public UIVisitor m_protectVisitor;
    public UITags m_tags;
    public UILabel m_lblFailTip;
    public GemInlayShow m_gemRoot;
    public StrengthenEquipmentController m_leftEquipmentsController;
    public Transform m_gemBagHight;
    public StrengthenEquipInfo m_str_curInfo;
    public UIVisitor m_OrangeIconRoot;
    public UIToggle m_protectToggle;
    public UITableEX m_Inlay_GemsTabelEx;
    public UIScrollView m_gemScrollView;
    public Transform m_buyLimitBtnRoot;
    public GameObject m_icongo;
    public GameObject m_arrowgo;
    public Transform m_StrengthenHasItem;
    public UIVisitor m_StrengthenBtn;
    public Transform m_lastStrengthen;
    public Transform m_updateToOrange;
    public StrengthenEquipInfo m_next_EquipmentInfos;
    public UILabel m_Strengthen_coin_costLabel;
    public UILabel m_Strengthen_crystal_costLabel;
    public Transform m_NormalBagTrans;
    public UITableEX m_buttonsEX;
    public StrengthenEquipInfo m_Inlay_Info;
    public Transform m_InlayNullItem;
    public Transform m_StrengthenNullItem;
    public Transform m_StrengthenRoot;
    public Transform m_InlayRoot;
    public Transform m_ReforgingRoot;
    public Transform m_GemSynthesis;
    public UIDragScrollView m_outline;
    public Transform m_Strength_MiddleRoot;
    public UISprite m_stren_sliderThum;
    public Transform m_inlayleft_Arrow;
    public Transform m_inlayright_Arrow;
    public UILabel m_Reforg_MaxAttValues;
    public UILabel m_title;
    public UIVisitor m_GemTagVisitor;
    public UIVisitor m_EquiptagVisitor;
    public StrengthenEquipInfo m_Reforg_Info;
    public Transform m_ReforgItemRoot;
    public Transform m_ReforgNullItem;
    public UIVisitor m_ReforgBtnVisitor;
    public Transform m_showRoot;
    public UIScrollView m_equipScrollView;
    public Transform m_GemBagTrans;
    public GameObject m_strengFinishgo;
    public Transform m_endpos;
    public UILabel m_Strengthen_material_costLabel;
    public UILabel m_Strengthen_soul_costLabel;
    public UISprite m_stren_costCrystal;
    public UIButton m_Strengthen_maxBtn;
    public UILabel m_Strengthen_Probability_label;
    public UILabel m_Strengthen_ProThum_label;
    public UISprite m_strengthen_RealForeForce;
    public UITableEX m_Reforg_LockSlots;
    public UILabel m_Reforg_VIPHint;
    public UILabel m_Reforg_MaterialCostLabel;
    public UILabel m_Reforg_CrystalCostLabel;
    public UILabel m_Reforg_CoinCostLabel;
    public Transform m_itemMallBtn;

    /// <summary>
    /// Opening the page fades it in when UI animations are on.
    /// </summary>
    public void OnEnable()
    {
        // Reads the player's setting on every enable. Turning animations off skips the fade from
        // the next opening on, and the page keeps whatever alpha it already has.
        if (!MyPlayerInfo.Instance().GetUIAnimationIsOpen())
        {
            return;
        }
        // Begin fades from the current alpha to 1 over 0.35 seconds. Setting from to 0 afterwards
        // makes each enable start fully transparent and rise to opaque, restarting the fade even
        // if the last one was halfway.
        TweenAlpha.Begin(gameObject, 0.35f, 1f).from = 0f;
    }
}
