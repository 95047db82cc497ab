/*
 * Runs a three-tab market window. On the shop tab the player browses other players' shops and buys
 * from them, on the stall tab they move unbound bag items onto their own stall slots, and on the
 * search tab a server-supplied item list is filtered through dropdowns. Button handlers save the
 * current selection in fields and send requests through GUIGlobalEventHandler. The results come
 * back to handlers subscribed in InitMenuProc, and those handlers read the same fields, so each
 * selection field must be set before its request is sent. List rows are pooled visitors that are
 * reused and hidden, never destroyed, and each visitor's Index points back into a parallel data
 * list or array.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Menu logic for the sale window. The base class calls InitMenuProc, OnHideActive and
/// DestroyMenuProc, and all widgets are reached through m_accessor.
/// </summary>
public class SaleUI : UILogicBase<SaleUI>
{
    /// <summary>
    /// Number of stall rows created in InitSelfItemSlot. Rows from AVAILALBESLOT up to this count
    /// stay locked and show the VIP level that unlocks them.
    /// </summary>
    const int TOTALSLOT = 8;
    /// <summary>
    /// Taken from uiCtrlObj in InitMenuProc before InitUIData runs. Every widget access in this
    /// class goes through it.
    /// </summary>
    public SaleUIAccessor m_accessor;

    // 左边货架组
    private UITableEX m_shopBuyTableEx;
    /// <summary>
    /// Pooled rows for the items of the selected shop. m_lstShopItemVisitor[i].Index equals i, and
    /// that value indexes m_lstShopItemData.
    /// </summary>
    private UITableEX m_shopItemBuyTableEx;
    /// <summary>
    /// Parallel to m_lstOtherShopVisitor: a shop row's visitor.Index is its position in this list.
    /// </summary>
    List<SaleShopData> m_lstOtherShopData = new List<SaleShopData>();
    List<UIVisitor> m_lstOtherShopVisitor = new List<UIVisitor>();
    List<SaleItemData> m_lstShopItemData = new List<SaleItemData>();
    List<SaleUIVisitor> m_lstShopItemVisitor = new List<SaleUIVisitor>();
    private GameObject m_lastSelected;
    private GameObject m_lastSelfItemSelected;

    /// <summary>
    /// Quantity of the last shop (non-search) purchase request. HandlerShopItemBuyRst subtracts it
    /// from m_itemInfoToBuy when the result arrives.
    /// </summary>
    private uint m_buyItemNum;
    private SaleItemData m_itemInfoToBuy;
    bool state = true;

    /// <summary>
    /// Quantity and price of the pending stall request. The on-result handler uses them to build
    /// the local slot record, and the restart handler shows the price.
    /// </summary>
    private int m_numItemOnOff;
    private uint m_priceItemOn;

    /// <summary>
    /// Last shop item row clicked. While it is null, BtnItemBuyOnClick refuses to open the buy
    /// dialog.
    /// </summary>
    private GameObject m_shopItemClicked;

    // 右边摆摊组
    private UITableEX m_bagCellsTableEx;
    private UITableEX m_shopSellTableEx;
    /// <summary>
    /// Local positions for the tip panel: even-indexed shop items use the left position, odd ones
    /// the right.
    /// </summary>
    Vector3 buyInfoLeftVec = new Vector3(-171f, -10f, 0), buyInfoRightVec = new Vector3(86f, -10f, 0);
    /// <summary>
    /// Final positions of the info panel on the stall and search tabs. The panel slides in from
    /// sellInfoFrom.
    /// </summary>
    Vector3 sellInfoVecTo = new Vector3(367.5f, -10f, 0), searchInfoVecTo = new Vector3(366.1f, -10f, 0);
    Vector3 sellInfoFrom = new Vector3(600f, -10f, 0);
    /// <summary>
    /// Duration in seconds of each info-panel slide in ShowAnim.
    /// </summary>
    float showHideTime = 0.3f;
    private GameObject objBagItemClicked;
    List<SaleUIVisitor> m_selfShopItemVisitors = new List<SaleUIVisitor>();
    bool isCanRefresh = true;
    /// <summary>
    /// Shop whose items are currently listed. Its shopId is sent with shop-tab purchases.
    /// </summary>
    private SaleShopData m_shopDataClicked;
    /// <summary>
    /// The player's own stall from the last player-shop response. saleItemDatas is indexed by slot,
    /// and most stall handlers index it directly, so it must be received first.
    /// </summary>
    private SaleShopData m_playerShopData;
    /// <summary>
    /// Bag cell array from BagManager. Bag rows store UIItem.Index, and BagItemOnClick uses that
    /// value to index this array.
    /// </summary>
    private UIItem[] m_arrayBagCells;
    /// <summary>
    /// FIRST means the item is being put on from the bag, NOTFIRST means an expired stall item is
    /// being relisted. BtnSellConfirmOnClick branches on this.
    /// </summary>
    private E_ITEMONOFFTYPE m_itemOnOffType;
    /// <summary>
    /// Row that owns the relist button last clicked. Its visitor Index is the stall slot to
    /// restart.
    /// </summary>
    private Transform m_transItemOnAagin;
    /// <summary>
    /// Config id of the item being put on. It is written into the slot record's itemType when the
    /// server confirms.
    /// </summary>
    private uint m_itemTypeCache;
    /// <summary>
    /// Stall slot of the pending put-on or take-down request. BtnUpOnClick and BtnDownOnClick set
    /// it, and HandlerShopItemOnOffRst reads it.
    /// </summary>
    private byte m_itemOnOffIndex;
    public UIItem m_itemClicked;
    private ItemInfo _itemInfo;
    private ItemInfo _itemInfoTip;

    private GameObject _lastButtonTag;
    private bool m_init;
    /// <summary>
    /// Stall record last taken down. HandlerChangeInBag reads its bagType to decide whether the bag
    /// grid needs rebuilding.
    /// </summary>
    private SaleItemData m_itemLastOff;
    /// <summary>
    /// Pooled bag grid rows. The pool grows in InitBagItem but never shrinks.
    /// </summary>
    List<Transform> m_lstTransBagItem;
    /// <summary>
    /// Number of filled bag rows from the previous build. It bounds the range of rows cleared when
    /// the bag shrinks.
    /// </summary>
    private int m_lastArrayBagLength;
    /// <summary>
    /// Item whose minimum listing price GetPutAwayMinPrice checks. It is set just before the price
    /// dialog opens.
    /// </summary>
    private UIItem m_lastItemShowDialog;

    //搜索
    List<SaleItemData> m_searchItemDataList = new List<SaleItemData>();
    /// <summary>
    /// Configs listed in the item dropdown. Dropdown value i+1 maps to element i, and value 0 means
    /// all of them.
    /// </summary>
    List<ItemConfig> m_unBindItemList = new List<ItemConfig>();
    List<SaleUIVisitor> m_searchViList = new List<SaleUIVisitor>();
    /// <summary>
    /// Display text of the first dropdown, indexed by E_SEARCH_FIRST_CONDITION.
    /// </summary>
    string[] m_searchFirstArr = new string[] { GUIHelper.ParseStringTable(1050681), GUIHelper.ParseStringTable(1050682) };
    List<string> m_searchJobList = new List<string>();
    /// <summary>
    /// Level dropdown ranges. Entry 0 holds -1/-1, meaning no level filter.
    /// </summary>
    List<LevelRangeST> m_searchLevelList = new List<LevelRangeST>();
    /// <summary>
    /// Inclusive level_limit range. Min of -1 disables the level check.
    /// </summary>
    private struct LevelRangeST
    {
        public int Min, Max;
    }
    /// <summary>
    /// First-dropdown choices. The numeric value is stored as the dropdown item string.
    /// </summary>
    public enum E_SEARCH_FIRST_CONDITION
    {
        ITEM,
        EQUIP
    }
    /// <summary>
    /// Equipment slot filter. Values are dropdown indices, and Len is the item count used to fill
    /// the dropdown.
    /// </summary>
    public enum E_SEARCH_PART_CONDITION
    {
        None,
        Accessory,
        Head,
        Clothes,
        Gloves,
        Shoes,
        Weapon,
        Len
    }

    /// <summary>
    /// Highlighted shop row on the shop tab. The setter moves the highlight with SetHighlight.
    /// </summary>
    GameObject m_curSelected
    {
        set
        {
            SetHighlight(value, ref m_lastSelected);
        }
        get { return m_lastSelected; }
    }

    /// <summary>
    /// Highlighted stall row. Assigning null only turns off the old highlight, because the backing
    /// field changes only for non-null values, so the getter keeps returning the old row.
    /// HandlerShopItemOnOffRst clears the field directly.
    /// </summary>
    GameObject m_curSelfItemSelected
    {
        set
        {
            if (m_lastSelfItemSelected != null)
            {
                m_lastSelfItemSelected.GetComponent<SaleUIVisitor>().sprites[3].enabled = false;
            }
            
            if (value != null)
            {
                value.GetComponent<SaleUIVisitor>().sprites[3].enabled = true;
                m_lastSelfItemSelected = value;
            }
        }
        get {  return m_lastSelfItemSelected; }
    }

    /// <summary>
    /// Restores the previous row's black label outline and hides its sprite 0, then marks the new
    /// row with an orange (255,100,17) outline. The ref parameter writes the new row back into the
    /// caller's field, and either side may be null.
    /// </summary>
    void SetHighlight(GameObject _value, ref GameObject _lastSelected)
    {
        if (_lastSelected != null)
        {
            _lastSelected.GetComponent<UIVisitor>().labels[0].effectColor = Color.black;
            _lastSelected.GetComponent<UIVisitor>().sprites[0].enabled = false;
        }
        if (_value != null)
        {
            _value.GetComponent<UIVisitor>().labels[0].effectColor = GUIHelper.MakeColor(255, 100, 17);
            _value.GetComponent<UIVisitor>().sprites[0].enabled = true;
        }
        _lastSelected = _value;
    }

    /// <summary>
    /// Selected bag row. Its sprite 3 is the marker, and unlike the stall selection, assigning null
    /// does clear the field.
    /// </summary>
    GameObject m_objBagItemClicked
    {
        set
        {
            if (objBagItemClicked != null)
            {
                UIVisitor o = objBagItemClicked.GetComponent<UIVisitor>();
                o.sprites[3].enabled = false;
            }
            objBagItemClicked = value;
            if (value != null)
            {
                UIVisitor o = value.GetComponent<UIVisitor>();
                o.sprites[3].enabled = true;
            }
        }
        get
        {
            return objBagItemClicked;
        }
    }

    UIItem m_ItemClicked
    {
        set {

            m_itemClicked = value;
        }
        get {
            return m_itemClicked;
        }
    }

    /// <summary>
    /// Stall slot count for the current VIP level, read from config. A config value of 0 falls back
    /// to 5; a value of 7 gives 7 slots. It is re-read on each access.
    /// </summary>
    int AVAILALBESLOT
    {
        get
        {
            uint vip = VipManager.Instance().VipLevel;
            int num = VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.AuctionNum,(int)vip);
            return  num == 0 ? 5 : num;
        }
    }

    /// <summary>
    /// Creates the info panel on first use: it instantiates ItemInfoPrab under m_itemInfoRoot in
    /// Sale mode. Setting the property to null makes the next read create a new one.
    /// </summary>
    ItemInfo mItemInfo
    {
        get
        {
            if (null == _itemInfo)
            {
                var prefab = GUIHelper.LoadMenuPrefab("ItemInfoPrab");
                GameObject right = GameObject.Instantiate(prefab.gameObject) as GameObject;
                if (right != null)
                {
                    Transform rtTrans = right.transform;
                    rtTrans.parent = m_accessor.m_itemInfoRoot;
                    rtTrans.localPosition = Vector3.zero;
                    rtTrans.localRotation = Quaternion.identity;
                    rtTrans.localScale = Vector3.one;
                    _itemInfo = right.GetComponent<ItemInfo>();
                    _itemInfo.SetType(ItemInfo.Type.Sale);
                }
            }
            return _itemInfo;
        }
        set { _itemInfo = value; }
    }

    /// <summary>
    /// Same lazy creation as mItemInfo, but under the hint root and in Show mode, for the
    /// press-and-hold tip.
    /// </summary>
    ItemInfo mItemInfoTip
    {
        get
        {
            if (null == _itemInfoTip)
            {
                var prefab = GUIHelper.LoadMenuPrefab("ItemInfoPrab");
                GameObject right = GameObject.Instantiate(prefab.gameObject) as GameObject;
                if (right != null)
                {
                    Transform rtTrans = right.transform;
                    rtTrans.parent = m_accessor.m_itemInfoHintRoot;
                    rtTrans.localPosition = Vector3.zero;
                    rtTrans.localRotation = Quaternion.identity;
                    rtTrans.localScale = Vector3.one;
                    _itemInfoTip = right.GetComponent<ItemInfo>();
                    _itemInfoTip.SetType(ItemInfo.Type.Show);
                }
            }
            return _itemInfoTip;
        }
        set { _itemInfoTip = value; }
    }

    protected override bool GameCameraMark
    {
        get { return true; }
    }

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuSale; }
    }

    /// <summary>
    /// The accessor must be assigned before InitUIData uses it. Each subscription here has a
    /// matching unsubscription in DestroyUIData.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<SaleUIAccessor>();
        }
        InitUIData();
        GUIGlobalEvent.Instance().OnGethOtherShopInfoes += HandlerGetOtherShopInfoes;
        GUIGlobalEvent.Instance().OnGetShopDetailInfo += HandlerGetShopDetailInfo;
        GUIGlobalEvent.Instance().OnGetShopListDetailInfo += HandlerGetShopListDetailInfo;
        GUIGlobalEvent.Instance().OnGetPlayerShopDetailInfo += HandlerGetPlayerShopDetailInfo;
        GUIGlobalEvent.Instance().OnShopBuyItemRst += HandlerShopItemBuyRst;
        GUIGlobalEvent.Instance().OnModifyShopName += HandlerModifyShopName;
        GUIGlobalEvent.Instance().OnShopItemOnOffRst += HandlerShopItemOnOffRst;
        GUIGlobalEvent.Instance().OnShopItemRestartRst += HandlerShopItemRestart;
        GUIGlobalEvent.Instance().OnSaleNotifyChangeInBag += HandlerChangeInBag;
    }

    /// <summary>
    /// Clears the shop highlight and the bag selection and hides the info panel, so reopening the
    /// window starts with no selection.
    /// </summary>
    protected override void OnHideActive()
    {
        m_curSelected = null;
        m_objBagItemClicked = null;
        HideItemInfoRoot();
        base.OnHideActive();
    }

    protected override void DestroyMenuProc()
    {
        DestroyUIData();
        base.DestroyMenuProc();
    }

    /// <summary>
    /// The shop-list table is fetched later, in HandlerGetOtherShopInfoes. The other tables and the
    /// starting buy tab are set up here.
    /// </summary>
    void InitUIData()
    {
        InitSearch();
        m_shopItemBuyTableEx = m_accessor.m_shopItemsTrans.GetComponent<UITableEX>();
        m_shopSellTableEx = m_accessor.m_shopSellItemTrans.GetComponent<UITableEX>();
        m_bagCellsTableEx = m_accessor.m_BagCellEx.GetComponent<UITableEX>();
        // Assigning through the property highlights the buy tab, and LastSysTs shows the buy
        // panel.
        m_lastButtonTag = m_accessor.m_buyTagTrans.gameObject;
        LastSysTs = m_accessor.m_buySysTrans;

        // Validates the rename when the input loses focus. The collider is disabled so the field
        // can't be refocused until rename is pressed again. The name is trimmed and rejected if
        // longer than 7 characters, empty, or refused by the forbidden-word filter; each rejection
        // restores the stored name. For example, "  abcdefgh " trims to 8 characters and is
        // rejected. An unchanged name only restores the buttons, and only a new valid name sends a
        // request.
        m_accessor.m_inputShopName.onDeselect = () =>
        {
            string newName = m_accessor.m_lblSellShopName.text.Trim();
            m_accessor.m_inputShopName.GetComponent<BoxCollider>().enabled = false;

            if (newName.Length > 7)
            {
                Helper.showOpMsg(1008001);
                ResetRename();
                m_accessor.m_lblSellShopName.text = m_playerShopData.shopName;
            }
            else if (string.IsNullOrEmpty(newName))
            {
                Helper.showOpMsg(1008002);
                ResetRename();
                m_accessor.m_lblSellShopName.text = m_playerShopData.shopName;
            }
            else if (!ForbidenWordsConfigManager.Instance().Filter(newName))
            {
                Helper.showOpMsg(1008010);
                ResetRename();
                m_accessor.m_lblSellShopName.text = m_playerShopData.shopName;
            }
            else if (newName == m_playerShopData.shopName)
            {
                ResetRename();
            }
            else
            {
                // The stored name changes only when HandlerModifyShopName reports success.
                GUIGlobalEventHandler.Instance().RequestRenameShop(newName);
            }
        };
        GUIHelper.RegisterHelpButton(m_accessor.m_helpButtonRoot, HelpUI.HelpMenuType.Sale, 1, -20);
    }

    /// <summary>
    /// Unsubscribes every handler added in InitMenuProc and drops cached panels and pooled lists.
    /// Clearing errors are logged instead of thrown, so teardown carries on.
    /// </summary>
    void DestroyUIData()
    {
        GUIGlobalEvent.Instance().OnGethOtherShopInfoes -= HandlerGetOtherShopInfoes;
        GUIGlobalEvent.Instance().OnGetShopDetailInfo -= HandlerGetShopDetailInfo;
        GUIGlobalEvent.Instance().OnGetShopListDetailInfo -= HandlerGetShopListDetailInfo;
        GUIGlobalEvent.Instance().OnGetPlayerShopDetailInfo -= HandlerGetPlayerShopDetailInfo;
        GUIGlobalEvent.Instance().OnShopBuyItemRst -= HandlerShopItemBuyRst;
        GUIGlobalEvent.Instance().OnModifyShopName -= HandlerModifyShopName;
        GUIGlobalEvent.Instance().OnShopItemOnOffRst -= HandlerShopItemOnOffRst;
        GUIGlobalEvent.Instance().OnShopItemRestartRst -= HandlerShopItemRestart;
        GUIGlobalEvent.Instance().OnSaleNotifyChangeInBag -= HandlerChangeInBag;
        // Nulling the cached panels makes the lazy getters instantiate fresh ones on the next
        // open.
        mItemInfo = null;
        mItemInfoTip = null;
        m_lastItemShowDialog = null;
        // search
        m_unBindItemList.Clear();
        m_searchItemDataList.Clear();
        m_searchViList.Clear();
        m_searchLevelList.Clear();

        m_lastSearchItemClick = null;

        try
        {
            m_lstOtherShopVisitor.Clear();
            m_lstShopItemData.Clear();
            if (m_lstTransBagItem != null)
            {
                m_lstTransBagItem.Clear();
            }
            m_lstShopItemVisitor.Clear();
            m_selfShopItemVisitors.Clear();
        }
        catch (Exception e)
        {
            Logger.LogError("SaleUI 数据clear出错 " + e.Message);
        }
        state = true;
    }

    /// <summary>
    /// Shows the rename button again and hides the confirm button.
    /// </summary>
    void ResetRename()
    {
        m_accessor.m_btnRename.gameObject.SetActive(true);
        m_accessor.m_btnConfirmRename.gameObject.SetActive(false);
    }

    /// <summary>
    /// Tab highlight. The previous tab is dimmed to (163,139,118) and the new one brightened. The
    /// value is read without a null check, so it must be a tab object.
    /// </summary>
    GameObject m_lastButtonTag
    {
        set
        {
            if (_lastButtonTag != null)
            {
                UIVisitor lastVisitor = _lastButtonTag.GetComponent<UIVisitor>();
                lastVisitor.sprites[0].spriteName = "biaoqian2an";
                lastVisitor.sprites[0].transform.localPosition = new Vector3(12.33f, -1.4f, 0);
                lastVisitor.sprites[0].width = 76;
                lastVisitor.labels[0].color = GUIHelper.MakeColor(163,139,118);
            }
            UIVisitor newVisitor = value.GetComponent<UIVisitor>();
            newVisitor.sprites[0].spriteName = "biaoqian2liang";
            newVisitor.sprites[0].transform.localPosition = new Vector3(12.33f, -1.4f, 0);
            newVisitor.sprites[0].width = 76;
            newVisitor.labels[0].color = Color.white;
            _lastButtonTag = value;
        }
        get
        {
            return _lastButtonTag;
        }
    }

    /// <summary>
    /// Switches to the buy panel and hides the item info panel.
    /// </summary>
    void BuyTagOnClick(GameObject go)
    {
        LastSysTs = m_accessor.m_buySysTrans;
        m_lastButtonTag = go;
        HideItemInfoRoot();
    }

    /// <summary>
    /// If a stall row is still selected, its info is shown again tagged Shelve, so the panel's
    /// action goes to BtnDownOnClick through HandlerItemInfoUI.
    /// </summary>
    void SellTagOnClick(GameObject go)
    {
        m_accessor.SetRightAnimation();
        LastSysTs = m_accessor.m_sellSysTrans;
        m_lastButtonTag = go;
        m_objBagItemClicked = null;
        if (m_curSelfItemSelected != null)
        {
            // A stall row's Index is its slot in saleItemDatas, as set in RefreshPlayerItem, not
            // its display position.
            SaleItemData data = m_playerShopData.saleItemDatas[m_curSelfItemSelected.GetComponent<UIVisitor>().Index];
            data.sale_region = SaleItemData.e_SaleRegion.Shelve;
            ShowItemInfoAnim(data, sellInfoVecTo);
        }
        else
        {
            HideItemInfoRoot();
        }
    }

    /// <summary>
    /// Shows the tip panel for the item at a fixed local position, without animation.
    /// </summary>
    void ShowItemInfoTip(UIItem item, Vector3 pos)
    {
        mItemInfoTip.ShowItemInfo(item);
        m_accessor.m_itemInfoHintRoot.localPosition = pos;
    }

    void ShowItemInfo(UIItem item, Vector3 pos)
    {
        mItemInfo.ShowItemInfo(item);
        m_accessor.m_itemInfoRoot.localPosition = pos;
    }

    /// <summary>
    /// The coroutine's first check runs immediately inside StartCoroutine, so it sees the bag
    /// selection as it is before the caller changes it.
    /// </summary>
    void ShowItemInfoAnim(UIItem item, Vector3 posTo)
    {
        mItemInfo.ShowItemInfo(item);
        StartCoroutine(ShowAnim(m_accessor.m_itemInfoRoot.gameObject, posTo));
    }

    void ShowItemInfo(UIItem item)
    {
        mItemInfo.ShowItemInfo(item);
    }

    /// <summary>
    /// With no bag item selected, the panel slides in from sellInfoFrom to posTo in showHideTime.
    /// With one selected, it first slides out to sellInfoFrom and then back in, which takes 0.6 s
    /// at the 0.3 s setting.
    /// </summary>
    IEnumerator ShowAnim(GameObject obj, Vector3 posTo)
    {
        if (m_objBagItemClicked == null)
        {
            TweenPosition.Begin(obj, showHideTime, posTo).from = sellInfoFrom;
            yield return null;
        }
        else
        {
            TweenPosition.Begin(obj, showHideTime, sellInfoFrom);
            yield return new WaitForSeconds(showHideTime);
            TweenPosition.Begin(obj, showHideTime, posTo).from = sellInfoFrom;
            yield return new WaitForSeconds(showHideTime);
        }
    }

    void HideItemInfo()
    {
        GUIHelper.HideTransform(m_accessor.m_itemInfoHintRoot);
    }

    /// <summary>
    /// Press and hold on an item icon shows the tip, and release hides it. Index parity picks the
    /// column position: index 4 uses the left position, index 3 the right. The state parameter
    /// hides the field of the same name.
    /// </summary>
    void IconOnPress(GameObject obj, bool state)
    {
        SaleUIVisitor visitor = obj.transform.parent.GetComponent<SaleUIVisitor>();
        if (visitor != null)
        {
            int curIndex = visitor.Index;
            Vector3 pos = curIndex % 2 == 0 ? buyInfoLeftVec : buyInfoRightVec;
            // The icon's parent row Index points into m_lstShopItemData, and the Shop tag routes
            // the tip's action to buying.
            SaleItemData item_data = m_lstShopItemData[curIndex];
            item_data.sale_region = SaleItemData.e_SaleRegion.Shop;
            if (state)
            {                
                ShowItemInfoTip(item_data, pos);
            }
            else
            {
                HideItemInfo();
            }
        }
    }

    #region 左边货架
    /// <summary>
    /// Rebuilds the shop list. Existing row visitors are reused by position and new rows are added
    /// only when the list grows. Each row's Index is its position in m_lstOtherShopData.
    /// </summary>
    void HandlerGetOtherShopInfoes(SaleShopData[] shopDatas)
    {
        m_lstOtherShopData.Clear();
        isCanRefresh = true;
        m_shopBuyTableEx = m_accessor.m_shopGropTrans.GetComponent<UITableEX>();

        int index = 0;
        if (shopDatas != null && shopDatas.Length > 0)
        {
            for (int i = 0; i < shopDatas.Length; i++)
            {
                Transform tf = null;
                if (m_lstOtherShopVisitor.Count < i + 1)
                {
                    tf = m_shopBuyTableEx.Add(string.Empty);
                    m_lstOtherShopVisitor.Add(tf.GetComponent<UIVisitor>());
                }
                else
                {
                    tf = m_lstOtherShopVisitor[i].mTrans;
                }
                UIVisitor visitor = tf.GetComponent<UIVisitor>();
                visitor.labels[0].text = shopDatas[i].shopName;
                UIEventListener _listener = UIEventListener.Get(tf.gameObject);
                _listener.onClick = ShopOnClick;
                visitor.Index = index;
                index++;
                m_lstOtherShopData.Add(shopDatas[i]);
            }
            // Clearing the highlight first stops ShopOnClick from treating the first row as
            // already selected. SendMessage then calls it by name on this object to load the first
            // shop automatically.
            m_curSelected = null;
            SendMessage("ShopOnClick", m_lstOtherShopVisitor[0].mTrans.gameObject, SendMessageOptions.DontRequireReceiver);
        }

        // The empty tip shows when every shop name is empty, and also when the array has no
        // entries, because All is true for an empty sequence.
        bool empty = shopDatas.All(x => x.shopName == string.Empty);
        m_accessor.m_shopGropTrans.gameObject.SetActive(!empty);
        m_accessor.m_lblEmptyTip.gameObject.SetActive(empty);

    }

    /// <summary>
    /// Lists a shop's items. It runs for server detail responses, and HandlerShopItemBuyRst also
    /// calls it locally to re-filter the current list.
    /// </summary>
    void HandlerGetShopDetailInfo(SaleShopData shopData)
    { 
        int available = 0;
        m_lstShopItemData.Clear();
        foreach (SaleItemData data in shopData.saleItemDatas)
        {
            if (Logger.ms_bEnabled) Logger.Log(string.Format("<SaleUI shopName:{0} cfg.Name:{1} itemOnTime:{2} itemDurableOrNum:{3}>", shopData.shopName, data.Cfg != null ? data.Cfg.name : "null", data.itemOnTime, data.itemMsgRef.itemDurableOrNum));
            // Only items that still have a listing time and a non-zero count are shown. They are
            // packed into consecutive rows: if items 1 and 3 of 5 fail the check, rows 0 to 2 show
            // items 0, 2 and 4.
            if (data.itemOnTime != 0 && data.itemMsgRef.itemDurableOrNum != 0)
            {
                ++available;
                SaleUIVisitor visitor;
                Transform trans;
                // Reuses the pooled row at available-1 and re-activates it, because the tail loop
                // below may have hidden it earlier.
                if (m_lstShopItemVisitor.Count >= available)
                {
                    visitor = m_lstShopItemVisitor[available - 1];
                    trans = visitor.mTrans;
                    GUIHelper.ShowActive(trans, true);
                }
                else
                {
                    trans = m_shopItemBuyTableEx.Add(string.Empty);
                    visitor = trans.GetComponent<SaleUIVisitor>();
                    m_lstShopItemVisitor.Add(visitor);
                }
                m_lstShopItemData.Add(data);
                visitor.Index = available - 1;
                visitor.labels[0].text = data.itemMsgRef.itemDurableOrNum.ToString();
                // The count label is hidden for equipment, and the +level label shows only for
                // equipment with a level above 0.
                visitor.labels[0].enabled = !GUIHelper.IsEquip(data.Cfg.type);
                visitor.labels[1].text = data.itemPrice.ToString();
                visitor.labels[2].text = data.GetItemName();
                visitor.labels[3].text = "+" + data.Level.ToString();
                visitor.labels[3].enabled = (GUIHelper.IsEquip(data.Cfg.type) && data.Level > 0);
                SetVFX(data, visitor);
                GUIHelper.FormatEquipView(visitor.sprites[0], data, visitor.sprites[2]);
                UIEventListener _listener = UIEventListener.Get(trans.gameObject);
                _listener.onClick = ShopItemOnClick;
                // A row click opens the buy dialog, while a press on the icon shows the tip.
                UIEventListener.Get(visitor.trans[0].gameObject).onPress = IconOnPress;
            }
        }
        m_accessor.m_shopInfoDetailScrollView.ResetPosition();

        // Hides pooled rows left over from a longer previous list.
        if (m_lstShopItemVisitor.Count - available > 0)
        {
            for (int i = available; i < m_lstShopItemVisitor.Count; i++)
            {
                GUIHelper.ShowActive(m_lstShopItemVisitor[i].mTrans, false);
            }
        }
    }

    /// <summary>
    /// Attaches or reuses the visitor's line effect. The effect object is created only once per
    /// visitor and is then toggled and re-bound, so pooled rows don't keep stale effects.
    /// </summary>
    void SetVFX(UIItem item, SaleUIVisitor visitor)
    {
        if (item.HasLineVFX)
        {
            if (visitor.goVFX == null)
            {
                visitor.goVFX = item.GetLineVFXGo(visitor.trans[0], true, true);
            }
            else
            {
                GUIHelper.ShowActive(visitor.goVFX.transform, true);
                item.SetLineVFXGo(visitor.goVFX, true);
            }
        }
        else
        {
            if (visitor.goVFX != null)
            {
                GUIHelper.ShowActive(visitor.goVFX.transform, false);
            }
        }
    }
    #endregion

    #region 右边我的摊位
    /// <summary>
    /// Slot rows must exist before RefreshPlayerItem indexes m_selfShopItemVisitors, so the order
    /// here matters. The bag grid is rebuilt afterwards.
    /// </summary>
    void HandlerGetPlayerShopDetailInfo(SaleShopData shopData)
    {
        m_playerShopData = shopData;
        m_accessor.m_lblSellShopName.text = shopData.shopName;
        InitSelfItemSlot();
        RefreshPlayerItem();
        InitBagItem();
        m_accessor.m_bagScrollView.ResetPosition();
    }

    /// <summary>
    /// Fills stall rows from saleItemDatas. Occupied slots, meaning a non-zero count and type, are
    /// packed into the first rows, with Index set to the slot and the row name set to the display
    /// position. For example, [A, empty, B] gives row 0 Index 0 and row 1 Index 2, and rows from 2
    /// up to AVAILALBESLOT are emptied. Locked rows beyond AVAILALBESLOT are left alone.
    /// </summary>
    void RefreshPlayerItem()
    {
        int available = 0;
        for (int i = 0; i < m_playerShopData.saleItemDatas.Length; i++)
        {
            SaleItemData data = m_playerShopData.saleItemDatas[i];
            if (data.itemMsgRef.itemDurableOrNum != 0 && data.itemMsgRef.itemType != 0)
            {
                // The number of occupied slots must not exceed the pooled rows (TOTALSLOT),
                // otherwise this index goes out of range.
                SaleUIVisitor visitor = m_selfShopItemVisitors[available];
                Transform trans = visitor.mTrans;
                visitor.Index = i;
                trans.name = available.ToString();
                ++available;

                GUIHelper.ShowActive(visitor.sprites[0].transform, true);
                visitor.labels[1].text = data.itemMsgRef.itemDurableOrNum.ToString();
                visitor.labels[1].enabled = !GUIHelper.IsEquip(data.Cfg.type);
                visitor.labels[2].text = data.itemPrice.ToString();
                visitor.labels[3].text = GUIHelper.SetQulityItemColor(data.GetItemName(), (int)data.Cfg.quality);
                visitor.labels[5].text = "+" + data.Level.ToString();
                visitor.labels[5].enabled = (GUIHelper.IsEquip(data.Cfg.type) && data.Level > 0);
                GUIHelper.FormatEquipView(visitor.sprites[2], data, visitor.sprites[4]);
                UIEventListener _listener = UIEventListener.Get(trans.gameObject);
                _listener.onClick = SelfItemOnClick;
                Transform upAgin = visitor.buttons[0].transform;

                SetVFX(data, visitor);

                // A listing time of 0 means the listing expired, so the relist button is shown.
                // Otherwise a countdown on the row runs until SaleManager's finish callback.
                if (data.itemOnTime == 0)
                {
                    upAgin.gameObject.SetActive(true);
                    upAgin.GetComponent<UIEventListener>().onClick = BtnItemOn6OnClick;
                }
                else
                {
                    upAgin.gameObject.SetActive(false);
                    ItemUpCountDown action = new ItemUpCountDown((int)data.itemOnTime);
                    action.OnFinishCallBack = SaleManager.Instance().CountDownFinished;
                    action.visitor = visitor;
                    ComponentSingleton<CountDownManager>.Ins.AddAction(action);
                }
            }
        }

        for (int i = available; i < AVAILALBESLOT; i++)
        {
            GUIHelper.ShowActive(m_selfShopItemVisitors[i].sprites[0].transform, false);
            GUIHelper.ShowActive(m_selfShopItemVisitors[i].buttons[0].transform, false);
            // Replaces SelfItemOnClick with a no-op, so an emptied row can't select a slot that no
            // longer holds an item.
            UIEventListener.Get(m_selfShopItemVisitors[i].mTrans.gameObject).onClick = go => { };
        }
    }

    /// <summary>
    /// Creates the TOTALSLOT stall rows once, only while the pool is empty. With AVAILALBESLOT = 5
    /// the rows are named 0 to 4, then 6, 7 and 8, skipping the available count.
    /// </summary>
    void InitSelfItemSlot()
    {
        if (m_selfShopItemVisitors.Count == 0)
        {
            for (int i = 0; i < TOTALSLOT; i++)
            {
                Transform tran = m_shopSellTableEx.Add(string.Empty, false, false);
                if (i < AVAILALBESLOT)
                {
                    tran.name = i.ToString();
                }
                else
                {
                    tran.name = (i + 1).ToString();
                }
                SaleUIVisitor visitor = tran.GetComponent<SaleUIVisitor>();
                m_selfShopItemVisitors.Add(visitor);
                GUIHelper.ShowActive(visitor.buttons[0].transform, false);
            }
            m_shopSellTableEx.repositionNow = true;

            // For each locked row i, the label shows the first VIP level that grants i+1 slots.
            // With 5 slots available, row 5 shows the level that gives 6.
            for (int i = AVAILALBESLOT; i < TOTALSLOT; i++)
            {
                //slotindex  0 1 ~~8    viplevel   from 1
                m_selfShopItemVisitors[i].labels[0].text = VipPlusConfigManager.Instance().GetFirstLevByVipValue(VipPlusConfig.Type.AuctionNum, i + 1).ToString();
                m_selfShopItemVisitors[i].labels[0].transform.parent.parent.gameObject.SetActive(true);
                GUIHelper.ShowActive(m_selfShopItemVisitors[i].sprites[0].transform, false);
            }
        }
    }

    /// <summary>
    /// Runs when a purchase succeeds. A shop-tab purchase subtracts the bought quantity from the
    /// shared SaleItemData and re-lists the shop, which drops zero-count entries. A search purchase
    /// asks for a fresh search list instead.
    /// </summary>
    void HandlerShopItemBuyRst()
    {
        if (!isSearchBuy)
        {
            // m_itemInfoToBuy is the same object held in m_lstShopItemData, so the re-list below
            // sees the reduced count. For example, 5 on sale minus 5 bought leaves 0, and the
            // entry is dropped.
            m_itemInfoToBuy.itemMsgRef.itemDurableOrNum -= m_buyItemNum;
            HandlerGetShopDetailInfo(new SaleShopData() { saleItemDatas = m_lstShopItemData.ToArray() });
            bool isAllBuyOut = true;
            //上架物品中查找一个数量不为0的物品，如果找到则所有都未卖光
            for(int i=0;i< m_lstShopItemData.Count;i++)
            {
                // Because the re-list has already removed zero-count entries, this finds a
                // non-zero entry unless the list is empty. When it is empty, the shop list is
                // refreshed through SendMessage.
                if(m_lstShopItemData[i] != null && m_lstShopItemData[i].itemMsgRef.itemDurableOrNum != 0)
                {
                    isAllBuyOut = false;
                    break;
                }
            }
            if(isAllBuyOut)
            {
                SendMessage("BtnShopRefreshOnClick", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
            BtnSearchRefreshOnClick();
    }

    /// <summary>
    /// Handles the result of a stall put-on or take-down for slot m_itemOnOffIndex. Both branches
    /// refresh the stall rows and end with no stall or bag row selected.
    /// </summary>
    void HandlerShopItemOnOffRst(bool isOn, int bagType, byte slot, byte shopIdx, uint leftTime)
    {
        if (isOn)
        {
            if (bagType == 0)
            {
                UIItem item = m_arrayBagCells[slot];
                //内存物品扣除已经在BagManager实现
            }
            UIItem item1 = m_ItemClicked;

            // Builds the slot record locally from the clicked bag item and the cached price,
            // quantity and config id, plus the server's remaining time, instead of waiting for
            // another stall response.
            SaleItemData data = new SaleItemData(item1, 0, string.Empty);
            data.itemPrice = m_priceItemOn;
            data.itemOnTime = leftTime;
            data.itemMsgRef.itemDurableOrNum = (uint)m_numItemOnOff;
            data.itemMsgRef.itemType = (ushort)m_itemTypeCache;
            m_playerShopData.saleItemDatas[m_itemOnOffIndex] = data;
            RefreshPlayerItem();
            RefreshBagItem();
            m_objBagItemClicked = null;
        }
        else
        {
            // Zeroing the count and type marks the slot free for RefreshPlayerItem and
            // FindNullPosition. The record is kept first so HandlerChangeInBag can read its bag
            // type.
            m_itemLastOff = m_playerShopData.saleItemDatas[m_itemOnOffIndex];
            m_playerShopData.saleItemDatas[m_itemOnOffIndex].itemMsgRef.itemDurableOrNum = 0;
            m_playerShopData.saleItemDatas[m_itemOnOffIndex].itemMsgRef.itemType = 0;
            RefreshPlayerItem();
            m_objBagItemClicked = null;            
        }
        // Cleared directly because the m_curSelfItemSelected setter ignores null.
        if (m_lastSelfItemSelected != null)
        {
            m_lastSelfItemSelected.GetComponent<UIVisitor>().sprites[3].enabled = false;
        }
        m_lastSelfItemSelected = null;
    }

    /// <summary>
    /// The restarted slot's row is found by matching Index to the slot number. The shown price is
    /// m_priceItemOn from the relist dialog, and a new countdown starts with the server's remaining
    /// time.
    /// </summary>
    void HandlerShopItemRestart(byte itemIndex, uint leftTime)
    {
        UIVisitor v = m_selfShopItemVisitors.FirstOrDefault(x => x.Index == itemIndex);
        if (v != null)
        {
            v.labels[2].text = m_priceItemOn.ToString();
            GUIHelper.ShowActive(v.buttons[0].transform, false);
            ItemUpCountDown action = new ItemUpCountDown((int)leftTime);
            action.OnFinishCallBack = SaleManager.Instance().CountDownFinished;
            action.visitor = v;
            ComponentSingleton<CountDownManager>.Ins.AddAction(action);
            m_playerShopData.saleItemDatas[itemIndex].itemOnTime = leftTime;
        }
    }

    /// <summary>
    /// On success the new name is stored. On failure the label goes back to the stored name.
    /// </summary>
    void HandlerModifyShopName(bool rst, string newName)
    {
        if (rst)
        {
            m_playerShopData.shopName = newName;
        }
        else
        {
            m_accessor.m_lblSellShopName.text = m_playerShopData.shopName;
        }
    }

    /// <summary>
    /// Rebuilds the bag grid only when the last taken-down item went to the normal bag.
    /// </summary>
    void HandlerChangeInBag()
    {
        if (m_itemLastOff.bagType == BagType.Bag_Normal)
        {
            InitBagItem();
        }
    }

    void InitBagItem()
    {
        InitBagItem(m_bagCellsTableEx, BagType.Bag_Normal);
    }

    /// <summary>
    /// Lists the non-null, unbound bag cells packed from row 0. The row count is those items plus
    /// BagManager's empty slot count; for example, 12 items and 4 empty slots make 16 rows. The
    /// pool only ever grows, and rows past the previous item count are cleared.
    /// </summary>
    void InitBagItem(UITableEX tableEx, BagType bagType)
    {
        m_arrayBagCells = BagManager.Instance().bagCells;
        if (m_arrayBagCells == null)
        {
            return;
        }
        IEnumerable<UIItem> e = m_arrayBagCells.Where(item => (null != item) && !item.IsBind);
        UIItem[] newCells = e.ToArray();

        int counts = newCells.Length + BagManager.Instance().getAllEmptySlot();

        if (m_lstTransBagItem == null)
        {
            m_lstTransBagItem = new List<Transform>();
            for (int i = 0; i < counts; i++)
            {
                m_lstTransBagItem.Add(tableEx.Add(string.Empty, false, false));
            }
            tableEx.repositionNow = true;
        }
        else
        {
            int addNum = counts - m_lstTransBagItem.Count;
            if (addNum > 0)
            {
                for (int i = 0; i < addNum; i++)
                {
                    m_lstTransBagItem.Add(tableEx.Add(string.Empty, false, false));
                }
                tableEx.repositionNow = true;
            }
        }
        // Rows are packed, so row i holds newCells[i]. The visitor keeps the cell's own Index,
        // which BagItemOnClick uses to find it in m_arrayBagCells.
        for (int i = 0; i < newCells.Length; i++)
        {
            if (i >= m_lstTransBagItem.Count)
            { 
                continue;
            }
            Transform n = m_lstTransBagItem[i];
            SaleUIVisitor visitor = m_lstTransBagItem[i].GetComponent<SaleUIVisitor>();
            visitor.Index = newCells[i].Index;
            // Stackable items (stack not 0) show their count. The +level text is shown only for
            // non-stackable items with a level other than 0.
            bool stacked = (newCells[i].Cfg.stack == 0) ? false : true;
            visitor.labels[0].text = stacked ? newCells[i].Count.ToString() : string.Empty;
            string na = "+" + newCells[i].Level.ToString();
            if (newCells[i].Level != 0)
            {
                visitor.labels[1].text = stacked ? string.Empty : na;
            }
            else
            {
                visitor.labels[1].text = string.Empty;
            }
            UIEventListener.Get(n.gameObject).onClick = BagItemOnClick;
            visitor.sprites[0].enabled = true;
            visitor.sprites[2].enabled = true;
            GUIHelper.FormatEquipView(visitor.sprites[0], newCells[i], visitor.sprites[2]);
            
            SetVFX(newCells[i], visitor);
        }

        // Clears rows that held items last time but are now past the end. For example, 10 filled
        // last time and 8 now clears rows 8 and 9, including their effect and icon attachments.
        for (int i = newCells.Length; i < m_lastArrayBagLength; i++)
        {
            if (i >= m_lstTransBagItem.Count)
            { 
                continue;
            }
            SaleUIVisitor visitor = m_lstTransBagItem[i].GetComponent<SaleUIVisitor>();
            visitor.labels[0].text = string.Empty;
            visitor.labels[1].text = string.Empty;
            visitor.sprites[0].enabled = false;
            visitor.sprites[2].enabled = false;

            if (visitor.goVFX != null)
            {
                GUIHelper.ShowActive(visitor.goVFX.transform, false);
            }
            GUIHelper.ClearIconAttachs(visitor.sprites[0].transform);
        }

        m_lastArrayBagLength = newCells.Length;
    }

    void RefreshBagItem()
    {
        InitBagItem();
    }

    /// <summary>
    /// Returns the first stall slot with zero count and type. If there is none, it returns the
    /// array length, which BtnUpOnClick treats as full. For example, [A, B, free] gives 2.
    /// </summary>
    byte FindNullPosition(SaleItemData[] lst)
    {
        for (int i = 0; i < lst.Length; i++)
        {
            if (lst[i].itemMsgRef.itemDurableOrNum == 0 && lst[i].itemMsgRef.itemType == 0)
                return (byte)i;
        }
        return (byte)lst.Length;
    }

    /// <summary>
    /// Counts occupied slots by the same non-zero count and type test RefreshPlayerItem uses.
    /// </summary>
    int GetItemUpNum(SaleItemData[] lst)
    {
        int num = 0;
        for (int i = 0; i < lst.Length; i++)
        {
            if (lst[i].itemMsgRef.itemDurableOrNum != 0 && lst[i].itemMsgRef.itemType != 0)
            {
                num++;
            }
        }
        return num;
    }
    #endregion

    #region 按钮响应
    void CloseUIBtnOnClick(GameObject go)
    {
        SaleManager.Instance().OnExit();
    }

    /// <summary>
    /// Clicking the highlighted row again does nothing. An Index past m_lstOtherShopData returns
    /// before any highlight. A shop with id 0 is highlighted but no detail request is sent.
    /// </summary>
    void ShopOnClick(GameObject obj)
    {
        if (obj == m_curSelected)
            return;

        m_accessor.m_scrollViewItem.ResetPosition();
        UIVisitor visitor = obj.GetComponent<UIVisitor>();
        if (visitor != null && visitor.Index >= m_lstOtherShopData.Count)
            return;
        if (visitor != null)
        {
            m_shopDataClicked = m_lstOtherShopData[visitor.Index];
            if (m_shopDataClicked.shopId != 0)
            {
                GUIGlobalEventHandler.Instance().RequestShopDetailInfo(m_shopDataClicked.shopId);
            }
        }
        m_curSelected = obj;
    }

    /// <summary>
    /// Saves the row and its data for the buy confirmation, then opens the buy dialog at once.
    /// </summary>
    void ShopItemOnClick(GameObject obj)
    {
        m_shopItemClicked = obj;
        SaleUIVisitor visitor = obj.transform.GetComponent<SaleUIVisitor>();
        SaleItemData data = m_lstShopItemData[visitor.Index];
        m_itemInfoToBuy = data;

        BtnItemBuyOnClick();
    }

    /// <summary>
    /// Disables the refresh button until the TimeCoolDown on it finishes after
    /// GUIHelper.ButtonCDTime. The false argument marks this as a shop-list refresh, not a search
    /// refresh.
    /// </summary>
    void BtnShopRefreshOnClick()
    {
        m_accessor.m_scrollViewShop.ResetPosition();
        GUIHelper.SetButtonActive(false, m_accessor.m_btnShopRefresh.GetComponent<UIButton>());
        GUIGlobalEventHandler.Instance().RequestRefreshOtherShop(false);
        TimeCoolDown tcRefreshShop = TimeCoolDown.Begin(m_accessor.m_btnShopRefresh.gameObject, GUIHelper.ButtonCDTime);
        tcRefreshShop.OnFinish = () => { GUIHelper.SetButtonActive(true, m_accessor.m_btnShopRefresh.GetComponent<UIButton>()); };
    }

    void BtnItemBuyOnClick()
    {
        if (m_shopItemClicked == null)
        {
            Helper.showOpMsg(1008003);
            return;
        }
        // Opens the shared quantity dialog. It calls back BtnConfirmOnClick with the quantity, or
        // BtnChargeOnClick for top-up.
        ComponentSingleton<UnionBuyItemUI>.Ins.Create(m_itemInfoToBuy, BtnConfirmOnClick, BtnChargeOnClick);
        ComponentSingleton<UnionBuyItemUI>.Ins.SetRenderQueue(GUIMenuConfig.E_RenderQueueStartAt.CostCrystal);
    }

    /// <summary>
    /// A quantity of 0 is rejected. The total is unit price × quantity in uint, so 250 × 4 sends
    /// 1000. isSearchBuy is cleared before sending so the result handler updates the shop list.
    /// </summary>
    void BtnConfirmOnClick(int num)
    {
        if (num == 0)
        {
            Helper.showOpMsg(1008004);
            return;
        }
        m_buyItemNum = (uint)num;
        uint totalPrice = (uint)m_itemInfoToBuy.itemPrice * (uint)num;
        isSearchBuy = false;
        GUIGlobalEventHandler.Instance().RequestBuyItem(m_shopDataClicked.shopId, m_itemInfoToBuy.itemIndex, m_itemInfoToBuy.itemMsgRef.itemType, (ushort)num, totalPrice);
    }

    void BtnChargeOnClick(int num)
    {
        if (Logger.ms_bEnabled) Logger.Log("充值...");
        AutoBuyManager.Instance().OnGotoCharge();
    }

    /// <summary>
    /// Selects a stall slot and shows its info tagged Shelve. Clicking the same row again skips the
    /// animation. The bag selection is cleared only after the animation starts, so a previously
    /// selected bag item makes the panel slide out and back in.
    /// </summary>
    void SelfItemOnClick(GameObject obj)
    {
        SaleItemData data = m_playerShopData.saleItemDatas[obj.GetComponent<SaleUIVisitor>().Index];
        data.sale_region = SaleItemData.e_SaleRegion.Shelve;
        if (m_curSelfItemSelected != obj)
        {
            ShowItemInfoAnim(data, sellInfoVecTo);
        }
        m_curSelfItemSelected = obj;
        m_objBagItemClicked = null;
    }

    /// <summary>
    /// Selects a bag item for listing in FIRST mode. A temporary Mybag-tagged record drives the
    /// info panel. Clicking the same row again snaps the panel into place instead of replaying the
    /// slide.
    /// </summary>
    void BagItemOnClick(GameObject obj)
    {
        UIItem item = m_arrayBagCells[obj.GetComponent<UIVisitor>().Index];
        if (item == null)
            return;
        m_itemOnOffType = E_ITEMONOFFTYPE.FIRST;
        m_ItemClicked = item;
        SaleItemData temp = new SaleItemData(item, 0, string.Empty);
        temp.sale_region = SaleItemData.e_SaleRegion.Mybag;
        if (obj != m_objBagItemClicked)
        {
            ShowItemInfoAnim(temp, sellInfoVecTo);
        }
        else
        {
            m_accessor.m_itemInfoRoot.localPosition = sellInfoVecTo;
            ShowItemInfo(temp);
        }
        m_objBagItemClicked = obj;
        m_curSelfItemSelected = null;
    }

    /// <summary>
    /// Needs a bag selection. It reserves the first free slot, refuses when that slot index is not
    /// below AVAILALBESLOT, then opens the quantity and price dialog with the item's full count as
    /// the maximum.
    /// </summary>
    void BtnUpOnClick()
    {
        if (m_objBagItemClicked == null)
        {
            return;
        }
        m_itemOnOffIndex = FindNullPosition(m_playerShopData.saleItemDatas);
        if (m_itemOnOffIndex >= AVAILALBESLOT)
        {
            Helper.showOpMsg(1008005);
            m_accessor.m_bagScrollView.ResetPosition();
            return;
        }
        m_lastItemShowDialog = m_itemClicked;
        ComponentSingleton<DialogSaleUI>.Ins.Create(m_itemClicked.Count, m_itemClicked, BtnSellConfirmOnClick, null, false);
       
    }

    /// <summary>
    /// Needs a selected stall row. BagManager chooses the target bag position and writes the bag
    /// type into the record. The take-down request is sent only if a position is found; otherwise a
    /// message is shown.
    /// </summary>
    void BtnDownOnClick()
    {
        if (m_curSelfItemSelected == null)
        {
            Helper.showOpMsg(1008006);
            return;
        }
        UIVisitor v = m_curSelfItemSelected.GetComponent<UIVisitor>();
        m_itemOnOffIndex = (byte)v.Index;
        SaleItemData data = m_playerShopData.saleItemDatas[v.Index];        
        m_itemLastOff = data;
        ItemInMsg_CSharp item = data.itemMsgRef;
        int targetBagPos = -1;

        if (BagManager.Instance().PreHandleItemBagPosition(ref item, ref targetBagPos, ref data.bagType))
        {
            GUIGlobalEventHandler.Instance().RequestShopItemOff(false, (byte)targetBagPos, (byte)v.Index, data.bagType);
            HideItemInfoRoot();
        }
        else
        {
            Helper.ShowOpFeedback(1008009);
        }
    }

    /// <summary>
    /// Recomputed on each read from m_lastItemShowDialog, so it follows whichever dialog item was
    /// set last.
    /// </summary>
    int MinPutAwayPrice
    {
        get { return GetPutAwayMinPrice(); }
    }

    /// <summary>
    /// Confirm callback of the listing dialog. It first refuses when the player's current sale
    /// count reaches world parameter 327. A price above SALE_PUT_AWAY_MAX is refused right away.
    /// m_priceItemOn is then cached for the result handlers before the code branches on first
    /// listing versus relist.
    /// </summary>
    void BtnSellConfirmOnClick(int num, uint price)
    {
        uint max = WorldParConfigManager.Instance().getParConfig(327u).parValue;
        if (MyPlayerInfo.Instance().m_CurrSale >= max)
        {
            Helper.showOpMsg(1008013);
            return;
        }
        // b and id collect the quantity and minimum-price failures. The later check overwrites id,
        // so a zero quantity with a too-low price shows the price message.
        bool b = false;
        int id = 0;
        if (num == 0)
        {
            b = true;
            id = 1008007;
        }
        if (price < MinPutAwayPrice)
        {
            b = true;
            id = 1008008;
        }
        WorldParConfig conf = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.SALE_PUT_AWAY_MAX);
        if (conf != null)
        {
            if (price > conf.parValue)
            {
                b = true;
                Helper.ShowOpMsg(1008012, conf.parValue);
                return;

            }
        }

        m_priceItemOn = price;

        // First listing: the item's config id is cached, validation failures are reported with the
        // minimum price, and the request sends bag type, bag index, quantity, the reserved slot
        // and the price.
        if (m_itemOnOffType == E_ITEMONOFFTYPE.FIRST)
        {
            m_itemTypeCache = m_ItemClicked.Cfg.id;
            if (b)
            {
                Helper.ShowOpMsg(id, MinPutAwayPrice);
                return;
            }
            ComponentSingleton<DialogSaleUI>.Ins.Hide(true);
            // Items from the EquipBlob bag are sent with the normal bag type.
            if (m_itemClicked.bagType == BagType.EquipBlob)
            {
                m_ItemClicked.bagType = BagType.Bag_Normal;
            }
            HideItemInfoRoot();

            m_numItemOnOff = num;
            GUIGlobalEventHandler.Instance().RequestShopItemOn(true, (int)m_ItemClicked.bagType, (byte)m_ItemClicked.Index, (ushort)num, m_itemOnOffIndex, price);
        }
        else
        {
            // Relist only checks the minimum price. The slot comes from the relist button's row,
            // and the quantity is not sent.
            if (price < MinPutAwayPrice)
            {
                Helper.ShowOpMsg(1008008, MinPutAwayPrice);
                return;
            }
            ComponentSingleton<DialogSaleUI>.Ins.Hide(true);
            UIVisitor _visitor = m_transItemOnAagin.GetComponent<UIVisitor>();
            byte itemIndex = (byte)_visitor.Index;
            GUIGlobalEventHandler.Instance().RequestShopItemRestart(itemIndex, price);
        }
    }

    /// <summary>
    /// Minimum listing price from world config. Non-equipment uses the base parameter, and
    /// equipment uses a parameter by level band: ≤7, 8, 9, 10 or ≥11, so a level 9 item reads
    /// EQUIP_9. It returns 0 when there is no dialog item or the config entry is missing.
    /// </summary>
    private int GetPutAwayMinPrice()
    {
        if (m_lastItemShowDialog == null)
        {
            return 0;
        }
        E_WORLD_PAR putEnum = E_WORLD_PAR.SALE_ON_SHOP_MIN_PRICE;
        if (m_lastItemShowDialog.isEquip())
        {
            if (m_lastItemShowDialog.Level <= 7)
            {
                putEnum = E_WORLD_PAR.SALE_ON_SHOP_MIN_PRICE_EQUIP_LE7;
            }
            else if (m_lastItemShowDialog.Level == 8)
            {
                putEnum = E_WORLD_PAR.SALE_ON_SHOP_MIN_PRICE_EQUIP_8;
            }
            else if (m_lastItemShowDialog.Level == 9)
            {
                putEnum = E_WORLD_PAR.SALE_ON_SHOP_MIN_PRICE_EQUIP_9;
            }
            else if (m_lastItemShowDialog.Level == 10)
            {
                putEnum = E_WORLD_PAR.SALE_ON_SHOP_MIN_PRICE_EQUIP_10;
            }
            else if (m_lastItemShowDialog.Level >= 11)
            {
                putEnum = E_WORLD_PAR.SALE_ON_SHOP_MIN_PRICE_EQUIP_11;
            }

        }
        WorldParConfig conf = WorldParConfigManager.Instance().getParConfig(putEnum);
        if (conf != null)
        {
            return (int)(conf.parValue);
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Relist button on an expired stall row. The button's parent is the row, which selects the
    /// slot, and the dialog opens with the slot's current count in NOTFIRST mode.
    /// </summary>
    public void BtnItemOn6OnClick(GameObject obj)
    {
        m_transItemOnAagin = obj.transform.parent;
        m_itemOnOffType = E_ITEMONOFFTYPE.NOTFIRST;
        SaleItemData item = GetItemToPutAway();
        m_lastItemShowDialog = item;
        ComponentSingleton<DialogSaleUI>.Ins.Create((int)item.itemMsgRef.itemDurableOrNum, item, BtnSellConfirmOnClick, null, false);
        ComponentSingleton<DialogSaleUI>.Ins.SaleRestartUp(item);
    }

    /// <summary>
    /// Returns the stall record for the saved row's Index, or null when no row is saved or the
    /// Index is past the array.
    /// </summary>
    SaleItemData GetItemToPutAway()
    {
        if (m_transItemOnAagin == null)
        {
            return null;
        }
        int index = m_transItemOnAagin.GetComponent<UIVisitor>().Index;
        if (index < m_playerShopData.saleItemDatas.Length)
        {
            return m_playerShopData.saleItemDatas[index];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Enables and focuses the name input with the current name, then swaps the rename button for
    /// the confirm button. Validation happens in the onDeselect handler set in InitUIData.
    /// </summary>
    void BtnRenameOnClick(GameObject obj)
    {
        if (m_accessor != null)
        {
            if (m_accessor.m_inputShopName != null)
            {
                m_accessor.m_inputShopName.GetComponent<BoxCollider>().enabled = true;
                m_accessor.m_inputShopName.value = m_playerShopData.shopName;
                m_accessor.m_inputShopName.isSelected = true;
            }
            if (obj != null)
            {
                obj.SetActive(false);
            }
            if (m_accessor.m_btnConfirmRename != null)
            {
                m_accessor.m_btnConfirmRename.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Entry point for the item info panel's action button. It routes by the region tag set before
    /// the panel was shown: Shop buys, Mybag lists, Shelve takes down, SaleSearch refreshes search.
    /// </summary>
    public void HandlerItemInfoUI(SaleItemData.e_SaleRegion region)
    {
        switch (region)
        {
            case SaleItemData.e_SaleRegion.Shop:
                BtnItemBuyOnClick();
                break;
            case SaleItemData.e_SaleRegion.Mybag:
                BtnUpOnClick();
                break;
            case SaleItemData.e_SaleRegion.Shelve:
                BtnDownOnClick();
                break;
            case SaleItemData.e_SaleRegion.SaleSearch:
                BtnSearchRefreshOnClick();
                break;
            default:
                break;

        }
    }

    void HideItemInfoRoot()
    {
        GUIHelper.HideTransform(m_accessor.m_itemInfoRoot);
    }
    /// <summary>
    /// Set by the two purchase confirm handlers and read by HandlerShopItemBuyRst to choose which
    /// view to refresh.
    /// </summary>
    bool isSearchBuy;
    #endregion

    #region 拍卖行
    /// <summary>
    /// Replaces the search source list and re-applies the current first-dropdown filter.
    /// </summary>
    void HandlerGetShopListDetailInfo(List<SaleItemData> shopDataList)
    {
        m_searchItemDataList = shopDataList;
        SearchFirstPopOnChange();
    }

    /// <summary>
    /// Active tab panel. The setter hides the old panel and shows the new one, so only one is
    /// visible.
    /// </summary>
    Transform LastSysTs
    {
        set
        {
            if (_lastSysTs != null)
            {
                GUIHelper.HideTransform(_lastSysTs);
            }
            _lastSysTs = value;
            if (_lastSysTs != null)
            {
                GUIHelper.ShowTransform(_lastSysTs);
            }
        }
        get
        {
            return _lastSysTs;
        }
    }
    private Transform _lastSysTs;

    /// <summary>
    /// Requests a fresh search list, then switches the tab highlight and panel.
    /// </summary>
    void SearchTagOnClick(GameObject go)
    {
        BtnSearchRefreshOnClick();
        m_lastButtonTag = go;
        LastSysTs = m_accessor.m_searchSysTrans;
        HideItemInfoRoot();
    }

    #region init
    void InitSearch()
    {
        InitSearchPopList();
    }

    /// <summary>
    /// Fills m_searchItemDataList with entries that carry only a config and a generated shop name.
    /// </summary>
    void InitSearchDataTest()
    {
        int[] itemArr = new int[] { 131, 134, 131, 133, 134, 12008, 12073, 110, 7441 };
        for (int i = 0; i < itemArr.Length; i++)
        {
            UIItem ii = new UIItem();
            SaleItemData data = new SaleItemData();
            data.Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)itemArr[i]);
            data.shopName = "shopName_" + i;
            m_searchItemDataList.Add(data);
        }
    }

    /// <summary>
    /// Fills each dropdown with index strings and turns them into display text through
    /// OnSetItemText callbacks. In the item dropdown, 0 means all and i+1 maps to
    /// m_unBindItemList[i].
    /// </summary>
    void InitSearchPopList()
    {
        EventDelegate.Add(m_accessor.m_searchFirstPop.onChange, SearchFirstPopOnChange);
        m_accessor.m_searchFirstPop.OnSetItemText = SetSearchFirstItemText;
        m_accessor.m_searchFirstPop.items.Clear();
        m_accessor.m_searchFirstPop.items.Add(((int)E_SEARCH_FIRST_CONDITION.ITEM).ToString());
        m_accessor.m_searchFirstPop.items.Add(((int)E_SEARCH_FIRST_CONDITION.EQUIP).ToString());
        m_unBindItemList.Clear();
        m_unBindItemList = ItemConfigManager.Instance().GetUnBindItem();
        EventDelegate.Add(m_accessor.m_searchItemPop.onChange, SearchItemPopOnChange);
        m_accessor.m_searchItemPop.OnSetItemText = SetSearchItemText;
        m_accessor.m_searchItemPop.items.Clear();
        m_accessor.m_searchItemPop.items.Add("0");
        for (int i = 0; i < m_unBindItemList.Count; i++)
            m_accessor.m_searchItemPop.items.Add((i + 1).ToString());

        EventDelegate.Add(m_accessor.m_searchJobPop.onChange, SearchJobPopOnChange);
        m_accessor.m_searchJobPop.OnSetItemText = SetSearchJobItemText;
        m_searchJobList.Clear();
        m_accessor.m_searchJobPop.items.Clear();
        // Five job choices: value i maps to m_searchJobList[i] = GetJobStr(i-1), so value 0 means
        // any job.
        for (int i = 0; i <= 4; i++)
        {
            m_accessor.m_searchJobPop.items.Add(i.ToString());
            m_searchJobList.Add(GetJobStr(i- 1));
        }

        m_accessor.m_searchLevelPop.OnSetItemText = SetSearchLevelItemText;
        EventDelegate.Add(m_accessor.m_searchLevelPop.onChange, SearchLevelPopOnChange);
        m_searchLevelList.Clear();
        m_accessor.m_searchLevelPop.items.Clear();
        m_accessor.m_searchLevelPop.items.Add("0");
        m_searchLevelList.Add(new LevelRangeST() { Min = -1, Max = -1 });
        // Adds 13 ranges, 20-29 through 140-149, as values 1 to 13 after the "any" entry at 0.
        for (int i = 20, levIndex = 0; i < 150; i += 10)
        {
            m_accessor.m_searchLevelPop.items.Add((++levIndex).ToString());
            m_searchLevelList.Add(new LevelRangeST() { Min = i, Max = (i + 9) });
        }

        m_accessor.m_searchPartPop.OnSetItemText = SetSearchPartItemText;
        EventDelegate.Add(m_accessor.m_searchPartPop.onChange, SearchPartPopOnChange);
        m_accessor.m_searchPartPop.items.Clear();
        // One dropdown value for each E_SEARCH_PART_CONDITION member before Len, 0 to 6.
        for (int index = 0; index < (int)E_SEARCH_PART_CONDITION.Len; index++)
        {
            m_accessor.m_searchPartPop.items.Add(index.ToString());
        }
    }

    /// <summary>
    /// -1 gives the table string shared by every "any" choice. Other values are cast to E_JOB_TYPE.
    /// </summary>
    string GetJobStr(int index)
    {
        if (index == -1)
        {
            return GUIHelper.ParseStringTable(1050683);
        }
        return GUIHelper.GetJobStr((E_JOB_TYPE)index);
    }

    /// <summary>
    /// Switches between the equipment and item filter groups. The equipment choice re-runs all
    /// three equipment filters. The item choice shows every entry whose config is in the unbound
    /// list (-1). Values that are not numbers are ignored.
    /// </summary>
    void SearchFirstPopOnChange()
    {
        int index = 0;
        if (int.TryParse(m_accessor.m_searchFirstPop.value, out index))
        {
            switch ((E_SEARCH_FIRST_CONDITION)index)
            {
                case E_SEARCH_FIRST_CONDITION.EQUIP:
                    RefreshSearchEquip();
                    LastSearchChoiceTs = m_accessor.m_searchEquipGroupTs;
                    break;
                case E_SEARCH_FIRST_CONDITION.ITEM:
                    LastSearchChoiceTs = m_accessor.m_searchItemGroupTs;
                    RefreshSearchItems(-1);
                    break;
                default:
                    break;
            }
            m_accessor.m_searchFirstLabel.text = SetSearchFirstItemText(index);
        }
    }

    /// <summary>
    /// Dropdown value 0 becomes -1, meaning every unbound config. Value 3 filters on
    /// m_unBindItemList[2].
    /// </summary>
    void SearchItemPopOnChange()
    {
        int index = 0;
        if (int.TryParse(m_accessor.m_searchItemPop.value, out index))
        {
            m_accessor.m_searchItemLabel.text = SetSearchItemText(index);
            RefreshSearchItems(index - 1);
        }
    }

    /// <summary>
    /// The job, level and part handlers each re-run RefreshSearchEquip, which reads all three
    /// dropdowns, so changing one keeps the other two filters.
    /// </summary>
    void SearchJobPopOnChange()
    {
        int index = 0;
        if (int.TryParse(m_accessor.m_searchJobPop.value, out index))
        {
            m_accessor.m_searchJobLabel.text = SetSearchJobItemText(index);
            RefreshSearchEquip();
        }
    }

    void SearchLevelPopOnChange()
    {
        int index = 0;
        if (int.TryParse(m_accessor.m_searchLevelPop.value, out index))
        {
            m_accessor.m_searchLevelLabel.text = SetSearchLevelItemText(index);
            RefreshSearchEquip();
        }
    }

    void SearchPartPopOnChange()
    {
        int index = 0;
        if (int.TryParse(m_accessor.m_searchPartPop.value, out index))
        {
            m_accessor.m_searchPartLabel.text = SetSearchPartItemText(index);
            RefreshSearchEquip();
        }
    }

    /// <summary>
    /// Each Set*Text function returns the empty string for out-of-range indices.
    /// </summary>
    string SetSearchFirstItemText(int index)
    {
        if (index >= m_searchFirstArr.Length || index < 0)
        {
            return string.Empty;
        }
        return m_searchFirstArr[index];
    }

    /// <summary>
    /// Value 0 gives the "any" text, and value 3 gives the name of m_unBindItemList[2].
    /// </summary>
    string SetSearchItemText(int index)
    {
        int selectIndex = index - 1;
        if (selectIndex == -1)
        {
            return GUIHelper.ParseStringTable(1050683);
        }
        if (selectIndex >= m_unBindItemList.Count || selectIndex < 0)
        {
            return string.Empty;
        }
        return m_unBindItemList[selectIndex].name;
    }

    string SetSearchJobItemText(int index)
    {
        if (index >= m_searchJobList.Count || index < 0)
        {
            return string.Empty;
        }
        return m_searchJobList[index];
    }

    /// <summary>
    /// Value 0 gives the "any" text. Value 1 gives "20-29".
    /// </summary>
    string SetSearchLevelItemText(int index)
    {
        if (index >= m_searchLevelList.Count || index < 0)
        {
            return string.Empty;
        }
        if (index == 0)
        {
            return GUIHelper.ParseStringTable(1050683);
        }
        return string.Format("{0}-{1}", m_searchLevelList[index].Min, m_searchLevelList[index].Max);
    }

    /// <summary>
    /// None shows the "any" text. Len and unknown values show nothing.
    /// </summary>
    string SetSearchPartItemText(int index)
    {
        E_SEARCH_PART_CONDITION type = (E_SEARCH_PART_CONDITION)index;
        switch (type)
        {
            case E_SEARCH_PART_CONDITION.None:
                return GUIHelper.ParseStringTable(1050683);
            case E_SEARCH_PART_CONDITION.Clothes: return GUIHelper.ParseStringTable(1050032);
            case E_SEARCH_PART_CONDITION.Gloves: return GUIHelper.ParseStringTable(1050033);
            case E_SEARCH_PART_CONDITION.Head: return GUIHelper.ParseStringTable(1050034);
            case E_SEARCH_PART_CONDITION.Shoes: return GUIHelper.ParseStringTable(1050035);
            case E_SEARCH_PART_CONDITION.Weapon: return GUIHelper.ParseStringTable(1050010);
            case E_SEARCH_PART_CONDITION.Accessory: return GUIHelper.ParseStringTable(1050684);
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Visible search filter group. It works like LastSysTs: hide the old group, show the new one.
    /// </summary>
    Transform LastSearchChoiceTs
    {
        set
        {
            if (_lastSearchChoiceTs != null)
            {
                GUIHelper.HideTransform(_lastSearchChoiceTs);
            }
            _lastSearchChoiceTs = value;
            if (_lastSearchChoiceTs != null)
            {
                GUIHelper.ShowTransform(_lastSearchChoiceTs);
            }
        }
        get
        {
            return _lastSearchChoiceTs;
        }
    }
    private Transform _lastSearchChoiceTs;
    #endregion

    #region search method
    void RefreshSearchItems(int index)
    {
        List<SaleItemData> showList = FindSearchItemData(index);
        RefreshSearchItemVisitor(showList);
    }

    /// <summary>
    /// Filters m_searchItemDataList to equipment only and keeps entries that match all three
    /// dropdowns. It returns without refreshing if any dropdown value can't be parsed. For example,
    /// job 2, level 3 and part Head keep helmets with class_limit 1 and level_limit from 40 to 49.
    /// </summary>
    void RefreshSearchEquip()
    {
        int jobIndex = 0;
        int levelIndex = 0;
        int partIndex = 0;

        if (!int.TryParse(m_accessor.m_searchJobPop.value, out jobIndex) ||
            !int.TryParse(m_accessor.m_searchLevelPop.value, out levelIndex) ||
            !int.TryParse(m_accessor.m_searchPartPop.value, out partIndex))
        {
            return;
        }
        // Job value 0 becomes -1, meaning no class filter. Other values are compared with
        // Cfg.class_limit.
        jobIndex = jobIndex - 1;
        E_SEARCH_PART_CONDITION partType = (E_SEARCH_PART_CONDITION)partIndex;
        List<SaleItemData> searchList = new List<SaleItemData>();
        for (int i = 0; i < m_searchItemDataList.Count; i++)
        {
            if (m_searchItemDataList[i].isEquip())
            {
                if (jobIndex == -1)
                {
                    LevelRangeST levRange = m_searchLevelList[levelIndex];
                    if (levRange.Min == -1)
                    {
                        if (partType == E_SEARCH_PART_CONDITION.None)
                        {
                            searchList.Add(m_searchItemDataList[i]);
                        }
                        else
                        {
                            if (IsMatchSearchDataByPart(m_searchItemDataList[i], partType))
                            {
                                searchList.Add(m_searchItemDataList[i]);
                            }
                        }
                    }
                    else if (m_searchItemDataList[i].Cfg.level_limit >= m_searchLevelList[levelIndex].Min &&
                        m_searchItemDataList[i].Cfg.level_limit <= m_searchLevelList[levelIndex].Max)
                    {
                        if (partType == E_SEARCH_PART_CONDITION.None)
                        {
                            searchList.Add(m_searchItemDataList[i]);
                        }
                        else
                        {
                            if (IsMatchSearchDataByPart(m_searchItemDataList[i], partType))
                            {
                                searchList.Add(m_searchItemDataList[i]);
                            }
                        }
                    }
                }
                else if (jobIndex == m_searchItemDataList[i].Cfg.class_limit)
                {
                    LevelRangeST levRange = m_searchLevelList[levelIndex];
                    if (levRange.Min == -1)
                    {
                        if (partType == E_SEARCH_PART_CONDITION.None)
                        {
                            searchList.Add(m_searchItemDataList[i]);
                        }
                        else
                        {
                            if (IsMatchSearchDataByPart(m_searchItemDataList[i], partType))
                            {
                                searchList.Add(m_searchItemDataList[i]);
                            }
                        }
                    }
                    else if (m_searchItemDataList[i].Cfg.level_limit >= m_searchLevelList[levelIndex].Min &&
                        m_searchItemDataList[i].Cfg.level_limit <= m_searchLevelList[levelIndex].Max)
                    {
                        if (partType == E_SEARCH_PART_CONDITION.None)
                        {
                            searchList.Add(m_searchItemDataList[i]);
                        }
                        else
                        {
                            if (IsMatchSearchDataByPart(m_searchItemDataList[i], partType))
                            {
                                searchList.Add(m_searchItemDataList[i]);
                            }
                        }
                    }
                }
            }
        }
        RefreshSearchItemVisitor(searchList);
    }

    bool IsMatchSearchDataByPart(SaleItemData data, E_SEARCH_PART_CONDITION partType)
    {
        // equip_pos counts from 1 while E_UI_ITEM_CFG_EQUIP counts from 0, hence the -1. Accessory
        // matches either neck or ring.
        E_UI_ITEM_CFG_EQUIP temp = (E_UI_ITEM_CFG_EQUIP)(data.Cfg.equip_pos - 1);
        if (partType == E_SEARCH_PART_CONDITION.Accessory)
        {
            if (temp == E_UI_ITEM_CFG_EQUIP.NECK || temp == E_UI_ITEM_CFG_EQUIP.RING)
                return true;
        }
        else if (partType == E_SEARCH_PART_CONDITION.Clothes)
        {
            if (temp == E_UI_ITEM_CFG_EQUIP.CHEST)
                return true;
        }
        else if (partType == E_SEARCH_PART_CONDITION.Gloves)
        {
            if (temp == E_UI_ITEM_CFG_EQUIP.GLOVE)
                return true;
        }
        else if (partType == E_SEARCH_PART_CONDITION.Head)
        {
            if (temp == E_UI_ITEM_CFG_EQUIP.HELMET)
                return true;
        }
        else if (partType == E_SEARCH_PART_CONDITION.Shoes)
        {
            if (temp == E_UI_ITEM_CFG_EQUIP.SHOE)
                return true;
        }
        else if (partType == E_SEARCH_PART_CONDITION.Weapon)
        {
            if (temp == E_UI_ITEM_CFG_EQUIP.WEAPON)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Hides all pooled search rows, then fills row i from list[i]. Each row keeps its record in
    /// saleItemData: clicking the row buys, clicking the icon shows info.
    /// </summary>
    private void RefreshSearchItemVisitor(List<SaleItemData> list)
    {
        for (int i = 0; i < m_searchViList.Count; i++)
        {
            GUIHelper.ShowActive(m_searchViList[i].transform, false);
        }
        for (int i = 0; i < list.Count; i++)
        {
            SaleUIVisitor visitor = GUIHelper.GetTableExElement<SaleUIVisitor>(i, m_searchViList, m_accessor.m_searchItemInfoEx);
            GUIHelper.FormatEquipView(visitor.sprites[0], list[i].Cfg, visitor.sprites[2],true);
            visitor.saleItemData = list[i];
            visitor.labels[0].text = list[i].itemMsgRef.itemDurableOrNum.ToString();
            visitor.labels[0].enabled = !GUIHelper.IsEquip(list[i].Cfg.type);
            visitor.labels[1].text = list[i].itemPrice.ToString();
            visitor.labels[2].text = list[i].GetItemName();
            visitor.labels[3].text = "+" + list[i].Level.ToString();
            visitor.labels[3].enabled = ((list[i].Level > 0) && GUIHelper.IsEquip(list[i].Cfg.type));
            visitor.labels[4].text = list[i].shopName;
            UIEventListener.Get(visitor.gameObject).onClick = BtnSearchBuyItemOnClick;
            UIEventListener.Get(visitor.trans[0].gameObject).onClick = SearchIconOnClick;
            
        }
        // Shows the first result automatically, tagged SaleSearch. An empty result hides the
        // panel.
        if (list.Count >= 1)
        {
            list[0].sale_region = SaleItemData.e_SaleRegion.SaleSearch;
            ShowItemInfoAnim(list[0], searchInfoVecTo);
        }
        else
        {
            HideItemInfoRoot();
        }
        m_accessor.m_searchItemInfoSV.ResetPosition();
    }

    /// <summary>
    /// An index of -1 keeps entries whose config id matches any config in m_unBindItemList. Index k
    /// keeps entries matching m_unBindItemList[k]. Entries without a config are skipped.
    /// </summary>
    List<SaleItemData> FindSearchItemData(int index)
    {
        List<SaleItemData> retList = new List<SaleItemData>();
        if (index == -1)
        {
            for (int i = 0; i < m_searchItemDataList.Count; i++)
            {
                for (int j = 0; j < m_unBindItemList.Count; j++)
                {
                    if (m_searchItemDataList[i].Cfg == null)
                    {
                        continue;
                    }
                    if (m_unBindItemList[j].id == m_searchItemDataList[i].Cfg.id)
                    {
                        retList.Add(m_searchItemDataList[i]);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < m_searchItemDataList.Count; i++)
            {
                if (m_searchItemDataList[i].Cfg == null)
                {
                    continue;
                }
                if (m_unBindItemList[index].id == m_searchItemDataList[i].Cfg.id)
                {
                    retList.Add(m_searchItemDataList[i]);
                }
            }
        }
        return retList;
    }
    #endregion

    #region 点击购买
    /// <summary>
    /// Search row whose buy dialog is open. BtnSearchBuyConfirmOnClick reads its record.
    /// </summary>
    SaleUIVisitor m_lastSearchBuyItem;
    GameObject m_lastSearchItemClick;

    void BtnSearchBuyItemOnClick(GameObject go)
    {
        m_lastSearchBuyItem = go.GetComponent<SaleUIVisitor>();
        ComponentSingleton<UnionBuyItemUI>.Ins.Create(m_lastSearchBuyItem.saleItemData, BtnSearchBuyConfirmOnClick, BtnChargeOnClick);
        ComponentSingleton<UnionBuyItemUI>.Ins.SetRenderQueue(GUIMenuConfig.E_RenderQueueStartAt.CostCrystal);
    }

    /// <summary>
    /// The icon's parent is the result row. Its record is tagged SaleSearch before showing, so the
    /// panel's action refreshes search.
    /// </summary>
    void SearchIconOnClick(GameObject obj)
    {
        SaleUIVisitor visitor = obj.transform.parent.GetComponent<SaleUIVisitor>();
        if (visitor != null && visitor.saleItemData != null)
        {
            m_lastSearchItemClick = obj;
            int curIndex = visitor.Index;
            visitor.saleItemData.sale_region = SaleItemData.e_SaleRegion.SaleSearch;
            ShowItemInfoAnim(visitor.saleItemData, searchInfoVecTo);
        }
    }

    /// <summary>
    /// Uses the row's own shopId and item index, because search results span many shops.
    /// isSearchBuy is set before sending so the result refreshes search. A quantity of 0 is
    /// rejected as on the shop tab.
    /// </summary>
    void BtnSearchBuyConfirmOnClick(int num)
    {
        if (num == 0)
        {
            Helper.showOpMsg(1008004);
            return;
        }
        if (m_lastSearchBuyItem != null && m_lastSearchBuyItem.saleItemData != null)
        {
            isSearchBuy = true;
            uint totalPrice = (uint)m_lastSearchBuyItem.saleItemData.itemPrice * (uint)num;
            GUIGlobalEventHandler.Instance().RequestBuyItem(
                m_lastSearchBuyItem.saleItemData.shopId, 
                m_lastSearchBuyItem.saleItemData.itemIndex, 
                m_lastSearchBuyItem.saleItemData.itemMsgRef.itemType, 
                (ushort)num, totalPrice);
        }
        else
        {
            Logger.LogError(string.Format("SaleUI BtnSearchBuyConfirmOnClick m_lastSearchBuyItem:{0} m_lastSearchBuyItem.saleItemData:{1}", m_lastSearchBuyItem, m_lastSearchBuyItem.saleItemData));
        }
    }

    /// <summary>
    /// Requests the other-shop list with the search flag set.
    /// </summary>
    void BtnSearchRefreshOnClick()
    {
        GUIGlobalEventHandler.Instance().RequestRefreshOtherShop(true);
    }
    #endregion
    #endregion
}
