/*
 * Drives the consignment-sale screen. UI requests arriving on GUIGlobalEventHandler become network
 * messages, and server replies arriving on GlobalEvent are reshaped into SaleShopData and raised
 * on GUIGlobalEvent. Both sets of handlers are hooked once, in the constructor, on the first
 * Instance call. OnEnter sets m_waitOwnShop before sending the open request, so the next shop
 * detail is taken as the player's own shop and its ID is kept in m_myShopId. A search's results
 * arrive over several detail replies and are gathered in m_searchItems until the one marked as the
 * end.
 */
using System.Collections.Generic;

/// <summary>
/// The consignment sale: the player's own shop (the first shop detail after opening), other
/// players' shops, searching all listed shops, buying, putting items on and off the shelves and
/// renaming the shop. The sale screen asks through GUIGlobalEventHandler and is answered through
/// GUIGlobalEvent.
/// </summary>
public class SaleManager
{
    /// <summary>
    /// The most shops a search asks details for. A longer list from the server is cut to its first
    /// eight.
    /// </summary>
    private const int SHOP_LIST_SIZE = 8;

    private static SaleManager m_instance;

    public static SaleManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new SaleManager();
        }
        return m_instance;
    }

    /// <summary>
    /// Zero until the first own-shop detail arrives. Later detail replies with this ID go to the
    /// own-shop view, and other-shop lists leave this shop out.
    /// </summary>
    private uint m_myShopId;
    /// <summary>
    /// True from OnEnter until the first detail reply or a failed open. While it is set, any
    /// incoming detail is treated as the own shop.
    /// </summary>
    private bool m_waitOwnShop;
    /// <summary>
    /// Offers collected across a multi-reply search. Cleared when a search starts and after the
    /// final reply is passed on.
    /// </summary>
    private List<SaleItemData> m_searchItems = new List<SaleItemData>();

    SaleManager()
    {
        // This class never removes these handlers, so they keep firing after OnExit closes the
        // screen.
        GlobalEvent ge = GlobalEvent.Instance();
        ge.OnOpenConsignment += HandleOpenConsignment;
        ge.OnGetShopDetailInfo += HandleGetShopDetailInfo;
        ge.OnModifyShopName += HandleModifyShopName;
        ge.OnGetOtherShopList += HandleGetOtherShopList;
        ge.OnShopItemOnOff += HandleShopItemOnOff;
        ge.OnShopItemRestart += HandleShopItemRestart;
        ge.OnShopBuyItem += HandleShopBuyItem;
        GUIGlobalEventHandler ih = GUIGlobalEventHandler.Instance();
        ih.OnRequestRefreshOtherShop += RequestOtherShops;
        ih.OnRequestShopDetailInfo += RequestShopDetail;
        ih.OnRequestShopListDetailInfo += RequestShopListDetail;
        ih.OnRequestBuyItem += RequestBuyItem;
        ih.OnRequestRenameShop += RequestRenameShop;
        ih.OnRequestShopItemOn += RequestShopItemOn;
        ih.OnRequestShopItemOff += RequestShopItemOff;
        ih.OnRequestShopItemRestart += RequestShopItemRestart;
    }

    public void OnEnter()
    {
        // Set before sending, so the reply's detail is not mistaken for another player's shop.
        m_waitOwnShop = true;
        NetworkProxy.SendMsg(new CGMobileOpenConsignmentReq(), true, false);
    }

    public void OnExit()
    {
        ComponentSingleton<SaleUI>.Ins.Hide(true);
    }

    // An item's time on the shelf ran out: the own shop is asked for again.
    public void CountDownFinished(ActionBase action)
    {
        // Nothing is asked while the own shop is still unknown (ID 0).
        if (m_myShopId != 0)
        {
            RequestShopDetail(m_myShopId);
        }
    }

    #region requests

    void RequestOtherShops(bool isSearch)
    {
        CGMobileGetOtherShopListReq req = new CGMobileGetOtherShopListReq();
        req.clientFlag = isSearch;
        NetworkProxy.SendMsg(req, true, false);
    }

    void RequestShopDetail(uint shopId)
    {
        CGMobileGetShopDetailInfoReq req = new CGMobileGetShopDetailInfoReq();
        req.nShopId = shopId;
        req.singleShop = true;
        NetworkProxy.SendMsg(req, true, false);
    }

    // All these shops at once (a search).
    void RequestShopListDetail(uint[] shopList)
    {
        // Cleared here so offers from an earlier, unfinished search are not mixed into this one.
        m_searchItems.Clear();
        CGMobileGetShopDetailInfoReq req = new CGMobileGetShopDetailInfoReq();
        req.nShopId = 0;
        req.singleShop = false;
        // Copies at most as many IDs as req.shopList holds. Unused entries stay as the request
        // created them, and a null list copies none but still sends the request.
        for (int i = 0; i < req.shopList.Length && shopList != null && i < shopList.Length; i++)
        {
            req.shopList[i] = shopList[i];
        }
        NetworkProxy.SendMsg(req, true, false);
    }

    void RequestBuyItem(uint shopId, byte itemIndex, ushort itemType, ushort itemNum, uint totalCrystal)
    {
        CGMobileShopBuyItemReq req = new CGMobileShopBuyItemReq();
        req.shopId = shopId;
        req.itemIndex = itemIndex;
        req.itemType = itemType;
        req.itemNum = itemNum;
        req.totalCrystal = totalCrystal;
        NetworkProxy.SendMsg(req, true, false);
    }

    void RequestRenameShop(string shopName)
    {
        CGMobileModifyShopNameReq req = new CGMobileModifyShopNameReq();
        req.newName = shopName;
        NetworkProxy.SendMsg(req, true, false);
    }

    void RequestShopItemOn(bool isOn, int bagType, byte slot, ushort itemCount, byte shopIdx, uint price)
    {
        CGMobileShopItemOnOffReq req = new CGMobileShopItemOnOffReq();
        req.isOn = isOn;
        req.bagType = bagType;
        req.slot = slot;
        req.itemCount = itemCount;
        req.shopIdx = shopIdx;
        req.price = price;
        NetworkProxy.SendMsg(req, true, false);
    }

    void RequestShopItemOff(bool isOn, byte slot, byte shopIdx, BagType bagType)
    {
        // Taking an item off reuses the on/off message with count and price set to zero. isOn is
        // passed through from the caller.
        RequestShopItemOn(isOn, (int)bagType, slot, 0, shopIdx, 0);
    }

    void RequestShopItemRestart(byte itemIndex, uint price)
    {
        CGMobileShopItemRestartReq req = new CGMobileShopItemRestartReq();
        req.itemIndex = itemIndex;
        req.price = price;
        NetworkProxy.SendMsg(req, true, false);
    }

    #endregion

    #region replies

    void HandleOpenConsignment(int rst)
    {
        // A failed open clears the wait flag so a later detail is not taken as the own shop. On
        // success the screen is shown and the flag stays set until the own shop's detail comes.
        if (rst != 0)
        {
            m_waitOwnShop = false;
            Helper.ShowOpFeedback(rst);
            return;
        }
        ComponentSingleton<SaleUI>.Ins.Show();
    }

    // The shop's shelves: slot i holds items[i] at prices[i] for leftTimes[i] more seconds.
    static SaleShopData ToShopData(uint shopId, string shopName, ConsignmentShopDetailInfo detail, SaleItemData.e_SaleRegion region)
    {
        SaleShopData shop = new SaleShopData();
        shop.shopId = shopId;
        shop.shopName = shopName;
        List<SaleItemData> items = new List<SaleItemData>();
        // A null detail or item array gives a shop with no slots.
        for (int i = 0; detail != null && detail.items != null && i < detail.items.Length; i++)
        {
            ItemInMsg_CSharp msg = detail.items[i];
            SaleItemData data = new SaleItemData();
            data.shopId = shopId;
            data.shopName = shopName;
            // The slot position is kept so later requests can name the slot. The byte cast wraps
            // past 255.
            data.itemIndex = (byte)i;
            data.sale_region = region;
            data.itemMsgRef = msg;
            // An empty slot keeps a null Cfg and zero count and level, but still gets its price
            // and time.
            if (msg != null)
            {
                data.Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(msg.itemType);
                data.Count = (int)msg.itemDurableOrNum;
                data.Level = msg.itemLev;
            }
            // detail is non-null here because the loop condition checked it. Price or time arrays
            // shorter than items give 0 for the missing slots: with 5 items and 3 prices, slots 3
            // and 4 are priced 0.
            data.itemPrice = i < detail.prices.Length ? detail.prices[i] : 0;
            data.itemOnTime = i < detail.leftTimes.Length ? detail.leftTimes[i] : 0;
            items.Add(data);
        }
        shop.saleItemDatas = items.ToArray();
        return shop;
    }

    void HandleGetShopDetailInfo(uint shopId, string shopName, ConsignmentShopDetailInfo detail, bool isSingleShop, bool isEnd)
    {
        // The own-shop case is either the first reply after OnEnter or any reply carrying the
        // remembered ID. Because m_myShopId is compared only when shopId is non-zero, a zero ID
        // lands here only while waiting.
        if (m_waitOwnShop || (shopId != 0 && shopId == m_myShopId))
        {
            m_waitOwnShop = false;
            // Remembering the ID here lets CountDownFinished ask for this shop and lets
            // HandleGetOtherShopList leave it out.
            m_myShopId = shopId;
            GUIGlobalEvent.Instance().GetPlayerShopDetailInfo(ToShopData(shopId, shopName, detail, SaleItemData.e_SaleRegion.Shelve));
            return;
        }
        if (isSingleShop)
        {
            // Raised only when something listens. The own-shop and search paths call
            // GUIGlobalEvent methods instead.
            GUIGlobalEvent.GetShopDetailInfoDelegate shown = GUIGlobalEvent.Instance().OnGetShopDetailInfo;
            if (shown != null)
            {
                shown(ToShopData(shopId, shopName, detail, SaleItemData.e_SaleRegion.Shop));
            }
            return;
        }
        // A search: every shop's offers together, once the last shop has come.
        foreach (SaleItemData data in ToShopData(shopId, shopName, detail, SaleItemData.e_SaleRegion.SaleSearch).saleItemDatas)
        {
            // Only slots with time left and a known item config enter the search results. Empty or
            // expired slots are dropped.
            if (data.itemOnTime != 0 && data.Cfg != null)
            {
                m_searchItems.Add(data);
            }
        }
        if (isEnd)
        {
            // A copy is passed, so clearing the buffer right after does not empty what the
            // listener received.
            GUIGlobalEvent.Instance().GetShopListDetailInfo(new List<SaleItemData>(m_searchItems));
            m_searchItems.Clear();
        }
    }

    void HandleGetOtherShopList(ConsignmentShopBriefInfo[] shopList, bool isSearch)
    {
        List<ConsignmentShopBriefInfo> shops = new List<ConsignmentShopBriefInfo>();
        if (shopList != null)
        {
            foreach (ConsignmentShopBriefInfo brief in shopList)
            {
                // Null entries, ID 0 and the player's own shop are left out of both the plain list
                // and a search.
                if (brief != null && brief.shopId != 0 && brief.shopId != m_myShopId)
                {
                    shops.Add(brief);
                }
            }
        }
        if (isSearch)
        {
            // For example, 12 usable shops give 8 IDs, 3 give 3, and none gives an empty detail
            // request that is still sent.
            uint[] ids = new uint[System.Math.Min(shops.Count, SHOP_LIST_SIZE)];
            for (int i = 0; i < ids.Length; i++)
            {
                ids[i] = shops[i].shopId;
            }
            RequestShopListDetail(ids);
            return;
        }
        SaleShopData[] datas = new SaleShopData[shops.Count];
        for (int i = 0; i < shops.Count; i++)
        {
            datas[i] = new SaleShopData();
            datas[i].shopId = shops[i].shopId;
            datas[i].shopName = shops[i].shopName;
            // Brief entries carry no items here: an empty array rather than null.
            datas[i].saleItemDatas = new SaleItemData[0];
        }
        GUIGlobalEvent.Instance().GetOtherShopInfoes(datas);
    }

    void HandleModifyShopName(int rst, string newName)
    {
        // Feedback is shown on failure, but the listener is told either way, with a success flag.
        if (rst != 0)
        {
            Helper.ShowOpFeedback(rst);
        }
        GUIGlobalEvent.ModifyShopNameDelegate renamed = GUIGlobalEvent.Instance().OnModifyShopName;
        if (renamed != null)
        {
            renamed(rst == 0, newName);
        }
    }

    void HandleShopItemOnOff(int rst, bool isOn, int bagType, byte slot, byte shopIdx, uint leftTime)
    {
        if (rst != 0)
        {
            Helper.ShowOpFeedback(rst);
            return;
        }
        GUIGlobalEvent.ShopItemOnOffRstDelegate done = GUIGlobalEvent.Instance().OnShopItemOnOffRst;
        if (done != null)
        {
            done(isOn, bagType, slot, shopIdx, leftTime);
        }
        GUIGlobalEvent.SaleNotifyChangeInBagDelegate bag = GUIGlobalEvent.Instance().OnSaleNotifyChangeInBag;
        // The bag-change signal goes out only when an item came off the shelf, and only after the
        // on/off listener has run.
        if (!isOn && bag != null)
        {
            bag();
        }
    }

    void HandleShopItemRestart(int rst, byte itemIndex, uint leftTime)
    {
        if (rst != 0)
        {
            Helper.ShowOpFeedback(rst);
            return;
        }
        GUIGlobalEvent.ShopItemRestartRstDelegate done = GUIGlobalEvent.Instance().OnShopItemRestartRst;
        if (done != null)
        {
            done(itemIndex, leftTime);
        }
    }

    void HandleShopBuyItem(int rst, uint shopId, byte itemIndex, ushort itemType, ushort itemNewNum)
    {
        // On failure only feedback is shown. On success the listener is called with no arguments,
        // so the reply's shop, slot and new count are not passed on.
        if (rst != 0)
        {
            Helper.ShowOpFeedback(rst);
            return;
        }
        GUIGlobalEvent.ShopBuyItemRstDelegate done = GUIGlobalEvent.Instance().OnShopBuyItemRst;
        if (done != null)
        {
            done();
        }
    }

    #endregion
}
