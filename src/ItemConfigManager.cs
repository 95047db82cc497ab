/*
 * Builds one dictionary of item definitions keyed by ID from two tables. The item table is read
 * first and the equipment table second, both through the same ID-keyed store, so an equipment row
 * replaces an item row with the same ID. Each table has its own parser that maps its columns onto
 * the shared ItemConfig shape and fills defaults. Item rows get equip_pos -1, and equipment rows
 * get a level limit of at least 1. Instance loads both tables on first use. The lookup methods
 * then search that dictionary by ID, by class, level and slot, by face name, or by binding.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemConfig
{
    public ItemConfig()
    { 
    }

    public uint id { get; set; }              // 道具ID
    public string name { get; set; }            // 道具名称
    public string icon { get; set; }            //图标名称
    public string icon_atlas { get; set; }      //图标图集
    public string fx { get; set; }              //特效
    public int level { get; set; }              // 道具等级

    public string intro { get; set; }           //道具描述
    public string drop_model { get; set; }      //掉落模型名称
    public string drop_music { get; set; }      //掉落音效
    public string use_music { get; set; }       //使用音效

    public uint type { get; set; }                // 道具大类
    public uint sub_type { get; set; }            // 道具子类
    public bool can_use { get; set; }             // 能否使用
    public bool can_batch { get; set; }            // 能否批量使用
    public uint use_limit_type { get; set; }      // 使用限制: 0 无   1 等级限制
    public uint use_limit_value { get; set; }     // 使用限制值:等级限制就是指最小等级
    public uint effect { get; set; }              // 使用效果: 0 没有   1 加状态   2 增加物品  3.增加经验 4.增加国家经验
    public uint effect_value { get; set; }        // 使用效果为增加状态时是状态ID 使用效果为增加经验时是经验的值
    public uint stack { get; set; }                // 最大叠加数
    public uint use_grid_num { get; set; }        // 占用格仔数
    public uint bind_type { get; set; }           // 绑定类型:0  没有
    public uint destroy_type { get; set; }        // 销毁类型:0 无法销毁
    public uint sell_price { get; set; }          // 出售价格
    public uint crystal_price { get; set; }       // 回购价格

    public string model { get; set; }

    /// <summary>
    /// Equipment rows read this from their own column, with 0 raised to 1. Item rows copy
    /// use_limit_value into it only when use_limit_type is 1.
    /// </summary>
    public uint level_limit { get; set; }      // 等级限制

    public int class_limit { get; set; }      // 职业限制: -1:无职业限制 0-3:职业类型限制

    public uint durability { get; set; }       // 耐久度上限

    public uint binding_type { get; set; }     // 绑定类型

    /// <summary>
    /// 装备位，-1：不可装备
    /// </summary>
    public int equip_pos { get; set; }   // 装备位

    public uint quality { get; set; }          // 品质

    public uint suit_id { get; set; }          // 套装ID

    /// <summary>
    /// 附加属性值ID
    /// </summary>
    public uint attach_attr_set_id { get; set; }              

    /// <summary>
    /// 附加属性等级限制
    /// </summary>
    public uint attach_level { get; set; }                    

    public bool can_stall { get; set; }            // 能否在摊位上出售

    public bool can_cast { get; set; }             // 能否在铸造中作为材料

    public E_PROPERTY core_type { get; set; }      // 核心属性, NONE, ATK , MAX_HP, DEF 

    public uint core_value { get; set; }           // 核心属性数值

    public string avatar_part { get; set; }        //贴图部件

    public uint effectedSkillID { get; set; }      //附魔技能

    public uint effectedSkillVal { get; set; }     //技能附魔值

    public bool is_pick_use { get; set; }        //是否拾取后使用

    /// <summary>
    /// Only the item table fills this. Equipment rows leave it 0.
    /// </summary>
    public int script_par1 { get; set; }                //浮游炮等物品的怪物模型

    /// <summary>
    /// Only the item table fills this, from its FaceName column. Equipment rows leave it null.
    /// </summary>
    public string faceName { get; set; }           // 模型name
}

public class ItemConfigManager
{
    /// <summary>
    /// The item table's type column; the kinds of equipment lie between NONE and BEAD.
    /// </summary>
    public enum E_ITEM_TYPE
    {
        NONE = 0,
        WEAPON = 1,
        ZHUANGBEI = 2,
        SHUXING = 3,
        BEAD = 5,
        MISSION = 6,
    }

    /// <summary>
    /// The item table's sub_type column.
    /// </summary>
    public enum E_ITEM_SUBTYPE
    {
        XIANGLIANG = 1,
        PETCHIP = 2,
        SHUZHI = 3,
    }

    private const string ITEMCONFIG_NAME = "item_mobile";
    private const string EQUIPCONFIG_NAME = "equip_mobile";

    /// <summary>
    /// Shared by both loaders. Because assignment goes through the indexer, the last row read for
    /// an ID wins, and equipment rows are read after item rows.
    /// </summary>
    private Dictionary<uint, ItemConfig> m_CSVConfigs;  //CSV配置表
    private ItemConfigManager()
    { }

    private static ItemConfigManager ms_Instance = null;
    /// <summary>
    /// Creates the manager and loads both tables on first call. Later calls return the same
    /// instance.
    /// </summary>
    public static ItemConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new ItemConfigManager();
            ms_Instance.InitCSVConfig();
        }

        return ms_Instance;
    }

    private void Init()
    {
    }

    //读取CSV配置表
    public void InitCSVConfig()
    {
        InitItemConfig();
        InitEquipConfig();
    }

    public ItemConfig GetItemConfigFromCSV(uint id)
    {
        ItemConfig cfg;
        if (m_CSVConfigs.TryGetValue(id, out cfg))
        {
            return cfg;
        }
        return null;
    }

    /// <summary>
    /// 根据职业，等级，装备位选装备
    /// </summary>
    /// <param name="classLimit"></param>
    /// <param name="level"></param>
    /// <param name="equipPos"></param>
    /// <returns></returns>
    public ItemConfig getItemConfigByJob(int classLimit, int level, int equipPos)
    {
        // Returns whichever match the enumeration reaches first, and Dictionary does not promise
        // an order. Item-table rows carry equip_pos -1 and class_limit 0, so they can match only a
        // query with equipPos -1.
        foreach (ItemConfig cfg in m_CSVConfigs.Values)
        {
            if (cfg.class_limit == classLimit && cfg.level_limit == level && cfg.equip_pos == equipPos)
            {
                return cfg;
            }
        }
        return null;
    }

    /// <summary>
    /// 根据物品id得到modelname
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string getItemFaceNameByJob(uint id)
    {
        ItemConfig cfg;
        if (m_CSVConfigs.TryGetValue(id, out cfg))
        {
            return cfg.faceName;
        }
        return null;
    }

    /// <summary>
    /// 根据物品模型name得到道具
    /// </summary>
    /// <param name="face"></param>
    /// <returns></returns>
    public ItemConfig getItemConfigByFace(string face)
    {
        // Uses ordinal string equality. A null face matches the first entry whose faceName was
        // never set, such as an equipment row.
        foreach (ItemConfig cfg in m_CSVConfigs.Values)
        {
            if (cfg.faceName == face)
            {
                return cfg;
            }
        }
        return null;
    }
    
    /// <summary>
    /// 获取所有不绑定的物品
    /// </summary>
    /// <returns></returns>
    public List<ItemConfig> GetUnBindItem()
    {
        List<ItemConfig> result = new List<ItemConfig>();
        foreach (ItemConfig cfg in m_CSVConfigs.Values)
        {
            // Only the item table sets bind_type. Equipment rows fill binding_type instead and
            // leave bind_type at 0, so every equipment entry is included here.
            if (cfg.bind_type == 0)
            {
                result.Add(cfg);
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the live dictionary rather than a copy, so changes made through it are seen by every
    /// lookup.
    /// </summary>
    public Dictionary<uint, ItemConfig> GetCSVConfigs()
    {
        return m_CSVConfigs;
    }

    private void InitItemConfig()
    {
        if (m_CSVConfigs == null)
        {
            m_CSVConfigs = new Dictionary<uint, ItemConfig>();
        }
        SingleContent[] SCS = CSVHelper.ReadConfigFromCSV(ITEMCONFIG_NAME, true);
        foreach (SingleContent ent in SCS)
        {
            // The ID is parsed outside the try block. An empty or non-numeric ID stops the whole
            // load instead of skipping that row.
            uint icon_id = uint.Parse(ent["ID"]);
            try
            {
                // If any other cell fails to parse, the error is logged with the row's ID and only
                // that row is skipped.
                m_CSVConfigs[icon_id] = AnalyzeItemConfig(ent);
            }
            catch(Exception ex)
            {
                if (Logger.ms_bEnabled)
                {
                    Logger.LogException(ex);
                }
                Logger.LogError("id " + icon_id, null);
            }
        }
    }

    private void InitEquipConfig()
    {
        if (m_CSVConfigs == null)
        {
            m_CSVConfigs = new Dictionary<uint, ItemConfig>();
        }

        SingleContent[] SCS = null;
        SCS = CSVHelper.ReadConfigFromCSV(EQUIPCONFIG_NAME, true);

        foreach (SingleContent ent in SCS)
        {
            uint icon_id = uint.Parse(ent["ID"]);
            // There is no per-row error handling here. Any parse failure stops loading the rest of
            // the equipment table.
            m_CSVConfigs[icon_id] = AnalyzeEquipConfig(ent);
        }
    }

    private ItemConfig AnalyzeItemConfig(SingleContent sc)
    {
        ItemConfig cfg = new ItemConfig();

        if (!string.IsNullOrEmpty(sc["ID"]))
        {
            cfg.id = uint.Parse(sc["ID"]);
        }
        if (!string.IsNullOrEmpty(sc["name"]))
        {
            cfg.name = sc["name"];
        }
        if (!string.IsNullOrEmpty(sc["icon_atlas"]))
        {
            cfg.icon_atlas = sc["icon_atlas"];
        }
        if (!string.IsNullOrEmpty(sc["icon"]))
        {
            cfg.icon = sc["icon"];
        }
        if (!string.IsNullOrEmpty(sc["fx"]))
        {
            cfg.fx = sc["fx"];
        }

        if (!string.IsNullOrEmpty(sc["drop_model"]))
        {
            cfg.drop_model = sc["drop_model"];
        }

        if (!string.IsNullOrEmpty(sc["drop_music"]))
        {
            cfg.drop_music = sc["drop_music"];
        }

        if (!string.IsNullOrEmpty(sc["use_music"]))
        {
            cfg.use_music = sc["use_music"];
        }
                
        if (!string.IsNullOrEmpty(sc["type"]))
        {
            cfg.type = uint.Parse(sc["type"]);
        }

        if (!string.IsNullOrEmpty(sc["sub_type"]))
        {
            cfg.sub_type = uint.Parse(sc["sub_type"]);
        }

        if (!string.IsNullOrEmpty(sc["can_use"]))
        {
            // Only the value 1 counts as true. For example, 2 gives false.
            cfg.can_use = int.Parse(sc["can_use"]) == 1 ? true : false;
        }

        if (!string.IsNullOrEmpty(sc["can_batch"]))
        {
            cfg.can_batch = int.Parse(sc["can_batch"]) == 1 ? true : false;
        }

        if (!string.IsNullOrEmpty(sc["use_limit_type"]))
        {
            cfg.use_limit_type = uint.Parse(sc["use_limit_type"]);
        }

        if (!string.IsNullOrEmpty(sc["use_limit_value"]))
        {
            cfg.use_limit_value = uint.Parse(sc["use_limit_value"]);
        }

        if (!string.IsNullOrEmpty(sc["effect"]))
        {
            cfg.effect = uint.Parse(sc["effect"]);
        }

        if (!string.IsNullOrEmpty(sc["effect_value"]))
        {
            cfg.effect_value = uint.Parse(sc["effect_value"]);
        }

        // The table column is max_superposition, and it fills stack.
        if (!string.IsNullOrEmpty(sc["max_superposition"]))//max_superposition
        {
            cfg.stack = uint.Parse(sc["max_superposition"]);
        }

        if (!string.IsNullOrEmpty(sc["use_grid_num"]))
        {
            cfg.use_grid_num = uint.Parse(sc["use_grid_num"]);
        }

        if (!string.IsNullOrEmpty(sc["bind_type"]))
        {
            cfg.bind_type = uint.Parse(sc["bind_type"]);
        }

        if (!string.IsNullOrEmpty(sc["destroy_type"]))
        {
            cfg.destroy_type = uint.Parse(sc["destroy_type"]);
        }

        if (!string.IsNullOrEmpty(sc["sell_price"]))
        {
            cfg.sell_price = uint.Parse(sc["sell_price"]);
        }
        if (!string.IsNullOrEmpty(sc["crystal_price"]))
        {
            cfg.crystal_price = uint.Parse(sc["crystal_price"]);
        }
        
        // The description comes from the Item_Explain column.
        if (!string.IsNullOrEmpty(sc["Item_Explain"]))
        {
            cfg.intro = sc["Item_Explain"];
        }

        if(!string.IsNullOrEmpty(sc["is_pick_use"]))
        {
            cfg.is_pick_use = int.Parse(sc["is_pick_use"])>0;
        }

        if (!string.IsNullOrEmpty(sc["script_par1"]))
        {
            cfg.script_par1 = int.Parse(sc["script_par1"]);
        }

        if(!string.IsNullOrEmpty(sc["quality"]))
        {
            cfg.quality = uint.Parse(sc["quality"]);
        }

        if (!string.IsNullOrEmpty(sc["FaceName"]))//faceName
        {
            cfg.faceName = sc["FaceName"];
        }

        if (!string.IsNullOrEmpty(sc["level"]))
        {
            cfg.level = int.Parse(sc["level"]);
        }

        // With use_limit_type 1 and use_limit_value 30, level_limit becomes 30. Other limit types
        // leave level_limit at 0.
        if (cfg.use_limit_type == 1)
        {
            cfg.level_limit = cfg.use_limit_value;
        }

        // Item rows are never equippable, whatever their columns say.
        cfg.equip_pos = -1;

        return cfg;
    }

    private ItemConfig AnalyzeEquipConfig(SingleContent sc)
    {
        ItemConfig cfg = new ItemConfig();

        if (!string.IsNullOrEmpty(sc["ID"]))
        {
            cfg.id = uint.Parse(sc["ID"]);
        }
        
        if (!string.IsNullOrEmpty(sc["name"]))
        {
            cfg.name = sc["name"];
        }

        if (!string.IsNullOrEmpty(sc["model"]))
        {
            cfg.model = sc["model"];
        }

        if (!string.IsNullOrEmpty(sc["icon_atlas"]))
        {
            cfg.icon_atlas = sc["icon_atlas"];
        }

        if (!string.IsNullOrEmpty(sc["icon"]))
        {
            cfg.icon = sc["icon"];
        }

        if (!string.IsNullOrEmpty(sc["drop_model"]))
        {
            cfg.drop_model = sc["drop_model"];
        }

        if (!string.IsNullOrEmpty(sc["level_limit"]))
        {
            cfg.level_limit = uint.Parse(sc["level_limit"]);
        }
        // A missing or zero level limit becomes 1.
        if (cfg.level_limit == 0)
        {
            cfg.level_limit = 1;
        }

        if (!string.IsNullOrEmpty(sc["class_limit"]))
        {
            cfg.class_limit = int.Parse(sc["class_limit"]);
        }

        if (!string.IsNullOrEmpty(sc["destroy_type"]))
        {
            cfg.destroy_type = uint.Parse(sc["destroy_type"]);
        }

        // This table spells the column used_grid_num, and it fills the same use_grid_num field as
        // the item table.
        if (!string.IsNullOrEmpty(sc["used_grid_num"]))
        {
            cfg.use_grid_num = uint.Parse(sc["used_grid_num"]);
        }

        if (!string.IsNullOrEmpty(sc["durability"]))
        {
            cfg.durability = uint.Parse(sc["durability"]);
        }
        
        if (!string.IsNullOrEmpty(sc["binding_type"]))
        {
            cfg.binding_type = uint.Parse(sc["binding_type"]);
        }

        if (!string.IsNullOrEmpty(sc["equip_pos"]))
        {
            cfg.equip_pos = int.Parse(sc["equip_pos"]);
        }

        if (!string.IsNullOrEmpty(sc["quality"]))
        {
            cfg.quality = uint.Parse(sc["quality"]);
        }

        if (!string.IsNullOrEmpty(sc["type"]))
        {
            cfg.type = uint.Parse(sc["type"]);
        }

        if (!string.IsNullOrEmpty(sc["sub_type"]))
        {
            cfg.sub_type = uint.Parse(sc["sub_type"]);
        }

        if (!string.IsNullOrEmpty(sc["suit_id"]))
        {
            cfg.suit_id = uint.Parse(sc["suit_id"]);
        }

        if (!string.IsNullOrEmpty(sc["attach_attr_set_id"]))
        {
            cfg.attach_attr_set_id = uint.Parse(sc["attach_attr_set_id"]);
        }

        // The column is spelled attar_level, and it fills attach_level.
        if (!string.IsNullOrEmpty(sc["attar_level"]))
        {
            cfg.attach_level = uint.Parse(sc["attar_level"]);
        }

        if (!string.IsNullOrEmpty(sc["sell_price"]))
        {
            cfg.sell_price = uint.Parse(sc["sell_price"]);
        }
        if (!string.IsNullOrEmpty(sc["can_stall"]))
        {
            cfg.can_stall = int.Parse(sc["can_stall"]) == 1 ? true : false;
        }

        if (!string.IsNullOrEmpty(sc["can_cast"]))
        {
            cfg.can_cast = int.Parse(sc["can_cast"]) == 1 ? true : false;
        }
        if (!string.IsNullOrEmpty(sc["core_type"]))
        {
            uint type = uint.Parse(sc["core_type"]);
            // The raw number is mapped through transferCoreType. If the cell is empty, core_type
            // keeps its default.
            cfg.core_type = transferCoreType(type);
        }

        if (!string.IsNullOrEmpty(sc["core_value"]))
        {
            cfg.core_value = uint.Parse(sc["core_value"]);
        }

        // The model column is read a second time here, so avatar_part holds the same value as
        // model.
        if (!string.IsNullOrEmpty(sc["model"]))//贴图部件
        {
            cfg.avatar_part = sc["model"];
        }

        //附魔技能
        if(!string.IsNullOrEmpty(sc["effectedSkillID"]))
        {
            cfg.effectedSkillID =  uint.Parse(sc["effectedSkillID"]);
        }

        if(!string.IsNullOrEmpty(sc["effectedSkillVal"]))
        {
            cfg.effectedSkillVal = uint.Parse(sc["effectedSkillVal"]);
        }

        cfg.is_pick_use = false;
        if (!string.IsNullOrEmpty(sc["is_pick_use"]))
        {
            cfg.is_pick_use = int.Parse(sc["is_pick_use"])>0;
        }

        // Equipment rows always get an empty description instead of null.
        cfg.intro = string.Empty;

        return cfg;
    }

    /// <summary>
    /// 核心类型转换
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private E_PROPERTY transferCoreType(uint type)
    {
        // Maps 1 to ATK, 2 to DEF and 3 to MAX_HP. Every other value, including 0, gives NONE.
        switch(type)
        {
            case 1://攻击力
                {
                    return E_PROPERTY.ATK;
                }
            case 2://防御力
                {
                    return E_PROPERTY.DEF;
                }
            case 3: //气血上限
                {
                    return E_PROPERTY.MAX_HP;
                }
            default:
                {
                    return E_PROPERTY.NONE;
                }
        }
    }
}
