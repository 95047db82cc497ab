/*
 * Builds one shared instance on first use that reads three CSV tables into dictionaries, keyed by
 * id, by floor number and by slot number, and then answers lookups from them for the rest of the
 * run. Instance() creates the object and fills all three tables before returning it, so every
 * getter sees loaded data, and nothing reloads or clears the tables later. Each Analyze method
 * turns one CSV row into a config object and leaves any field whose cell is empty at its default.
 * A separate switch maps server attribute types onto the client's property enum.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Loads the star sign tables once: signs, tower floors and slots.
/// </summary>
public class AstrologyConfigManager
{
    private const string ASTROLOGY_PATH = "Astrology_mobile";
    private const string FLOOR_PATH = "AstrologyFloor_mobile";
    private const string HOLE_PATH = "AstrologyHole_mobile";

    private static AstrologyConfigManager ms_Instance;

    /// <summary>
    /// The first call pays for reading all three CSV files; every later call returns the same
    /// object without touching the files.
    /// </summary>
    public static AstrologyConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new AstrologyConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    /// <summary>
    /// Filled once in InitCSVConfig and only read afterwards; keys come from each row's id column.
    /// </summary>
    private Dictionary<uint, AstrologyConfig> m_Astrologies = new Dictionary<uint, AstrologyConfig>();
    private Dictionary<uint, AstrologyFloorConfig> m_Floors = new Dictionary<uint, AstrologyFloorConfig>();
    private Dictionary<uint, AstrologyHoleConfig> m_Holes = new Dictionary<uint, AstrologyHoleConfig>();

    private void InitCSVConfig()
    {
        // Rows are stored with indexer assignment rather than Add, so a later row with a repeated
        // key replaces the earlier one instead of throwing, and a row with an empty key cell is
        // stored under 0.
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(ASTROLOGY_PATH, true))
        {
            AstrologyConfig cfg = AnalyzeAstrologyConfig(sc);
            m_Astrologies[cfg.id] = cfg;
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(FLOOR_PATH, true))
        {
            AstrologyFloorConfig cfg = AnalyzeAstrologyFloorConfig(sc);
            m_Floors[cfg.floor] = cfg;
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(HOLE_PATH, true))
        {
            AstrologyHoleConfig cfg = AnalyzeAstrologyHoleConfig(sc);
            m_Holes[cfg.hole] = cfg;
        }
    }

    private static AstrologyConfig AnalyzeAstrologyConfig(SingleContent sc)
    {
        AstrologyConfig cfg = new AstrologyConfig();
        // Each cell is parsed only when it is non-empty; an empty cell leaves the field at its
        // type's default (0, null or the enum's zero value), while a malformed number makes
        // uint.Parse throw and stops the loading.
        if (!string.IsNullOrEmpty(sc["id"])) cfg.id = uint.Parse(sc["id"]);
        if (!string.IsNullOrEmpty(sc["name"])) cfg.name = sc["name"];
        if (!string.IsNullOrEmpty(sc["icon"])) cfg.icon = sc["icon"];
        if (!string.IsNullOrEmpty(sc["astrologyType"])) cfg.astrologyType = int.Parse(sc["astrologyType"]);
        if (!string.IsNullOrEmpty(sc["quality"])) cfg.quality = uint.Parse(sc["quality"]);
        if (!string.IsNullOrEmpty(sc["level"])) cfg.level = uint.Parse(sc["level"]);
        if (!string.IsNullOrEmpty(sc["nextLevelId"])) cfg.nextLevelId = uint.Parse(sc["nextLevelId"]);
        // Enum.Parse is called with ignoreCase true, so a cell reading max_hp matches MAX_HP; a
        // name that is not in E_PROPERTY throws ArgumentException.
        if (!string.IsNullOrEmpty(sc["attributeType1"])) cfg.attributeType1 = (E_PROPERTY)Enum.Parse(typeof(E_PROPERTY), sc["attributeType1"], true);
        // InvariantCulture makes the decimal point always '.', so a cell of 1.5 reads as 1.5 even
        // on a device whose locale uses a comma.
        if (!string.IsNullOrEmpty(sc["attributeValue1"])) cfg.attributeValue1 = float.Parse(sc["attributeValue1"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["attributeType2"])) cfg.attributeType2 = (E_PROPERTY)Enum.Parse(typeof(E_PROPERTY), sc["attributeType2"], true);
        if (!string.IsNullOrEmpty(sc["attributeValue2"])) cfg.attributeValue2 = float.Parse(sc["attributeValue2"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["upgradeNeedLevel"])) cfg.upgradeNeedLevel = uint.Parse(sc["upgradeNeedLevel"]);
        if (!string.IsNullOrEmpty(sc["upgradeNeedNum"])) cfg.upgradeNeedNum = uint.Parse(sc["upgradeNeedNum"]);
        if (!string.IsNullOrEmpty(sc["decomposedNum"])) cfg.decomposedNum = uint.Parse(sc["decomposedNum"]);
        return cfg;
    }

    private static AstrologyFloorConfig AnalyzeAstrologyFloorConfig(SingleContent sc)
    {
        AstrologyFloorConfig cfg = new AstrologyFloorConfig();
        if (!string.IsNullOrEmpty(sc["floor"])) cfg.floor = uint.Parse(sc["floor"]);
        if (!string.IsNullOrEmpty(sc["needGold"])) cfg.needGold = uint.Parse(sc["needGold"]);
        if (!string.IsNullOrEmpty(sc["goFloorProb"])) cfg.goFloorProb = uint.Parse(sc["goFloorProb"]);
        // This is the only column that holds a list; it goes through two CSVHelper calls and is
        // stored as the int array they return.
        if (!string.IsNullOrEmpty(sc["qualityProb"])) cfg.qualityProb = CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["qualityProb"]));
        return cfg;
    }

    private static AstrologyHoleConfig AnalyzeAstrologyHoleConfig(SingleContent sc)
    {
        AstrologyHoleConfig cfg = new AstrologyHoleConfig();
        if (!string.IsNullOrEmpty(sc["hole"])) cfg.hole = uint.Parse(sc["hole"]);
        if (!string.IsNullOrEmpty(sc["openLevel"])) cfg.openLevel = uint.Parse(sc["openLevel"]);
        if (!string.IsNullOrEmpty(sc["spendCrystalFactor"])) cfg.spendCrystalFactor = uint.Parse(sc["spendCrystalFactor"]);
        return cfg;
    }

    /// <summary>
    /// On a miss, TryGetValue leaves cfg at its default and that value is returned, so callers must
    /// check the result before use.
    /// </summary>
    public AstrologyConfig GetAstrologyConfigFromCSV(uint uiID)
    {
        AstrologyConfig cfg;
        m_Astrologies.TryGetValue(uiID, out cfg);
        return cfg;
    }

    /// <summary>
    /// Misses behave as in GetAstrologyConfigFromCSV; the key is the floor column.
    /// </summary>
    public AstrologyFloorConfig GetAstrologyFloorConfigFromCSV(uint uiFloor)
    {
        AstrologyFloorConfig cfg;
        m_Floors.TryGetValue(uiFloor, out cfg);
        return cfg;
    }

    /// <summary>
    /// Misses behave as in GetAstrologyConfigFromCSV; the key is the hole column.
    /// </summary>
    public AstrologyHoleConfig GetAstrologyHoleConfigFromCSV(uint uiHole)
    {
        AstrologyHoleConfig cfg;
        m_Holes.TryGetValue(uiHole, out cfg);
        return cfg;
    }

    /// <summary>
    /// How many slots are open at that level.
    /// </summary>
    public uint GetAstrologyHolesByLevel(uint uiLevel)
    {
        // The method counts rows rather than reading a slot number: with slots opening at levels
        // 1, 5 and 10, level 5 gives 2, and an empty table gives 0 for any level.
        uint uiCount = 0;
        foreach (AstrologyHoleConfig cfg in m_Holes.Values)
        {
            if (cfg.openLevel <= uiLevel)
            {
                uiCount++;
            }
        }
        return uiCount;
    }

    /// <summary>
    /// The client property of a server attribute; NONE for one the client does not show.
    /// </summary>
    public E_PROPERTY propertyChange(PlayerAttributeType eType)
    {
        // Several names differ between the two enums (HP to MAX_HP, FIRE_VAL to BURN, the RESIST_
        // values to the _PRE ones), so the mapping is kept by hand, and any PlayerAttributeType
        // without a case here falls through to NONE.
        switch (eType)
        {
            case PlayerAttributeType.HIT: return E_PROPERTY.HIT;
            case PlayerAttributeType.DODGE: return E_PROPERTY.DODGE;
            case PlayerAttributeType.HP: return E_PROPERTY.MAX_HP;
            case PlayerAttributeType.MP: return E_PROPERTY.MAX_MP;
            case PlayerAttributeType.BLOCK: return E_PROPERTY.BLOCK;
            case PlayerAttributeType.CRI: return E_PROPERTY.CRI;
            case PlayerAttributeType.CRI_ADD: return E_PROPERTY.CRI_ADD;
            case PlayerAttributeType.DROP_RATE: return E_PROPERTY.DROP_RATE;
            case PlayerAttributeType.GOLD_ADD: return E_PROPERTY.GOLD_ADD;
            case PlayerAttributeType.ATK_ADD: return E_PROPERTY.ATK_ADD;
            case PlayerAttributeType.DEF_ADD: return E_PROPERTY.DEF_ADD;
            case PlayerAttributeType.EXP_ADD: return E_PROPERTY.EXP_ADD;
            case PlayerAttributeType.MP_RECOVER: return E_PROPERTY.MP_RECOVER;
            case PlayerAttributeType.ATK_MP_RECOVER: return E_PROPERTY.ATK_MP_RECOVER;
            case PlayerAttributeType.POISONING_VAL: return E_PROPERTY.POISON;
            case PlayerAttributeType.FIRE_VAL: return E_PROPERTY.BURN;
            case PlayerAttributeType.ICE_VAL: return E_PROPERTY.FREEZE;
            case PlayerAttributeType.SILENCE_VAL: return E_PROPERTY.SILENCE;
            case PlayerAttributeType.DIZZINESS_VAL: return E_PROPERTY.DAZZLE;
            case PlayerAttributeType.SLOWDOWN_VAL: return E_PROPERTY.SLOW;
            case PlayerAttributeType.RESIST_DIZZ_VAL: return E_PROPERTY.DAZZLE_PRE;
            case PlayerAttributeType.RESIST_ICE_VAL: return E_PROPERTY.FREEZE_PRE;
            case PlayerAttributeType.RESIST_SD_VAL: return E_PROPERTY.SLOW_PRE;
            case PlayerAttributeType.RESIST_SIL_VAL: return E_PROPERTY.SILENCE_PRE;
            case PlayerAttributeType.RESIST_POI_VAL: return E_PROPERTY.POISON_PRE;
            case PlayerAttributeType.RESIST_FIRE_VAL: return E_PROPERTY.BURN_PRE;
            case PlayerAttributeType.TOUGH_VAL: return E_PROPERTY.TOUGH;
            case PlayerAttributeType.E_PET_ATK_VAL: return E_PROPERTY.PET_ATK;
            case PlayerAttributeType.E_PET_HP_VAL: return E_PROPERTY.PET_HP;
            case PlayerAttributeType.E_PET_CRI: return E_PROPERTY.PET_CRI;
            case PlayerAttributeType.E_PET_DEF_DAMPER: return E_PROPERTY.PET_DMG_REDUCE;
        }
        return E_PROPERTY.NONE;
    }
}
