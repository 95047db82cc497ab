/*
 * Holds inspector references that ItemInfo reads directly: the sub-panel roots, the widgets of the
 * equipment, gem and prop views, the mode-specific sale buttons and the shared background sprite.
 * These are plain public fields with no logic, so each one ItemInfo uses must be assigned on the
 * prefab. ItemMallData pairs a mall config entry with its item config and a realPrice value.
 */
using UnityEngine;

/// <summary>
/// 物品提示界面各UI元素的定义
/// 便于编辑器修改property时更新界面修改的元素
/// </summary>
public class ItemInfoAccessor : MonoBehaviour {

    public GameObject m_infoRoot;
    public Transform m_equipinfo;
    public Transform m_gemInfo;
    public Transform m_propsinfo;
    public Transform m_MsgInfo;
    
    public EquipmentInfos m_eqiuipmentinfo;
    public Transform m_equipinfo_sellbtn;
    public Transform m_equipinfo_equipbtn;
    public UILabel m_equipinfo_saleLabel;
    
    public UISprite m_geminfo_icon;
    public UISprite m_geminfo_BG;
    public UILabel m_geminfo_name;
    public UILabel m_geminfo_attribute;
    public UILabel m_geminfo_explain;
    public Transform m_geminfo_synthetic;
    public UILabel m_gemifo_type;
    public UILabel m_geminfo_btnLabel;
    
    public UISprite m_props_icon;
    public UISprite m_props_BG;
    public UILabel m_props_name;
    public UILabel m_props_explain;
    public Transform m_props_useBtn;
    public Transform m_props_sellBtn;
    public UILabel m_props_typeLabel;
    public UILabel m_props_sellBtn_label;
    public UILabel m_props_bindType;
    public UILabel m_props_levelLimit;
    public UILabel m_props_useLabel;
    public UIToggle m_props_batchToggle;
    
    public Transform m_equip_sellBtn_sale;
    public Transform m_props_sellbtn_sale;
    public UISprite m_BKG;

    public UILabel m_msgInfoLabel;
    
}

public class ItemMallData
{
    public ItemMallConfig ItemMallCfg;
    public ItemConfig ItemCfg;
    public float realPrice;
}
