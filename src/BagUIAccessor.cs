/*
 * Holds direct references to one screen's widgets, so the screen code reaches them through fields
 * instead of searching the object hierarchy. Unity serializes these public fields, so they take
 * their values from the prefab and stay null where the prefab leaves them unassigned. The class
 * holds no logic; every field is only a reference for other code to read.
 */
using UnityEngine;

/// <summary>
/// Widgets of the BagUI screen's prefab, as its screen logic reads them.
/// </summary>
public class BagUIAccessor : UIAccessorBase
{
    /// <summary>
    /// Unity stores these references under the field names, so renaming a field loses its
    /// assignment in existing prefabs and leaves it null.
    /// </summary>
    public Transform m_Equip;
    public Transform m_zAddbagItem;
    public UITag m_petChipTag;
    public UIScrollView m_gemScrollView;
    public UITags m_rightTags;
    public GameObject m_UpRoot;
    public UISprite m_devilIcon;
    public Transform m_NormalBagTrans;
    public UITableEX m_bagTableEx;
    public UISprite m_ArtifactSprite;
    public UILabel m_artifactlabel;
    public UIPanel m_BagPanel;
    public UITag m_gemBagTag;
    public UIScrollView m_bagScrollView;
    public UIScrollView m_petchipBagScrollView;
    public GameObject m_middleRoot;
    public GameObject m_DownRoot;
    public UIPanel m_equipPressPanel;
    public Transform m_itemInfoRoot;
    public GameObject m_middleMoveRoot;
    public Transform m_Right;
    public Transform m_GemBagTrans;
    public UIDragScrollView m_outLineDragScroll;
    public Transform m_wing_root;
    public UILabel m_devilDec;
    public UISprite RoleTitleSprite;
    public UITags m_tags;
    public Transform m_itemShowRoot;
    public Transform m_BattleBagRoot;
    public UICycleScroll m_gemCycleScroll;
    public Transform m_PetChipBagTrans;
    public Transform m_wingDevilBlockRoot;
    public UISprite m_wing_icon;
    public UILabel m_devilRemainTime;
    public Transform m_itemEmptyRoot;
    /// <summary>
    /// The spelling as written is the serialized name; renaming it would break the prefab link like
    /// any other rename.
    /// </summary>
    public GameObject m_rigthDragCollider;
    /// <summary>
    /// Unlike most fields here, this one and the two RoleTitle sprites lack the m_ prefix; code
    /// must use the names exactly as declared.
    /// </summary>
    public GameObject RoleTitleButton;
    public UISprite RoleTitleAddSprite;
    public Transform m_cleanBagBtn;
    public UITableEX m_petchipBagTableEx;
    public Transform m_PressHintRoot;
    public Transform m_GuardianRoot;
    public UILabel m_DecomposeCount;
    public UILabel m_SellCount;
    public UILabel m_SellSelectedCount;
    public UILabel m_DecomposeSelectedCount;
    public UILabel m_piecesLabel;
    public UILabel m_blueCrystalLabel;
    public UILabel m_redCrystalLabel;
    public UILabel m_coinLabel;
    public UILabel m_activePointLabel;
    public Transform m_wingBtn;
    public Transform m_GuardianBtn;
}
