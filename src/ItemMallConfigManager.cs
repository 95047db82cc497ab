/*
 * Loads the store table into a flat list of store entries, then copies the entries of six store
 * types into per-type lists. Instance creates the manager and runs InitCSVConfig once. Until that
 * has run, the per-type dictionary is null. Lookups either scan the flat list, so any store type
 * works, or use the per-type lists, which cover only the six bucketed types. Columns left empty
 * keep the property defaults of 0 or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class ItemMallConfig
{
    /// <summary>
    /// The CurrencyType column, numbered as E_StoreCurrency.
    /// </summary>
    public enum Currency
    {
        RED_DIAMOND = 0,
        BLUE_DIAMOND = 3,
        TOTAL_DIAMOND = 4,
    }

    public ItemMallConfig()
    {
    }
    public int Index { get; set; }//序号

    /// <summary>
    /// The numbers are compared against E_ItemMallType values when filtering.
    /// </summary>
    public int StoreType { get; set; }//0为荣誉兑换1为蓝钻 其他的看commondefine

    public int ItemId { get; set; }//道具ID

    public string ItemName { get; set; }//道具名字

    public int Num { get; set; }//数量(一般是1)

    public int CurrencyType { get; set; }//货币类型

    public int UnitPrice { get; set; }//单价（采购时为原价）

    public int Marke { get; set; }//被划掉的原价

    public float Discount { get; set; }// 折扣

    /// <summary>
    /// GetItemMallConfigByBuyType only considers rows where this is 0.
    /// </summary>
    public int BuyType { get; set; }//购买方式，1位是购买2位是赠送

    public int VipLev { get; set; }//vip等级

    public E_StoreSubType subType { get; set; }  //商品子类
    public string subTypeName { get; set; } // 子类名称
    public string subTypeIcon { get; set; } // 子类签
}

public class ItemMallConfigManager
{
    private const string STORE_CONFIG = "itemMall_mobile";

    private List<ItemMallConfig> config;

    /// <summary>
    /// Null until InitCSVConfig runs. After that it has exactly six keys, one per bucketed store
    /// type.
    /// </summary>
    private Dictionary<E_ItemMallType, List<ItemMallConfig>> m_configDict;

    private ItemMallConfigManager()
    {
        config = new List<ItemMallConfig>();
    }

    public List<ItemMallConfig> m_config
    {
        get
        {
            return config;
        }
    }
    
    public Dictionary<E_ItemMallType, List<ItemMallConfig>> m_ConfigDict
    {
        get
        {
            return m_configDict;
        }
    }

    /// <summary>
    /// 根据index获得配置
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public ItemMallConfig GetConfigByIndex(int index)
    {
        // Skips the search when index is greater than the number of rows. For example, with 10
        // rows, index 11 returns null even if some row has Index 11. Otherwise the first row with
        // that Index is returned, or null.
        if (config != null && config.Count >= index)
        {
            return config.Find(x => x.Index == index);            
        }
        return null;
    }

    public List<ItemMallConfig> GetItemMallConfigById(E_ItemMallType type, int id)
    {
        // Returns null for a type that has no bucket. Returns an empty list when the bucket has no
        // row for this item.
        if (m_configDict.ContainsKey(type))
        {
            List<ItemMallConfig> list = new List<ItemMallConfig>();
            for (int i = 0; i < m_configDict[type].Count; i++)
            {
                if (m_configDict[type][i] != null && m_configDict[type][i].ItemId == id)
                {
                    list.Add(m_configDict[type][i]);
                }
            }
            return list;
        }
        return null;
    }
    
    public ItemMallConfig GetItemCfgListByBuyTypeForAutoBuy(int id)
    {
        return GetItemMallConfigByBuyType(id);
    }

    /// <summary>
    /// 根据道具ID获得商城道具配置
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ItemMallConfig GetItemMallConfigByBuyType(int id)
    {
        if (config == null || config.Count == 0)
        {
            return null;
        }

        // Collects only rows with BuyType 0 for this item, in table order.
        List<ItemMallConfig> ps1 = new List<ItemMallConfig>();//拿到所有通过ID统计的发售数据

        foreach (ItemMallConfig i in config)
        {
            if (i.BuyType == 0 && i.ItemId == id)
            {
                ps1.Add(i);
            }
        }
        if (ps1 == null || ps1.Count == 0)
        {
            return null;
        }

        // Red-crystal rows win over blue-crystal rows. For example, if an item has BuyType 0 rows
        // in BlueCrystal and RedCrystal, the RedCrystal row is returned. Rows from any other store
        // type are never returned.
        foreach (ItemMallConfig i in ps1)
        {
            if (i.StoreType == (int)E_ItemMallType.RedCrystal)
            {
                return i;
            }
        }

        foreach (ItemMallConfig i in ps1)
        {
            if (i.StoreType == (int)E_ItemMallType.BlueCrystal)
            {
                return i;
            }
        }

        return null;
    }

    /// <summary>
    /// 根据道具ID获得商城道具配置
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ItemMallConfig GetItemMallConfigByMallType(E_ItemMallType type, int id)
    {
        // Scans the flat list, so it works for any store type. It returns the first match in table
        // order, or null.
        foreach (ItemMallConfig i in config)
        {
            if(i.StoreType == (int)type && i.ItemId == id)
            {
                return i;
            }
        }
        return null;
    }

    public ItemMallConfig[] getItemMallConfigArrayByMallType(E_ItemMallType type)
    {
        List<ItemMallConfig> list = new List<ItemMallConfig>();
        // Scans the flat list rather than the buckets, so store types without a bucket are also
        // found. The result is an empty array when nothing matches.
        foreach (ItemMallConfig i in config)
        {
            if (i.StoreType == (int)type)
            {
                list.Add(i);
            }
        }
        return list.ToArray();
    }

    private static ItemMallConfigManager m_Instance = null;

    public static ItemMallConfigManager Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new ItemMallConfigManager();
            m_Instance.InitCSVConfig();
        }

        return m_Instance;
    }

    /// <summary>
    /// 读取CSV配置表
    /// </summary>
    public void InitCSVConfig()
    {
        // Rows are appended to config in table order. The list is not cleared first.
        SingleContent[] SCS = CSVHelper.ReadConfigFromCSV(STORE_CONFIG,true);
        foreach (SingleContent ent in SCS)
        {
            config.Add(AnalyzeConfig(ent));
        }

        if (m_configDict == null)
        {
            m_configDict = new Dictionary<E_ItemMallType, List<ItemMallConfig>>();
        }

        // 荣誉
        m_configDict[E_ItemMallType.Honor] = config.FindAll(x => x.StoreType == (int)E_ItemMallType.Honor);
        // 红水晶
        m_configDict[E_ItemMallType.RedCrystal] = config.FindAll(x => x.StoreType == (int)E_ItemMallType.RedCrystal);
        // 功勋
        m_configDict[E_ItemMallType.Medal] = config.FindAll(x => x.StoreType == (int)E_ItemMallType.Medal);
        // 蓝水晶
        m_configDict[E_ItemMallType.BlueCrystal] = config.FindAll(x => x.StoreType == (int)E_ItemMallType.BlueCrystal);
        // 超级翅膀
        m_configDict[E_ItemMallType.SuperWing] = config.FindAll(x => x.StoreType == (int)E_ItemMallType.SuperWing);
        // 神印
        m_configDict[E_ItemMallType.SacredSeal] = config.FindAll(x => x.StoreType == (int)E_ItemMallType.SacredSeal);
    }

    /// <summary>
    /// 解析CSV配置表
    /// </summary>
    /// <param name="sc"></param>
    private ItemMallConfig AnalyzeConfig(SingleContent sc)
    {
        ItemMallConfig cfg = new ItemMallConfig();

        if (!string.IsNullOrEmpty(sc["Index"]))
        {
            cfg.Index = int.Parse(sc["Index"]);
        }

        if (!string.IsNullOrEmpty(sc["StoreType"]))
        {
            cfg.StoreType = int.Parse(sc["StoreType"]);
        }

        if (!string.IsNullOrEmpty(sc["ItemId"]))
        {
            cfg.ItemId = int.Parse(sc["ItemId"]);
        }

        if (!string.IsNullOrEmpty(sc["ItemName"]))
        {
            cfg.ItemName = sc["ItemName"];
        }

        if (!string.IsNullOrEmpty(sc["Num"]))
        {
            cfg.Num = int.Parse(sc["Num"]);
        }

        if (!string.IsNullOrEmpty(sc["CurrencyType"]))
        {
            cfg.CurrencyType = int.Parse(sc["CurrencyType"]);
        }

        if (!string.IsNullOrEmpty(sc["UnitPrice"]))
        {
            cfg.UnitPrice = int.Parse(sc["UnitPrice"]);
        }

        // The column is named Mark, and it fills the Marke property.
        if (!string.IsNullOrEmpty(sc["Mark"]))
        {
            cfg.Marke = int.Parse(sc["Mark"]);
        }

        if (!string.IsNullOrEmpty(sc["Discount"]))
        {
            // float.Parse uses the invariant culture, so the decimal separator does not depend on
            // the device locale.
            cfg.Discount = float.Parse(sc["Discount"], System.Globalization.CultureInfo.InvariantCulture);
        }

        if (!string.IsNullOrEmpty(sc["BuyType"]))
        {
            cfg.BuyType = int.Parse(sc["BuyType"]);
        }

        if (!string.IsNullOrEmpty(sc["VipLev"]))
        {
            cfg.VipLev = int.Parse(sc["VipLev"]);
        }

        if (!string.IsNullOrEmpty(sc["subType"])) {
            // The number is cast straight to E_StoreSubType without a range check.
            cfg.subType = (E_StoreSubType)int.Parse(sc["subType"]);
        }

        if (!string.IsNullOrEmpty(sc["subTypeName"])) {
            cfg.subTypeName = sc["subTypeName"];
        }

        if (!string.IsNullOrEmpty(sc["subTypeIcon"])) {
            cfg.subTypeIcon = sc["subTypeIcon"];
        }

        return cfg;
    }
}
