/*
 * Item tooltip panel that shows one of its equipment, gem, prop or message sub-panels and sets the
 * buttons for the current display mode. SetType picks Bag, Sale or Show mode and configures the
 * mode-wide buttons and background. It should run before ShowItemInfo, because the per-item button
 * setup reads m_Type. ShowItemInfo dispatches on the item's config type, and mLastShowTrans hides
 * the previous sub-panel when another is chosen. The show methods set m_useType, which
 * UseBtnOnClick later reads to either use the prop through BagUI or open PropCheckUI first. In
 * Sale mode, both the use and sell buttons go to SaleUI.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ItemInfo : MonoBehaviour {
    public const int BKGHeightBag = 410;
    public const int BKGHeightNormal = 380;

    public ItemInfoAccessor m_accessor;
    /// <summary>
    /// The item being displayed; RefreshShowItemInfo redraws it and the click handlers act on it.
    /// </summary>
    public UIItem m_curShowItem;
    public Type m_Type;
    /// <summary>
    /// Set by each show method; CHECK only arises for the box items handled in SetPropsButtons.
    /// </summary>
    private eUseType m_useType;
    private Transform m_last_showTrans = null;
    private PressHint m_pressHint;
    private UIVisitor m_visitor;
    private Vector3 detailLabelOriPos;
    private List<Transform> m_equipGems = new List<Transform>();
    private List<Transform> m_attachValuesTrans = new List<Transform>();

    public enum Type {
        Bag = 0,
        Sale = 1,
        Show = 2,
    };

    private enum eUseType {
        USE = 0,
        CHECK = 1,
    }

    /// <summary>
    /// Drops cached references on disable, so a re-enabled panel starts with no current item.
    /// </summary>
    void OnDisable() {
        m_equipGems.Clear();

        m_visitor = null;

        m_attachValuesTrans.Clear();

        m_curShowItem = null;
    }

    public void SetType(Type type) {

        m_Type = type;

        SetEquipSellBtn();
        SetPropsSellBtn();
        SetGemSellBtn();
        SetBG();
    }

    private void SetBG()
    {
        // Non-Sale modes use BKGHeightBag; Sale mode then overrides width and height, so its
        // height ends up 381 rather than BKGHeightNormal.
        m_accessor.m_BKG.height = m_Type != Type.Sale ? BKGHeightBag : BKGHeightNormal;
        if(m_Type == Type.Sale)
        {
            m_accessor.m_BKG.width = 228;
            m_accessor.m_BKG.height = 381;
        }
    }


    /// <summary>
    /// 传入显示UIItem GUIItemInfo
    /// </summary>
    public void ShowItemInfo(UIItem _item) {
        // Null clears the current item but still refreshes the bag highlight; an item without a
        // config is ignored and the previous display stays.
        if(_item == null){
            m_curShowItem = null;
            ShowBagUIHighlight();
            return;
        }
        if (_item.Cfg == null) {
            return;
        }

        // Stored before dispatch, so an unsupported type still becomes the current item and
        // updates the highlight, while no sub-panel changes.
        m_curShowItem = _item;

        ShowBagUIHighlight();

        switch ((E_ITEM_TYPE)_item.Cfg.type) {
            case E_ITEM_TYPE.WEAPON:
            case E_ITEM_TYPE.EQUIP:
            case E_ITEM_TYPE.ACCESSORY:
            case E_ITEM_TYPE.WING:
                ShowEquipInfo(_item);
                break;
            case E_ITEM_TYPE.GEM:
                ShowGemInfo(_item);
                break;
            case E_ITEM_TYPE.QUEST:
            case E_ITEM_TYPE.MISC:
            case E_ITEM_TYPE.RESOURCE:
            case E_ITEM_TYPE.ELECOMS:
                ShowProsInfo(_item);
                break;
            default:
                return;
        }
    }

    private void ShowBagUIHighlight()
    {
        // The highlight only follows the shown item when nothing is being dragged and the bag is
        // the active, visible common UI.
        if (GUIDragSlotBase.s_DragItem == null && CommonUIManager.Instance().CurCommonType == E_COMMON_UI.BAG && ComponentSingleton<BagUI>.Ins.IsShow)
        {
            ComponentSingleton<BagUI>.Ins.ShowHighlight(m_curShowItem);
        }
    }

    // 如果 m_last_showTrans设置的值与原先不同，则重新显示
    private Transform mLastShowTrans {
        get {
            return m_last_showTrans;
        }
        // Assigning the same transform does nothing; a new one hides the old sub-panel before
        // showing the new one.
        set {
            if (m_last_showTrans != value) {
                if (m_last_showTrans != null) {
                    GUIHelper.HideTransform(m_last_showTrans);
                }
                GUIHelper.ShowTransform(value);

                this.m_last_showTrans = value;
            }
        }
    }

    #region 装备信息
    private void ShowEquipInfo(UIItem _item) {
        if(mLastShowTrans != m_accessor.m_equipinfo)
            mLastShowTrans = m_accessor.m_equipinfo;

        m_useType = eUseType.USE;

        bool isBag = m_Type == Type.Bag;
        
        bool enabledLevel = false;
        
        // Only Bag mode computes the level flag, from world parameter config 15 against the player
        // level. If that config is missing, or in any other mode, false is passed on.
        if (isBag)
        {
            WorldParConfig parCfg = WorldParConfigManager.Instance().getParConfig(15u);
            if(parCfg != null)
            {
                enabledLevel = MyPlayerInfo.Instance().Level >= parCfg.parValue;
            }
            m_accessor.m_eqiuipmentinfo.SetUnderElementPos();
        }
        
        m_accessor.m_eqiuipmentinfo.RefreshInfos(_item , enabledLevel);

        SetEquipButtons(_item);
    }

    /// <summary>
    /// Bag mode shows the equip button only for items in the bag region that fit the player's class
    /// while BagUI is in Normal mode. Sale mode requires a SaleItemData, since the cast throws
    /// otherwise, and labels the sale button by region.
    /// </summary>
    private void SetEquipButtons(UIItem _item)
    {
        if (m_Type == Type.Bag){
            bool isBag = _item.itemRegion == E_ITEMOP_REGION_CSharp.BAG;
            m_accessor.m_equipinfo_sellbtn.gameObject.SetActive(false);
            m_accessor.m_equipinfo_equipbtn.gameObject.SetActive(isBag && _item.IsMyClass() && ComponentSingleton<BagUI>.Ins.GetBagUIType() == BagUI.E_type.Normal);
        }else if(m_Type == Type.Sale){
            SaleItemData data = (SaleItemData)_item;
            m_accessor.m_equipinfo_equipbtn.gameObject.SetActive(false);
            m_accessor.m_equipinfo_saleLabel.text = GetSaleEquipBtnStr(data.sale_region);
        }else{
            m_accessor.m_equipinfo_equipbtn.gameObject.SetActive(false);
        }
    }

    private void SetEquipSellBtn()
    {
        if(m_Type == Type.Bag){
            m_accessor.m_equip_sellBtn_sale.gameObject.SetActive(false);
        }else if(m_Type == Type.Sale){
            m_accessor.m_equip_sellBtn_sale.gameObject.SetActive(true);
        }else{
            m_accessor.m_equip_sellBtn_sale.gameObject.SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// Maps a sale region to its string-table label; unknown regions give an empty string.
    /// </summary>
    public string GetSaleEquipBtnStr(SaleItemData.e_SaleRegion region)
    {

            switch (region)
            {
                case SaleItemData.e_SaleRegion.Mybag:
                    return GUIHelper.ParseStringTable(1050489);
                case SaleItemData.e_SaleRegion.Shelve:
                    return GUIHelper.ParseStringTable(1050490);
                case SaleItemData.e_SaleRegion.Shop:
                    return GUIHelper.ParseStringTable(1050491);
                case SaleItemData.e_SaleRegion.SaleSearch:
                    return GUIHelper.ParseStringTable(1050492);
                default:
                    return string.Empty;
            }
    }

    #region 道具信息
    private void ShowProsInfo(UIItem _item) {
        if(mLastShowTrans != m_accessor.m_propsinfo)
            mLastShowTrans = m_accessor.m_propsinfo;

        GUIHelper.FormatEquipView(m_accessor.m_props_icon, _item.Cfg, m_accessor.m_props_BG, true);
        m_accessor.m_props_name.text = _item.GetItemName();
        m_accessor.m_props_explain.text = _item.GetItemExplain();

        m_accessor.m_props_typeLabel.text = GUIHelper.ParseStringTable(1050493) + _item.GetTypeExplain();

        if(m_accessor.m_props_bindType != null){
            if(m_Type == Type.Show){
                m_accessor.m_props_bindType.text = string.Empty;
            }else{
                m_accessor.m_props_bindType.text = _item.IsBind ? GUIHelper.ParseStringTable(1050169) : GUIHelper.ParseStringTable(1050170);
            }
        }
        if(m_accessor.m_props_levelLimit != null){
            uint level = _item.Cfg.level_limit;
            // A level limit of 0 hides the text, and the text turns red while the player level is
            // below the limit.
            m_accessor.m_props_levelLimit.text = level == 0 ? string.Empty : string.Format(GUIHelper.ParseStringTable(1050168), level);
            m_accessor.m_props_levelLimit.color = MyPlayerInfo.Instance().Level < level ? Color.red : Color.white;
        }
        SetPropsButtons(_item);
    }

    private void SetPropsButtons(UIItem _item)
    {
        // The batch toggle is parked far off screen and unchecked on every refresh; it only moves
        // into view below when batch use applies.
        m_accessor.m_props_batchToggle.transform.localPosition = new Vector3(0f,2000f,0f);
        m_accessor.m_props_batchToggle.value = false;
        if(m_Type == Type.Bag)
        {
            m_accessor.m_props_sellBtn.gameObject.SetActive(false);
            
            bool isBag = _item.itemRegion == E_ITEMOP_REGION_CSharp.BAG;

            if(isBag && _item.Cfg.can_use)
            {
                m_accessor.m_props_useBtn.gameObject.SetActive(true);

                bool hasWitness = false;

                if(_item.Cfg.type == 7)//宝箱
                {
                    // For these sub types, a box config for the item id turns the button into a
                    // check action instead of use.
                    if(_item.Cfg.sub_type == 22 || _item.Cfg.sub_type == 23)
                    {
                        if (m_curShowItem != null)
                        {
                            OpenGolenBoxConfig openBox = OpenGolenBoxConfigManager.Instance().GetOpenGolenBoxConfig(m_curShowItem.Cfg.id);
                            if (openBox != null)
                            {
                                hasWitness = true;
                            }
                        }
                    }
                }

                if (hasWitness)
                {
                    m_useType = eUseType.CHECK;
                    m_accessor.m_props_useLabel.text = GUIHelper.ParseStringTable(1050494);
                }
                else{
                    // The batch layout needs batching allowed and a stack of more than one; a
                    // count of 1 keeps the single-use button position.
                    bool useBatch = _item.Cfg.can_batch && _item.Count > 1;
                    
                    if(useBatch)
                    {
                        m_accessor.m_props_useBtn.localPosition = new Vector3(-13.9f,-130f,0f);
                        m_accessor.m_props_batchToggle.transform.localPosition = new Vector3(-50f,-85f,0f);
                    }else{
                        m_accessor.m_props_useBtn.localPosition = new Vector3(-13.9f,-86.8f,0f);
                    }

                    m_useType = eUseType.USE;
                    m_accessor.m_props_useLabel.text = GUIHelper.ParseStringTable(1050495);
                }
            }else{
                m_useType = eUseType.USE;
                m_accessor.m_props_useBtn.gameObject.SetActive(false);
            }
        }else if(m_Type == Type.Sale){
            SaleItemData data = (SaleItemData)_item;
            m_accessor.m_props_useBtn.gameObject.SetActive(false);
            m_accessor.m_props_sellBtn_label.text = GetSaleEquipBtnStr(data.sale_region);
            // Items from a sale search get no sell button, though the label is still set.
            if(data.sale_region == SaleItemData.e_SaleRegion.SaleSearch){
                m_accessor.m_props_sellBtn.gameObject.SetActive(false);
            }else{
                m_accessor.m_props_sellBtn.gameObject.SetActive(true);
            }

        }else if(m_Type == Type.Show){
            m_accessor.m_props_useBtn.gameObject.SetActive(false);
            m_accessor.m_props_sellBtn.gameObject.SetActive(false);
            
        }
    }

    private void SetPropsSellBtn()
    {
        if(m_Type == Type.Bag){
            m_accessor.m_props_sellbtn_sale.gameObject.SetActive(false);
        }else if(m_Type == Type.Sale){
            m_accessor.m_props_sellbtn_sale.gameObject.SetActive(true);
        }else{
            m_accessor.m_props_sellbtn_sale.gameObject.SetActive(false);
        }
    }
    #endregion

    #region 宝石信息
    private void ShowGemInfo(UIItem _item) {

        if(mLastShowTrans != m_accessor.m_gemInfo)
            mLastShowTrans = m_accessor.m_gemInfo;

        m_useType = eUseType.USE;

        GUIHelper.FormatEquipView(m_accessor.m_geminfo_icon, _item.Cfg, m_accessor.m_geminfo_BG, true);
        m_accessor.m_geminfo_name.text = _item.GetItemName();
        m_accessor.m_geminfo_explain.text = _item.GetDescribe();
        m_accessor.m_gemifo_type.text = GUIHelper.ParseStringTable(1050493) + _item.GetTypeExplain();
        m_accessor.m_geminfo_attribute.text = _item.GetAllBasicAttributeInfo();
        SetGemButtons(_item);
    }

    private void SetGemButtons(UIItem _item)
    {
        if(m_Type == Type.Bag){
            bool isBag = _item.itemRegion == E_ITEMOP_REGION_CSharp.BAG;
            m_accessor.m_geminfo_synthetic.gameObject.SetActive(false);
        }else if(m_Type == Type.Sale){
            SaleItemData data = (SaleItemData)_item;
            m_accessor.m_geminfo_btnLabel.text = GetSaleEquipBtnStr(data.sale_region);
        }
    }

    /// <summary>
    /// Bag mode only relabels the gem button. Sale mode shows the gem button root, and Show mode
    /// hides it.
    /// </summary>
    private void SetGemSellBtn()
    {
        if(m_Type == Type.Bag){
            m_accessor.m_geminfo_btnLabel.text = GUIHelper.ParseStringTable(1050496);
        }else if(m_Type == Type.Sale){
            m_accessor.m_geminfo_synthetic.gameObject.SetActive(true);
        }else{
            m_accessor.m_geminfo_synthetic.gameObject.SetActive(false);
        }
    }
    #endregion

    public void RefreshShowItemInfo() {
        ShowItemInfo(m_curShowItem);
    }

    public void InitEquipDetailExplainEvent(GameObject target) {
    }

    /// <summary>
    /// Only config types 1 through 4 toggle the press hint, and it follows the press state.
    /// </summary>
    private void OnEquipDetailPress(GameObject go , bool state) {
        if (m_curShowItem == null) { return; }

        if (m_curShowItem.Cfg.type > 0 && m_curShowItem.Cfg.type < 5)
        {
            if (m_pressHint != null)
            {
                m_pressHint.PressHintActive(state);
            }

        }
    }

    private void RefreshEquipDetailExplain() {
        m_visitor.labels[0].text = GetDetailExplain();
        AdaptiveExplainFrame();
    }

    /// <summary>
    /// Builds the attach properties, then adds the gem explanation on a new line if it is
    /// non-empty; the result is empty when there is no current item.
    /// </summary>
    private string GetDetailExplain() {
        string txt = string.Empty;
        if (m_curShowItem != null) {
            txt += m_curShowItem.GetDetailAttachProperty();
            string gemexpain = m_curShowItem.GetGemDetailExplain();
            if (!string.IsNullOrEmpty(gemexpain)) {
                txt += "\n";
                txt += gemexpain;
            }
        }
	    return txt;
    }
    
    private void AdaptiveExplainFrame() {
    }

    /// <summary>
    /// Bag mode does nothing here. Sale mode hands the item's sale region to SaleUI, which requires
    /// the current item to be a SaleItemData.
    /// </summary>
    private void SellBtnOnClick() {

            if(m_Type == Type.Bag)
            {
                
            }else if(m_Type == Type.Sale)
            {
                ComponentSingleton<SaleUI>.Ins.HandlerItemInfoUI(((SaleItemData)m_curShowItem).sale_region);
            }
    }

    /// <summary>
    /// In Bag mode, USE goes straight to HandleBagUseProp. CHECK opens PropCheckUI with the box
    /// config and the level limit and passes HandleBagUseProp as the callback, so the item is used
    /// from there. Sale mode acts like the sell button.
    /// </summary>
    private void UseBtnOnClick() {
        if(m_Type == Type.Bag)
        {
            if (m_useType == eUseType.USE)
            {
                HandleBagUseProp();
            }
            else if (m_useType == eUseType.CHECK)
            {
                if (m_curShowItem == null)
                {
                    return;
                }
                
                OpenGolenBoxConfig openBox = OpenGolenBoxConfigManager.Instance().GetOpenGolenBoxConfig(m_curShowItem.Cfg.id);
                if (openBox != null)
                {
                    ComponentSingleton<PropCheckUI>.Ins.Show();
                    ComponentSingleton<PropCheckUI>.Ins.RefreshData(openBox , m_curShowItem.Cfg.level_limit , HandleBagUseProp);
                }
            }
        }else if(m_Type == Type.Sale)
        {
            ComponentSingleton<SaleUI>.Ins.HandlerItemInfoUI(((SaleItemData)m_curShowItem).sale_region);
        }
    }

    /// <summary>
    /// Acts only while the bag is the active, visible common UI. The batch toggle counts only when
    /// the config allows batching, so a checked toggle cannot batch a non-batch item.
    /// </summary>
    private void HandleBagUseProp()
    {
        if (m_curShowItem == null)
        {
            return;
        }
        if (m_curShowItem.Cfg == null) {
            return;
        }
        if (CommonUIManager.Instance().CurCommonType == E_COMMON_UI.BAG && ComponentSingleton<BagUI>.Ins.IsShow)
        {
            bool useBatch = false;
            if (m_curShowItem.Cfg.can_batch)
            {
                useBatch = m_accessor.m_props_batchToggle.value;
            }
            ComponentSingleton<BagUI>.Ins.UseBtnOnClick(useBatch);
        }
    }

    #region 信息提示
    /// <summary>
    /// 显示信息提示
    /// </summary>
    /// <param name="msg"></param>
    public void ShowMsgInfo(string msg) {
        // Switches the visible sub-panel through mLastShowTrans, then sets the message text.
        if(mLastShowTrans != m_accessor.m_infoRoot)
            mLastShowTrans = m_accessor.m_MsgInfo;

        m_accessor.m_msgInfoLabel.text = msg;
    }
    #endregion
}
