using System.Collections.Generic;

/// <summary>
/// The item mall: opens it on a mall type and sub type, and gives each mall's goods, from the
/// mall table, to the screen that asks.
/// </summary>
public class ItemMallManager
{
    private static ItemMallManager m_instance;

    public static ItemMallManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new ItemMallManager();
        }
        return m_instance;
    }

    ItemMallManager()
    {
        GUIGlobalEventHandler.Instance().OnMallDataByTypeReq += MallDataByTypeReq;
        GlobalEvent.Instance().OnBuyMallGoodsRst += HandleBuyMallGoodsRst;
    }

    // The mall screen's purchase (ItemMallUI registers it while it is open).
    public void BuyMallGoods(uint goodsId, uint goodsCount, uint itemID, uint cost, bool isAutoBuy)
    {
        CGMobileBuyMallGoodsReq req = new CGMobileBuyMallGoodsReq();
        req.goodsId = goodsId;
        req.goodsCount = goodsCount;
        req.itemId = itemID;
        req.totalCost = cost;
        req.autoBuyGoods = isAutoBuy;
        NetworkProxy.SendMsg(req, true, false);
    }

    // The goods themselves come into the bag; a refused purchase is told.
    void HandleBuyMallGoodsRst(bool auto, int result, uint goodsId, uint goodsCount)
    {
        if (result != (int)EBuyMallGoodsResponseCode.E_BMGRC_SUCCESS)
        {
            Helper.ShowOpFeedback(result);
        }
    }

    // Opens the mall on this mall's page.
    public void SetStoreType(E_ItemMallType type, E_StoreSubType subType, int page)
    {
        ComponentSingleton<ItemMallUI>.Ins.Show();
        GUIGlobalEvent.Instance().InitMallType(type, subType, page);
    }

    public void MallDataByTypeReq(E_ItemMallType type)
    {
        List<ItemMallData> list = new List<ItemMallData>();
        ItemMallConfig[] configs = ItemMallConfigManager.Instance().getItemMallConfigArrayByMallType(type);
        if (configs != null)
        {
            foreach (ItemMallConfig cfg in configs)
            {
                ItemConfig itemCfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)cfg.ItemId);
                if (itemCfg == null)
                {
                    continue;
                }
                ItemMallData data = new ItemMallData();
                data.ItemMallCfg = cfg;
                data.ItemCfg = itemCfg;
                data.realPrice = cfg.UnitPrice;
                list.Add(data);
            }
        }
        GUIGlobalEvent.Instance().InitStoreData(list, type);
    }
}
