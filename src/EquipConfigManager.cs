/*
 * Reads eight CSV tables into memory the first time Instance is called, then answers lookups
 * against them. Each Analyze method turns one row into a config object and fills only the columns
 * whose cell is not blank, so a blank cell leaves that field as the config class starts it. Suit,
 * hole and stone composition rows go into dictionaries, where a later row with the same key
 * replaces an earlier one. The other tables stay as lists in file order and are scanned linearly,
 * and the first match wins. GetEquipCastDataByJob also asks ItemConfigManager for each casting
 * row's item to filter the rows by job.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Loads the equipment side tables once: attached attribute sets, strengthening, suits, holes,
/// decomposition, stone composition, casting and rerolling (baptize).
/// </summary>
public class EquipConfigManager
{
    /// <summary>
    /// Table names handed to CSVHelper.ReadConfigFromCSV; each table is read exactly once, inside
    /// InitCSVConfig.
    /// </summary>
    private const string ATTACH_ATTR_PATH = "EquipAttachAttrSet_mobile";
    private const string LEVELUP_PATH = "EquipLevelup_mobile";
    private const string SUIT_PATH = "Suit_mobile";
    private const string HOLE_PATH = "EquipHole_mobile";
    private const string DECOMPOSE_PATH = "EquipDecompose_mobile";
    private const string STONE_COMPOSITE_PATH = "StoneComposite_mobile";
    private const string CAST_PATH = "EquipCast_mobile";
    private const string BAPTIZE_PATH = "EquipBaptize_mobile";

    /// <summary>
    /// Assigned only in Instance and never cleared here, so the tables are loaded at most once per
    /// run.
    /// </summary>
    private static EquipConfigManager ms_Instance;

    public static EquipConfigManager Instance()
    {
        // The first call both constructs the manager and loads every table, so the loading cost
        // and any parse exception from a bad row surface on that call.
        if (ms_Instance == null)
        {
            ms_Instance = new EquipConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    /// <summary>
    /// Tables looked up by several columns are lists searched in file order; tables with a single
    /// key are dictionaries.
    /// </summary>
    private List<EquipAttachAttrSetConfig> m_AttachAttrConfigs = new List<EquipAttachAttrSetConfig>();
    private List<EquipLevelupConfig> m_LevelupConfigs = new List<EquipLevelupConfig>();
    private Dictionary<uint, SuitConfig> m_SuitConfigs = new Dictionary<uint, SuitConfig>();
    private Dictionary<uint, EquipHoleConfig> m_HoleConfigs = new Dictionary<uint, EquipHoleConfig>();
    private List<EquipDecomposeConfig> m_DecomposeConfigs = new List<EquipDecomposeConfig>();
    private Dictionary<uint, StoneCompositeConfig> m_StoneCompositeConfigs = new Dictionary<uint, StoneCompositeConfig>();
    private List<EquipCastConfig> m_CastConfigs = new List<EquipCastConfig>();
    private List<EquipBaptizeConfig> m_BaptizeConfigs = new List<EquipBaptizeConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(ATTACH_ATTR_PATH, true))
        {
            m_AttachAttrConfigs.Add(AnalyzeEquipAttachAttrSetConfig(sc));
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(LEVELUP_PATH, true))
        {
            m_LevelupConfigs.Add(AnalyzeEquipLevelupConfig(sc));
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(SUIT_PATH, true))
        {
            SuitConfig cfg = AnalyzeSuitConfig(sc);
            // Indexer assignment rather than Add, so a duplicate suit id does not throw: the row
            // read last replaces the earlier one.
            m_SuitConfigs[cfg.id] = cfg;
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(HOLE_PATH, true))
        {
            EquipHoleConfig cfg = AnalyzeEquipHoleConfig(sc);
            // Same rule as suits: the last row with a given hole id wins.
            m_HoleConfigs[cfg.id] = cfg;
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(DECOMPOSE_PATH, true))
        {
            m_DecomposeConfigs.Add(AnalyzeEquipDecomposeConfig(sc));
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(STONE_COMPOSITE_PATH, true))
        {
            StoneCompositeConfig cfg = AnalyzeStoneCompositeConfig(sc);
            // Keyed by the source stone, so each low stone has at most one composition; a repeated
            // low_stone_id keeps the last row read.
            m_StoneCompositeConfigs[cfg.low_stone_id] = cfg;
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CAST_PATH, true))
        {
            m_CastConfigs.Add(AnalyzeEquipCastConfig(sc));
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(BAPTIZE_PATH, true))
        {
            m_BaptizeConfigs.Add(AnalyzeEquipBaptizeConfig(sc));
        }
    }

    /// <summary>
    /// Every cell is checked with IsNullOrEmpty before parsing, so a blank cell is skipped. A
    /// non-blank cell that is not a number throws FormatException, and a negative number in a uint
    /// column such as "-1" throws OverflowException.
    /// </summary>
    private static EquipAttachAttrSetConfig AnalyzeEquipAttachAttrSetConfig(SingleContent sc)
    {
        EquipAttachAttrSetConfig cfg = new EquipAttachAttrSetConfig();
        if (!string.IsNullOrEmpty(sc["setID"])) cfg.setID = uint.Parse(sc["setID"]);
        if (!string.IsNullOrEmpty(sc["id"])) cfg.id = uint.Parse(sc["id"]);
        if (!string.IsNullOrEmpty(sc["name"])) cfg.name = sc["name"];
        if (!string.IsNullOrEmpty(sc["quality"])) cfg.quality = uint.Parse(sc["quality"]);
        // Enum.Parse with ignoreCase true accepts a member name in any letter case or a number
        // string. A number that names no member still parses, so "9999" gives (E_PROPERTY)9999
        // without error.
        if (!string.IsNullOrEmpty(sc["type"])) cfg.type = (E_PROPERTY)Enum.Parse(typeof(E_PROPERTY), sc["type"], true);
        if (!string.IsNullOrEmpty(sc["init_min"])) cfg.init_min = uint.Parse(sc["init_min"]);
        if (!string.IsNullOrEmpty(sc["init_max"])) cfg.init_max = uint.Parse(sc["init_max"]);
        if (!string.IsNullOrEmpty(sc["probability"])) cfg.probability = uint.Parse(sc["probability"]);
        if (!string.IsNullOrEmpty(sc["upper_limit"])) cfg.upper_limit = uint.Parse(sc["upper_limit"]);
        if (!string.IsNullOrEmpty(sc["add_upper_limit"])) cfg.add_upper_limit = uint.Parse(sc["add_upper_limit"]);
        // The four refine columns are parsed as int, so unlike the uint columns they may hold
        // negative values.
        if (!string.IsNullOrEmpty(sc["gold_refine_add_min"])) cfg.gold_refine_add_min = int.Parse(sc["gold_refine_add_min"]);
        if (!string.IsNullOrEmpty(sc["gold_refine_add_max"])) cfg.gold_refine_add_max = int.Parse(sc["gold_refine_add_max"]);
        if (!string.IsNullOrEmpty(sc["crystal_refine_add_min"])) cfg.crystal_refine_add_min = int.Parse(sc["crystal_refine_add_min"]);
        if (!string.IsNullOrEmpty(sc["crystal_refine_add_max"])) cfg.crystal_refine_add_max = int.Parse(sc["crystal_refine_add_max"]);
        return cfg;
    }

    private static EquipLevelupConfig AnalyzeEquipLevelupConfig(SingleContent sc)
    {
        EquipLevelupConfig cfg = new EquipLevelupConfig();
        if (!string.IsNullOrEmpty(sc["quality"])) cfg.quality = uint.Parse(sc["quality"]);
        if (!string.IsNullOrEmpty(sc["type"])) cfg.type = uint.Parse(sc["type"]);
        if (!string.IsNullOrEmpty(sc["sub_type"])) cfg.sub_type = uint.Parse(sc["sub_type"]);
        if (!string.IsNullOrEmpty(sc["equip_level"])) cfg.equip_level = uint.Parse(sc["equip_level"]);
        if (!string.IsNullOrEmpty(sc["current_level"])) cfg.current_level = uint.Parse(sc["current_level"]);
        if (!string.IsNullOrEmpty(sc["success_level"])) cfg.success_level = uint.Parse(sc["success_level"]);
        if (!string.IsNullOrEmpty(sc["fail_level"])) cfg.fail_level = uint.Parse(sc["fail_level"]);
        if (!string.IsNullOrEmpty(sc["bless_cost"])) cfg.bless_cost = uint.Parse(sc["bless_cost"]);
        if (!string.IsNullOrEmpty(sc["soul_cost"])) cfg.soul_cost = uint.Parse(sc["soul_cost"]);
        if (!string.IsNullOrEmpty(sc["init_prab"])) cfg.init_prab = uint.Parse(sc["init_prab"]);
        if (!string.IsNullOrEmpty(sc["prab_upper_limit"])) cfg.prab_upper_limit = uint.Parse(sc["prab_upper_limit"]);
        if (!string.IsNullOrEmpty(sc["gold_fixed_cost"])) cfg.gold_fixed_cost = uint.Parse(sc["gold_fixed_cost"]);
        if (!string.IsNullOrEmpty(sc["gold_cost"])) cfg.gold_cost = uint.Parse(sc["gold_cost"]);
        if (!string.IsNullOrEmpty(sc["crystal_cost"])) cfg.crystal_cost = uint.Parse(sc["crystal_cost"]);
        if (!string.IsNullOrEmpty(sc["level_down_protected_gold_cost"])) cfg.level_down_protected_gold_cost = uint.Parse(sc["level_down_protected_gold_cost"]);
        if (!string.IsNullOrEmpty(sc["level_down_protected_crystal_cost"])) cfg.level_down_protected_crystal_cost = uint.Parse(sc["level_down_protected_crystal_cost"]);
        if (!string.IsNullOrEmpty(sc["level_down_protected_item_num"])) cfg.level_down_protected_item_num = uint.Parse(sc["level_down_protected_item_num"]);
        if (!string.IsNullOrEmpty(sc["level_down_protected_item_type"])) cfg.level_down_protected_item_type = uint.Parse(sc["level_down_protected_item_type"]);
        if (!string.IsNullOrEmpty(sc["fx"])) cfg.fx = sc["fx"];
        // The invariant culture makes the dot the decimal separator whatever the device locale, so
        // "1.5" always reads as 1.5.
        if (!string.IsNullOrEmpty(sc["base_attr_add"])) cfg.base_attr_add = float.Parse(sc["base_attr_add"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["vip1_percent_add"])) cfg.vip1_percent_add = uint.Parse(sc["vip1_percent_add"]);
        if (!string.IsNullOrEmpty(sc["vip2_percent_add"])) cfg.vip2_percent_add = uint.Parse(sc["vip2_percent_add"]);
        if (!string.IsNullOrEmpty(sc["vip3_percent_add"])) cfg.vip3_percent_add = uint.Parse(sc["vip3_percent_add"]);
        return cfg;
    }

    private static SuitConfig AnalyzeSuitConfig(SingleContent sc)
    {
        SuitConfig cfg = new SuitConfig();
        if (!string.IsNullOrEmpty(sc["id"])) cfg.id = uint.Parse(sc["id"]);
        if (!string.IsNullOrEmpty(sc["name"])) cfg.name = sc["name"];
        // The CSVHelper calls turn the cell into an int array, and each int is then cast to uint.
        // In the default unchecked context a negative entry wraps, so -1 becomes 4294967295.
        if (!string.IsNullOrEmpty(sc["partList"])) cfg.partList = Array.ConvertAll(CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["partList"])), v => (uint)v);
        if (!string.IsNullOrEmpty(sc["attrSetList"])) cfg.attrSetList = Array.ConvertAll(CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["attrSetList"])), v => (uint)v);
        if (!string.IsNullOrEmpty(sc["attrIdList"])) cfg.attrIdList = Array.ConvertAll(CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["attrIdList"])), v => (uint)v);
        return cfg;
    }

    private static EquipHoleConfig AnalyzeEquipHoleConfig(SingleContent sc)
    {
        EquipHoleConfig cfg = new EquipHoleConfig();
        if (!string.IsNullOrEmpty(sc["id"])) cfg.id = uint.Parse(sc["id"]);
        if (!string.IsNullOrEmpty(sc["maxHole"])) cfg.maxHole = uint.Parse(sc["maxHole"]);
        if (!string.IsNullOrEmpty(sc["default_hole"])) cfg.default_hole = uint.Parse(sc["default_hole"]);
        if (!string.IsNullOrEmpty(sc["holeCostGoldList"])) cfg.holeCostGoldList = Array.ConvertAll(CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["holeCostGoldList"])), v => (uint)v);
        if (!string.IsNullOrEmpty(sc["holeCostItemList"])) cfg.holeCostItemList = Array.ConvertAll(CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["holeCostItemList"])), v => (uint)v);
        if (!string.IsNullOrEmpty(sc["holeStoneTypeList"])) cfg.holeStoneTypeList = Array.ConvertAll(CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["holeStoneTypeList"])), v => (uint)v);
        return cfg;
    }

    private static EquipDecomposeConfig AnalyzeEquipDecomposeConfig(SingleContent sc)
    {
        EquipDecomposeConfig cfg = new EquipDecomposeConfig();
        if (!string.IsNullOrEmpty(sc["quality"])) cfg.quality = uint.Parse(sc["quality"]);
        if (!string.IsNullOrEmpty(sc["num"])) cfg.num = uint.Parse(sc["num"]);
        if (!string.IsNullOrEmpty(sc["level"])) cfg.level = uint.Parse(sc["level"]);
        return cfg;
    }

    private static StoneCompositeConfig AnalyzeStoneCompositeConfig(SingleContent sc)
    {
        StoneCompositeConfig cfg = new StoneCompositeConfig();
        if (!string.IsNullOrEmpty(sc["low_stone_id"])) cfg.low_stone_id = uint.Parse(sc["low_stone_id"]);
        if (!string.IsNullOrEmpty(sc["low_stone_num"])) cfg.low_stone_num = uint.Parse(sc["low_stone_num"]);
        if (!string.IsNullOrEmpty(sc["high_stone_id"])) cfg.high_stone_id = uint.Parse(sc["high_stone_id"]);
        if (!string.IsNullOrEmpty(sc["gold_fixed_cost"])) cfg.gold_fixed_cost = uint.Parse(sc["gold_fixed_cost"]);
        return cfg;
    }

    private static EquipCastConfig AnalyzeEquipCastConfig(SingleContent sc)
    {
        EquipCastConfig cfg = new EquipCastConfig();
        if (!string.IsNullOrEmpty(sc["type"])) cfg.type = uint.Parse(sc["type"]);
        // ID is an item id: GetEquipCastDataByJob looks it up in ItemConfigManager to learn which
        // job may wear the equipment.
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = uint.Parse(sc["ID"]);
        if (!string.IsNullOrEmpty(sc["enchantlvl"])) cfg.enchantlvl = uint.Parse(sc["enchantlvl"]);
        if (!string.IsNullOrEmpty(sc["fragment1"])) cfg.fragment1 = uint.Parse(sc["fragment1"]);
        if (!string.IsNullOrEmpty(sc["num1"])) cfg.num1 = uint.Parse(sc["num1"]);
        if (!string.IsNullOrEmpty(sc["fragment2"])) cfg.fragment2 = uint.Parse(sc["fragment2"]);
        if (!string.IsNullOrEmpty(sc["num2"])) cfg.num2 = uint.Parse(sc["num2"]);
        if (!string.IsNullOrEmpty(sc["goldnum"])) cfg.goldnum = uint.Parse(sc["goldnum"]);
        if (!string.IsNullOrEmpty(sc["newID"])) cfg.newID = uint.Parse(sc["newID"]);
        return cfg;
    }

    private static EquipBaptizeConfig AnalyzeEquipBaptizeConfig(SingleContent sc)
    {
        EquipBaptizeConfig cfg = new EquipBaptizeConfig();
        if (!string.IsNullOrEmpty(sc["quality"])) cfg.quality = uint.Parse(sc["quality"]);
        if (!string.IsNullOrEmpty(sc["level"])) cfg.level = uint.Parse(sc["level"]);
        if (!string.IsNullOrEmpty(sc["cost_stive"])) cfg.cost_stive = uint.Parse(sc["cost_stive"]);
        if (!string.IsNullOrEmpty(sc["cost_crystal"])) cfg.cost_crystal = uint.Parse(sc["cost_crystal"]);
        if (!string.IsNullOrEmpty(sc["cost_gold"])) cfg.cost_gold = uint.Parse(sc["cost_gold"]);
        if (!string.IsNullOrEmpty(sc["cost_crystal_lock_1"])) cfg.cost_crystal_lock_1 = uint.Parse(sc["cost_crystal_lock_1"]);
        if (!string.IsNullOrEmpty(sc["cost_crystal_lock_2"])) cfg.cost_crystal_lock_2 = uint.Parse(sc["cost_crystal_lock_2"]);
        if (!string.IsNullOrEmpty(sc["cost_crystal_lock_3"])) cfg.cost_crystal_lock_3 = uint.Parse(sc["cost_crystal_lock_3"]);
        if (!string.IsNullOrEmpty(sc["cost_crystal_lock_4"])) cfg.cost_crystal_lock_4 = uint.Parse(sc["cost_crystal_lock_4"]);
        if (!string.IsNullOrEmpty(sc["lock2_viplevel_require"])) cfg.lock2_viplevel_require = uint.Parse(sc["lock2_viplevel_require"]);
        return cfg;
    }

    /// <summary>
    /// The reroll (baptize) costs of an equipment of that quality and equipment level, or null.
    /// </summary>
    public EquipBaptizeConfig GetEquipBaptizeConfigFromCSV(uint uiQuality, uint uiLevel)
    {
        // List.Find returns the first row with both matching quality and level, or the type's
        // default when none matches.
        return m_BaptizeConfigs.Find(c => c.quality == uiQuality && c.level == uiLevel);
    }

    /// <summary>
    /// The attribute with that id in that attribute set, or null.
    /// </summary>
    public EquipAttachAttrSetConfig GetAttachAttrConfigFromCSV(uint uiSetID, uint uiID)
    {
        // Linear scan in file order; if two rows share both setID and id, the later row is never
        // returned.
        foreach (EquipAttachAttrSetConfig cfg in m_AttachAttrConfigs)
        {
            if (cfg.setID == uiSetID && cfg.id == uiID)
            {
                return cfg;
            }
        }
        return null;
    }

    /// <summary>
    /// An attached attribute's type is the number of the property it adds.
    /// </summary>
    public E_PROPERTY changeAttachAttrTypeToProp(uint uiType)
    {
        // A plain cast with no range check, so a type number that names no property still gives an
        // E_PROPERTY value.
        return (E_PROPERTY)uiType;
    }

    /// <summary>
    /// The strengthening step of an equipment of that quality and level limit at its current
    /// strengthening level, or null.
    /// </summary>
    public EquipLevelupConfig getLevelupConfig(uint uiQuality, uint uiEquipLevel, uint uiCurrentLevel)
    {
        // Only quality, equip_level and current_level are compared; type and sub_type are not, so
        // of rows differing only in those the first in file order wins.
        foreach (EquipLevelupConfig cfg in m_LevelupConfigs)
        {
            if (cfg.quality == uiQuality && cfg.equip_level == uiEquipLevel && cfg.current_level == uiCurrentLevel)
            {
                return cfg;
            }
        }
        return null;
    }

    public SuitConfig GetSuitConfigFromCSV(uint uiID)
    {
        SuitConfig cfg;
        // TryGetValue leaves cfg at its default for an unknown id, so a miss returns that default
        // instead of throwing KeyNotFoundException.
        m_SuitConfigs.TryGetValue(uiID, out cfg);
        return cfg;
    }

    public EquipHoleConfig GetEquipHoleConfigFromCSV(uint uiID)
    {
        EquipHoleConfig cfg;
        // An unknown hole id likewise returns the default value rather than throwing.
        m_HoleConfigs.TryGetValue(uiID, out cfg);
        return cfg;
    }

    /// <summary>
    /// The decomposition of an equipment of that quality at that level, or null.
    /// </summary>
    public EquipDecomposeConfig GetEquipDecomposeConfigFromCSV(uint uiQuality, uint uiLevel)
    {
        // The first row in file order with both matching quality and level wins.
        foreach (EquipDecomposeConfig cfg in m_DecomposeConfigs)
        {
            if (cfg.quality == uiQuality && cfg.level == uiLevel)
            {
                return cfg;
            }
        }
        return null;
    }

    /// <summary>
    /// The composition that starts from that stone, or null.
    /// </summary>
    public StoneCompositeConfig GetStoneCompositeConfigFromCSV(uint uiLowStoneID)
    {
        StoneCompositeConfig cfg;
        // A miss returns the default value; a hit is the row read last for that low stone.
        m_StoneCompositeConfigs.TryGetValue(uiLowStoneID, out cfg);
        return cfg;
    }

    /// <summary>
    /// The casting rows whose equipment the job may wear, in table order (the type column is the
    /// kind of equipment: 1 ring, 2 weapon, 3 defence; EquipCastManager sorts by it).
    /// </summary>
    public List<EquipCastConfig> GetEquipCastDataByJob(int iJob)
    {
        // Builds a new list on every call, so callers may change it without touching
        // m_CastConfigs.
        List<EquipCastConfig> list = new List<EquipCastConfig>();
        foreach (EquipCastConfig cfg in m_CastConfigs)
        {
            // Costs one item lookup per casting row; a row whose ID is not in the item table is
            // dropped.
            ItemConfig item = ItemConfigManager.Instance().GetItemConfigFromCSV(cfg.ID);
            // A negative class_limit passes for every job; otherwise it must equal iJob. For
            // example, class_limit -1 is kept for any job, while class_limit 2 is kept only when
            // iJob is 2.
            if (item != null && (item.class_limit < 0 || item.class_limit == iJob))
            {
                list.Add(cfg);
            }
        }
        return list;
    }
}
