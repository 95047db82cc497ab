/*
 * Loads four pet tables on the first Instance() call: pet rows by id, evolution rows as a list,
 * and soul-composite and soul-draw rows by id. While the pet table loads, the distinct group ids
 * are counted into MAX_PET_GROUP. Each parser turns a CSV row into its config. Empty cells leave
 * defaults, floats use the invariant culture, and list cells go through CSVHelper into arrays or
 * Vector4 colours. Id getters return the TryGetValue default for unknown keys, and the evolution
 * getter scans the list for a matching group and level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the pet tables once: pets, evolutions, soul composition and soul draw.
/// </summary>
public class PetConfigManager
{
    private const string PET_PATH = "Pet_mobile";
    private const string EVOLUTION_PATH = "PetEvolution_mobile";
    private const string SOUL_COMPOSITE_PATH = "PetSoulComposite_mobile";
    private const string SOUL_DRAW_PATH = "PetSoulDraw_mobile";

    /// <summary>
    /// Set on the first Instance() call and reused afterwards.
    /// </summary>
    private static PetConfigManager ms_Instance;

    public static PetConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new PetConfigManager();
            // If a row throws while parsing, the instance stays assigned with only the tables and
            // rows read before the failure, and it is never reloaded.
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    /// <summary>
    /// Keyed by id. A later row with the same id replaces the earlier one.
    /// </summary>
    private Dictionary<uint, PetConfig> m_PetConfigs = new Dictionary<uint, PetConfig>();
    /// <summary>
    /// Kept as a list because rows are identified by a group and level pair, which
    /// getEvolutionConfig matches by scanning.
    /// </summary>
    private List<PetEvolutionConfig> m_EvolutionConfigs = new List<PetEvolutionConfig>();
    private Dictionary<uint, PetSoulCompositeConfig> m_SoulCompositeConfigs = new Dictionary<uint, PetSoulCompositeConfig>();
    private Dictionary<uint, PetSoulDrawConfig> m_SoulDrawConfigs = new Dictionary<uint, PetSoulDrawConfig>();

    /// <summary>
    /// The number of pet groups in the pet table.
    /// </summary>
    public uint MAX_PET_GROUP
    {
        get;
        private set;
    }

    private void InitCSVConfig()
    {
        // A set, so a group counts once however many level rows it has.
        HashSet<uint> groups = new HashSet<uint>();
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(PET_PATH, true))
        {
            PetConfig cfg = AnalyzePetConfig(sc);
            // A duplicate id replaces the stored row, but the group of the replaced row stays in
            // the count.
            m_PetConfigs[cfg.id] = cfg;
            groups.Add(cfg.group_id);
        }
        // Depends only on the pet table, so it is set before the other tables are read.
        MAX_PET_GROUP = (uint)groups.Count;
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(EVOLUTION_PATH, true))
        {
            m_EvolutionConfigs.Add(AnalyzePetEvolutionConfig(sc));
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(SOUL_COMPOSITE_PATH, true))
        {
            PetSoulCompositeConfig cfg = AnalyzePetSoulCompositeConfig(sc);
            // Indexer assignment, so a duplicate id keeps the last row and an empty id cell is
            // stored under 0.
            m_SoulCompositeConfigs[cfg.id] = cfg;
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(SOUL_DRAW_PATH, true))
        {
            PetSoulDrawConfig cfg = AnalyzePetSoulDrawConfig(sc);
            // Same rule as the composite table: the last row for an id wins.
            m_SoulDrawConfigs[cfg.id] = cfg;
        }
    }

    private static PetConfig AnalyzePetConfig(SingleContent sc)
    {
        PetConfig cfg = new PetConfig();
        // A non-numeric integer cell throws from the parse, and that aborts the rest of
        // InitCSVConfig.
        if (!string.IsNullOrEmpty(sc["id"])) cfg.id = uint.Parse(sc["id"]);
        if (!string.IsNullOrEmpty(sc["name"])) cfg.name = sc["name"];
        if (!string.IsNullOrEmpty(sc["group_id"])) cfg.group_id = uint.Parse(sc["group_id"]);
        if (!string.IsNullOrEmpty(sc["level"])) cfg.level = uint.Parse(sc["level"]);
        if (!string.IsNullOrEmpty(sc["rank"])) cfg.rank = int.Parse(sc["rank"]);
        if (!string.IsNullOrEmpty(sc["actorCfgId"])) cfg.actorCfgId = int.Parse(sc["actorCfgId"]);
        if (!string.IsNullOrEmpty(sc["attack_id"])) cfg.attack_id = uint.Parse(sc["attack_id"]);
        // The cell is split into parts by CSVHelper, converted to ints, then cast to uint. A
        // negative entry wraps, so -1 becomes 4294967295.
        if (!string.IsNullOrEmpty(sc["skillIdList"])) cfg.skillIdList = Array.ConvertAll(CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["skillIdList"])), v => (uint)v);
        if (!string.IsNullOrEmpty(sc["star"])) cfg.star = int.Parse(sc["star"]);
        if (!string.IsNullOrEmpty(sc["nextId"])) cfg.nextId = uint.Parse(sc["nextId"]);
        if (!string.IsNullOrEmpty(sc["prevId"])) cfg.prevId = uint.Parse(sc["prevId"]);
        if (!string.IsNullOrEmpty(sc["iconBodyName"])) cfg.iconBodyName = sc["iconBodyName"];
        if (!string.IsNullOrEmpty(sc["item_type"])) cfg.item_type = uint.Parse(sc["item_type"]);
        if (!string.IsNullOrEmpty(sc["cost_exp_item"])) cfg.cost_exp_item = int.Parse(sc["cost_exp_item"]);
        if (!string.IsNullOrEmpty(sc["activate_item"])) cfg.activate_item = uint.Parse(sc["activate_item"]);
        if (!string.IsNullOrEmpty(sc["activate_item_num"])) cfg.activate_item_num = uint.Parse(sc["activate_item_num"]);
        if (!string.IsNullOrEmpty(sc["activate_cost_num"])) cfg.activate_cost_num = int.Parse(sc["activate_cost_num"]);
        if (!string.IsNullOrEmpty(sc["activate_crystal"])) cfg.activate_crystal = uint.Parse(sc["activate_crystal"]);
        if (!string.IsNullOrEmpty(sc["iconHeadAtlas"])) cfg.iconHeadAtlas = sc["iconHeadAtlas"];
        if (!string.IsNullOrEmpty(sc["iconHeadName"])) cfg.iconHeadName = sc["iconHeadName"];
        // The invariant culture makes "1.5" read as 1.5 even on devices whose locale uses a comma
        // as the decimal separator. The integer cells above use the current culture.
        if (!string.IsNullOrEmpty(sc["hp"])) cfg.hp = float.Parse(sc["hp"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["damage"])) cfg.damage = float.Parse(sc["damage"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["hit"])) cfg.hit = float.Parse(sc["hit"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["dodge"])) cfg.dodge = float.Parse(sc["dodge"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["crit_rate"])) cfg.crit_rate = float.Parse(sc["crit_rate"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["crit_power"])) cfg.crit_power = float.Parse(sc["crit_power"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["damage_reduction"])) cfg.damage_reduction = float.Parse(sc["damage_reduction"], System.Globalization.CultureInfo.InvariantCulture);
        // Enum.Parse ignores case here. A name that is not in E_PROPERTY throws, and a numeric
        // string is accepted as that value even when no member has it.
        if (!string.IsNullOrEmpty(sc["attr_type_add_owner"])) cfg.attr_type_add_owner = (E_PROPERTY)Enum.Parse(typeof(E_PROPERTY), sc["attr_type_add_owner"], true);
        if (!string.IsNullOrEmpty(sc["attr_add_owner"])) cfg.attr_add_owner = float.Parse(sc["attr_add_owner"], System.Globalization.CultureInfo.InvariantCulture);
        return cfg;
    }

    private static PetEvolutionConfig AnalyzePetEvolutionConfig(SingleContent sc)
    {
        PetEvolutionConfig cfg = new PetEvolutionConfig();
        // Each row is found by this group id together with evolution_level.
        if (!string.IsNullOrEmpty(sc["group_id"])) cfg.group_id = uint.Parse(sc["group_id"]);
        if (!string.IsNullOrEmpty(sc["evolution_level"])) cfg.evolution_level = uint.Parse(sc["evolution_level"]);
        if (!string.IsNullOrEmpty(sc["hp_base"])) cfg.hp_base = float.Parse(sc["hp_base"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["hp_factor"])) cfg.hp_factor = float.Parse(sc["hp_factor"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["damage_base"])) cfg.damage_base = float.Parse(sc["damage_base"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["damage_factor"])) cfg.damage_factor = float.Parse(sc["damage_factor"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["hit_base"])) cfg.hit_base = float.Parse(sc["hit_base"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["hit_factor"])) cfg.hit_factor = float.Parse(sc["hit_factor"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["dodge_base"])) cfg.dodge_base = float.Parse(sc["dodge_base"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["dodge_factor"])) cfg.dodge_factor = float.Parse(sc["dodge_factor"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["crit_rate_base"])) cfg.crit_rate_base = float.Parse(sc["crit_rate_base"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["crit_rate_factor"])) cfg.crit_rate_factor = float.Parse(sc["crit_rate_factor"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["crit_power_base"])) cfg.crit_power_base = float.Parse(sc["crit_power_base"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["crit_power_factor"])) cfg.crit_power_factor = float.Parse(sc["crit_power_factor"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["damage_reduction_rate_base"])) cfg.damage_reduction_rate_base = float.Parse(sc["damage_reduction_rate_base"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["damage_reduction_rate_factor"])) cfg.damage_reduction_rate_factor = float.Parse(sc["damage_reduction_rate_factor"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["attr_add_owner"])) cfg.attr_add_owner = float.Parse(sc["attr_add_owner"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["FlowTexture"])) cfg.FlowTexture = sc["FlowTexture"];
        // Each colour cell becomes a float array and then a Vector4 through ToVector4.
        if (!string.IsNullOrEmpty(sc["BaseColor"])) cfg.BaseColor = ToVector4(CSVHelper.ArrayDataConvertToFloat(CSVHelper.ConvertToArrayData(sc["BaseColor"])));
        if (!string.IsNullOrEmpty(sc["FlowColor"])) cfg.FlowColor = ToVector4(CSVHelper.ArrayDataConvertToFloat(CSVHelper.ConvertToArrayData(sc["FlowColor"])));
        if (!string.IsNullOrEmpty(sc["RimColor"])) cfg.RimColor = ToVector4(CSVHelper.ArrayDataConvertToFloat(CSVHelper.ConvertToArrayData(sc["RimColor"])));
        if (!string.IsNullOrEmpty(sc["Param"])) cfg.Param = ToVector4(CSVHelper.ArrayDataConvertToFloat(CSVHelper.ConvertToArrayData(sc["Param"])));
        return cfg;
    }

    private static PetSoulCompositeConfig AnalyzePetSoulCompositeConfig(SingleContent sc)
    {
        PetSoulCompositeConfig cfg = new PetSoulCompositeConfig();
        if (!string.IsNullOrEmpty(sc["id"])) cfg.id = uint.Parse(sc["id"]);
        // The fragment cell is kept as the raw int array CSVHelper returns.
        if (!string.IsNullOrEmpty(sc["soul_fragment"])) cfg.soul_fragment = CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["soul_fragment"]));
        return cfg;
    }

    private static PetSoulDrawConfig AnalyzePetSoulDrawConfig(SingleContent sc)
    {
        PetSoulDrawConfig cfg = new PetSoulDrawConfig();
        if (!string.IsNullOrEmpty(sc["id"])) cfg.id = uint.Parse(sc["id"]);
        if (!string.IsNullOrEmpty(sc["level_require_of_start"])) cfg.level_require_of_start = uint.Parse(sc["level_require_of_start"]);
        if (!string.IsNullOrEmpty(sc["prestige_req"])) cfg.prestige_req = uint.Parse(sc["prestige_req"]);
        return cfg;
    }

    private static Vector4 ToVector4(float[] values)
    {
        // Missing components become 0 and any values past the fourth are ignored. A two-value cell
        // a, b gives (a, b, 0, 0).
        return new Vector4(values.Length > 0 ? values[0] : 0f, values.Length > 1 ? values[1] : 0f, values.Length > 2 ? values[2] : 0f, values.Length > 3 ? values[3] : 0f);
    }

    public PetConfig GetPetConfig(uint uiID)
    {
        PetConfig cfg;
        // An unknown id returns null.
        m_PetConfigs.TryGetValue(uiID, out cfg);
        return cfg;
    }

    /// <summary>
    /// The level-1 row of each pet group, in table order.
    /// </summary>
    public List<PetConfig> GetAllPetFirstLevel()
    {
        List<PetConfig> list = new List<PetConfig>();
        foreach (PetConfig cfg in m_PetConfigs.Values)
        {
            // Only rows with level 1 are taken. A group with no level-1 row adds nothing, and a
            // group with two such rows adds both.
            if (cfg.level == 1)
            {
                list.Add(cfg);
            }
        }
        return list;
    }

    public PetEvolutionConfig getEvolutionConfig(uint uiGroupID, long lEvolutionLevel)
    {
        foreach (PetEvolutionConfig cfg in m_EvolutionConfigs)
        {
            // evolution_level is widened to long for the comparison, so a negative lEvolutionLevel
            // never matches. The first matching row in table order is returned, or null if none
            // matches.
            if (cfg.group_id == uiGroupID && cfg.evolution_level == lEvolutionLevel)
            {
                return cfg;
            }
        }
        return null;
    }

    public PetSoulCompositeConfig GetPetSoulCompositeConfig(uint uiID)
    {
        PetSoulCompositeConfig cfg;
        // An unknown id returns the default value that TryGetValue leaves in cfg.
        m_SoulCompositeConfigs.TryGetValue(uiID, out cfg);
        return cfg;
    }

    public PetSoulDrawConfig GetPetSoulDrawConfig(uint uiID)
    {
        PetSoulDrawConfig cfg;
        // An unknown id returns the default value that TryGetValue leaves in cfg.
        m_SoulDrawConfigs.TryGetValue(uiID, out cfg);
        return cfg;
    }
}
