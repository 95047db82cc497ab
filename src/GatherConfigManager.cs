/*
 * Reads the Gather_mobile table on the first call of Instance and keeps its rows in table order
 * from then on. Each row is parsed column by column into a GatherConfig. Lookups scan the whole
 * list: by set and equipment level, for the nearest row that teaches a skill, for the highest set,
 * or for the first skill in the table.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the equip temple table once; a row is a set (setID, from 1) at an equipment level.
/// </summary>
public class GatherConfigManager
{
    private const string CSV_PATH = "Gather_mobile";

    /// <summary>
    /// Only Instance creates and loads this, so the table is read once.
    /// </summary>
    private static GatherConfigManager ms_Instance;

    public static GatherConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new GatherConfigManager();
            // The first caller pays for reading and parsing the file.
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private List<GatherConfig> m_Configs = new List<GatherConfig>();

    /// <summary>
    /// All rows, in table order.
    /// </summary>
    public GatherConfig[] GatherConfigs
    {
        // Returns a fresh array each call, so changing it does not touch the stored list; the rows
        // themselves are shared.
        get { return m_Configs.ToArray(); }
    }

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            m_Configs.Add(AnalyzeGatherConfig(sc));
        }
    }

    private static GatherConfig AnalyzeGatherConfig(SingleContent sc)
    {
        GatherConfig cfg = new GatherConfig();
        // An empty cell leaves the field at its default, 0 or false; a non-numeric cell throws
        // from Parse and stops the load.
        if (!string.IsNullOrEmpty(sc["setID"])) cfg.setID = int.Parse(sc["setID"]);
        if (!string.IsNullOrEmpty(sc["equipLevel"])) cfg.equipLevel = int.Parse(sc["equipLevel"]);
        if (!string.IsNullOrEmpty(sc["openLevel"])) cfg.openLevel = int.Parse(sc["openLevel"]);
        if (!string.IsNullOrEmpty(sc["levelLimit"])) cfg.levelLimit = int.Parse(sc["levelLimit"]);
        // Any nonzero number reads as true, so both 1 and 2 give a VIP row.
        if (!string.IsNullOrEmpty(sc["isVip"])) cfg.isVip = int.Parse(sc["isVip"]) != 0;
        if (!string.IsNullOrEmpty(sc["skillId"])) cfg.skillId = int.Parse(sc["skillId"]);
        if (!string.IsNullOrEmpty(sc["prevSkillId"])) cfg.prevSkillId = uint.Parse(sc["prevSkillId"]);
        if (!string.IsNullOrEmpty(sc["costGold"])) cfg.costGold = long.Parse(sc["costGold"]);
        if (!string.IsNullOrEmpty(sc["costJade"])) cfg.costJade = int.Parse(sc["costJade"]);
        if (!string.IsNullOrEmpty(sc["lockCostGold"])) cfg.lockCostGold = long.Parse(sc["lockCostGold"]);
        if (!string.IsNullOrEmpty(sc["lockOneCostJade"])) cfg.lockOneCostJade = int.Parse(sc["lockOneCostJade"]);
        if (!string.IsNullOrEmpty(sc["weap_attr"])) cfg.weap_attr = uint.Parse(sc["weap_attr"]);
        if (!string.IsNullOrEmpty(sc["weap_attr_value"])) cfg.weap_attr_value = int.Parse(sc["weap_attr_value"]);
        if (!string.IsNullOrEmpty(sc["head_attr"])) cfg.head_attr = uint.Parse(sc["head_attr"]);
        if (!string.IsNullOrEmpty(sc["head_attr_value"])) cfg.head_attr_value = int.Parse(sc["head_attr_value"]);
        if (!string.IsNullOrEmpty(sc["cloth_attr"])) cfg.cloth_attr = uint.Parse(sc["cloth_attr"]);
        if (!string.IsNullOrEmpty(sc["cloth_attr_value"])) cfg.cloth_attr_value = int.Parse(sc["cloth_attr_value"]);
        if (!string.IsNullOrEmpty(sc["hand_attr"])) cfg.hand_attr = uint.Parse(sc["hand_attr"]);
        if (!string.IsNullOrEmpty(sc["hand_attr_value"])) cfg.hand_attr_value = int.Parse(sc["hand_attr_value"]);
        if (!string.IsNullOrEmpty(sc["shoe_attr"])) cfg.shoe_attr = uint.Parse(sc["shoe_attr"]);
        if (!string.IsNullOrEmpty(sc["shoe_attr_value"])) cfg.shoe_attr_value = int.Parse(sc["shoe_attr_value"]);
        if (!string.IsNullOrEmpty(sc["full_add_attr_type"])) cfg.full_add_attr_type = (E_PROPERTY)int.Parse(sc["full_add_attr_type"]);
        // The invariant culture makes "1.5" parse the same on a device whose locale writes a
        // comma.
        if (!string.IsNullOrEmpty(sc["full_add_attr"])) cfg.full_add_attr = float.Parse(sc["full_add_attr"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["full_return_percent"])) cfg.full_return_percent = int.Parse(sc["full_return_percent"]);
        if (!string.IsNullOrEmpty(sc["exercise_add_percent"])) cfg.exercise_add_percent = int.Parse(sc["exercise_add_percent"]);
        if (!string.IsNullOrEmpty(sc["orangeMax"])) cfg.orangeMax = float.Parse(sc["orangeMax"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["reward1_type"])) cfg.reward1_type = int.Parse(sc["reward1_type"]);
        if (!string.IsNullOrEmpty(sc["reward1_num"])) cfg.reward1_num = int.Parse(sc["reward1_num"]);
        if (!string.IsNullOrEmpty(sc["reward2_type"])) cfg.reward2_type = int.Parse(sc["reward2_type"]);
        if (!string.IsNullOrEmpty(sc["reward2_num"])) cfg.reward2_num = int.Parse(sc["reward2_num"]);
        if (!string.IsNullOrEmpty(sc["reward3_type"])) cfg.reward3_type = int.Parse(sc["reward3_type"]);
        if (!string.IsNullOrEmpty(sc["reward3_num"])) cfg.reward3_num = int.Parse(sc["reward3_num"]);
        return cfg;
    }

    /// <summary>
    /// Returns the first row in table order that matches both keys, or null when none does. A
    /// duplicate pair later in the table is never reached. The long level is compared directly with
    /// the row's int.
    /// </summary>
    public GatherConfig GetGatherConfigFromCSV(int iSetID, long lEquipLevel)
    {
        foreach (GatherConfig cfg in m_Configs)
        {
            if (cfg.setID == iSetID && cfg.equipLevel == lEquipLevel)
            {
                return cfg;
            }
        }
        return null;
    }

    /// <summary>
    /// The lowest row of the set from that equipment level on that teaches a skill, or null.
    /// </summary>
    public GatherConfig GetGatherConfigHaveSkill(int iSetID, int iMinLevel)
    {
        GatherConfig found = null;
        foreach (GatherConfig cfg in m_Configs)
        {
            // Keeps the smallest qualifying equipLevel: for set 2 with skill rows at levels 10 and
            // 20, a minimum of 12 gives the level 20 row and a minimum of 5 gives the level 10
            // row. On a tie the earlier row wins, because the comparison is strict.
            if (cfg.setID == iSetID && cfg.equipLevel >= iMinLevel && cfg.skillId > 0 && (found == null || cfg.equipLevel < found.equipLevel))
            {
                found = cfg;
            }
        }
        return found;
    }

    /// <summary>
    /// The highest set number.
    /// </summary>
    public int GetMaxSet()
    {
        // Starts at 0, so an empty table gives 0.
        int iMax = 0;
        foreach (GatherConfig cfg in m_Configs)
        {
            if (cfg.setID > iMax)
            {
                iMax = cfg.setID;
            }
        }
        return iMax;
    }

    /// <summary>
    /// The skill of the first row that teaches one, or null.
    /// </summary>
    public ReactSkillConfig GetFirstSkill()
    {
        foreach (GatherConfig cfg in m_Configs)
        {
            if (cfg.skillId > 0)
            {
                // Table order decides across all sets; when no row has a skill, the method returns
                // null.
                return SkillConfigManager.Instance().GetSkillConfig((uint)cfg.skillId);
            }
        }
        return null;
    }
}
