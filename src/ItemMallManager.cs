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
