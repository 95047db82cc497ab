/*
 * The first Instance() call builds the single manager and reads all four tables at once.
 * Artifacts, rank-ups and signets go into dictionaries keyed by ID, and compositions into a list
 * in file order. Each Analyze method turns one CSV row into a config, leaving empty cells at the
 * field's default. The getters then look up by ID for the three keyed tables, scan for a signet by
 * type and star level, and match element sets for compositions whatever their order.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Loads the artifact tables once: artifacts, ranks, signets and compositions.
/// </summary>
public class ArtifactSystemConfigManager
{
    private const string ARTIFACT_PATH = "Artifact_mobile";
    private const string RANKUP_PATH = "ArtifactRankUp_mobile";
    private const string SIGNET_PATH = "ArtifactSignet_mobile";
    private const string COMPOSITE_PATH = "ArtifactComposite_mobile";

    private static ArtifactSystemConfigManager ms_Instance;

    public static ArtifactSystemConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new ArtifactSystemConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<uint, ArtifactConfig> m_Artifacts = new Dictionary<uint, ArtifactConfig>();
    private Dictionary<uint, ArtifactRankUpConfig> m_RankUps = new Dictionary<uint, ArtifactRankUpConfig>();
    private Dictionary<uint, ArtifactSignetConfig> m_Signets = new Dictionary<uint, ArtifactSignetConfig>();
    /// <summary>
    /// Compositions have no lookup key here, so they stay a list that getCanCompositeCfg searches
    /// front to back.
    /// </summary>
    private List<ArtifactCompositeConfig> m_Composites = new List<ArtifactCompositeConfig>();

    /// <summary>
    /// A repeated ID overwrites the earlier row in the keyed tables, so the last row wins.
    /// Compositions are only appended, so repeats all stay and the first one matches.
    /// </summary>
    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(ARTIFACT_PATH, true))
        {
            ArtifactConfig cfg = AnalyzeArtifactConfig(sc);
            m_Artifacts[cfg.artifactid] = cfg;
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(RANKUP_PATH, true))
        {
            ArtifactRankUpConfig cfg = AnalyzeArtifactRankUpConfig(sc);
            m_RankUps[cfg.ID] = cfg;
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(SIGNET_PATH, true))
        {
            ArtifactSignetConfig cfg = AnalyzeArtifactSignetConfig(sc);
            m_Signets[cfg.ID] = cfg;
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(COMPOSITE_PATH, true))
        {
            m_Composites.Add(AnalyzeArtifactCompositeConfig(sc));
        }
    }

    private static ArtifactConfig AnalyzeArtifactConfig(SingleContent sc)
    {
        // Every field is optional: an empty cell leaves 0 or null, and a non-numeric cell makes
        // Parse throw FormatException. The int parses use the current culture.
        ArtifactConfig cfg = new ArtifactConfig();
        if (!string.IsNullOrEmpty(sc["artifactid"])) cfg.artifactid = uint.Parse(sc["artifactid"]);
        if (!string.IsNullOrEmpty(sc["artifactName"])) cfg.artifactName = sc["artifactName"];
        if (!string.IsNullOrEmpty(sc["quality"])) cfg.quality = int.Parse(sc["quality"]);
        if (!string.IsNullOrEmpty(sc["preID"])) cfg.preID = uint.Parse(sc["preID"]);
        if (!string.IsNullOrEmpty(sc["basePropType1"])) cfg.basePropType1 = int.Parse(sc["basePropType1"]);
        if (!string.IsNullOrEmpty(sc["basePropValue1"])) cfg.basePropValue1 = int.Parse(sc["basePropValue1"]);
        if (!string.IsNullOrEmpty(sc["basePropType2"])) cfg.basePropType2 = int.Parse(sc["basePropType2"]);
        if (!string.IsNullOrEmpty(sc["basePropValue2"])) cfg.basePropValue2 = int.Parse(sc["basePropValue2"]);
        if (!string.IsNullOrEmpty(sc["basePropType3"])) cfg.basePropType3 = int.Parse(sc["basePropType3"]);
        if (!string.IsNullOrEmpty(sc["basePropValue3"])) cfg.basePropValue3 = int.Parse(sc["basePropValue3"]);
        if (!string.IsNullOrEmpty(sc["attachType"])) cfg.attachType = int.Parse(sc["attachType"]);
        if (!string.IsNullOrEmpty(sc["attachValue"])) cfg.attachValue = int.Parse(sc["attachValue"]);
        if (!string.IsNullOrEmpty(sc["activeNeedItemID1"])) cfg.activeNeedItemID1 = int.Parse(sc["activeNeedItemID1"]);
        if (!string.IsNullOrEmpty(sc["activeNeedItemNum1"])) cfg.activeNeedItemNum1 = int.Parse(sc["activeNeedItemNum1"]);
        if (!string.IsNullOrEmpty(sc["limitRankLv"])) cfg.limitRankLv = int.Parse(sc["limitRankLv"]);
        if (!string.IsNullOrEmpty(sc["limitStarLv"])) cfg.limitStarLv = int.Parse(sc["limitStarLv"]);
        if (!string.IsNullOrEmpty(sc["limitElementLv"])) cfg.limitElementLv = int.Parse(sc["limitElementLv"]);
        return cfg;
    }

    private static ArtifactRankUpConfig AnalyzeArtifactRankUpConfig(SingleContent sc)
    {
        ArtifactRankUpConfig cfg = new ArtifactRankUpConfig();
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = uint.Parse(sc["ID"]);
        if (!string.IsNullOrEmpty(sc["nextID"])) cfg.nextID = uint.Parse(sc["nextID"]);
        if (!string.IsNullOrEmpty(sc["limitQuality"])) cfg.limitQuality = int.Parse(sc["limitQuality"]);
        if (!string.IsNullOrEmpty(sc["factor1"])) cfg.factor1 = int.Parse(sc["factor1"]);
        if (!string.IsNullOrEmpty(sc["factor2"])) cfg.factor2 = int.Parse(sc["factor2"]);
        if (!string.IsNullOrEmpty(sc["NeddItemID1"])) cfg.NeddItemID1 = int.Parse(sc["NeddItemID1"]);
        if (!string.IsNullOrEmpty(sc["NeddItemNum1"])) cfg.NeddItemNum1 = int.Parse(sc["NeddItemNum1"]);
        if (!string.IsNullOrEmpty(sc["NeddItemID2"])) cfg.NeddItemID2 = int.Parse(sc["NeddItemID2"]);
        if (!string.IsNullOrEmpty(sc["NeddItemNum2"])) cfg.NeddItemNum2 = int.Parse(sc["NeddItemNum2"]);
        return cfg;
    }

    private static ArtifactSignetConfig AnalyzeArtifactSignetConfig(SingleContent sc)
    {
        ArtifactSignetConfig cfg = new ArtifactSignetConfig();
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = uint.Parse(sc["ID"]);
        if (!string.IsNullOrEmpty(sc["subtype"])) cfg.subtype = int.Parse(sc["subtype"]);
        // starLv and starUpNeedLv are read as uint, so a negative cell makes Parse throw
        // OverflowException.
        if (!string.IsNullOrEmpty(sc["starLv"])) cfg.starLv = uint.Parse(sc["starLv"]);
        if (!string.IsNullOrEmpty(sc["SignetName"])) cfg.SignetName = sc["SignetName"];
        if (!string.IsNullOrEmpty(sc["SignetUpID"])) cfg.SignetUpID = uint.Parse(sc["SignetUpID"]);
        if (!string.IsNullOrEmpty(sc["SignetUpCondition"])) cfg.SignetUpCondition = int.Parse(sc["SignetUpCondition"]);
        if (!string.IsNullOrEmpty(sc["starUpNeedLv"])) cfg.starUpNeedLv = uint.Parse(sc["starUpNeedLv"]);
        if (!string.IsNullOrEmpty(sc["attachPropID"])) cfg.attachPropID = int.Parse(sc["attachPropID"]);
        // The only float column is parsed with the invariant culture, so the decimal point reads
        // the same whatever the device's locale.
        if (!string.IsNullOrEmpty(sc["attachPropValue"])) cfg.attachPropValue = float.Parse(sc["attachPropValue"], System.Globalization.CultureInfo.InvariantCulture);
        return cfg;
    }

    private static ArtifactCompositeConfig AnalyzeArtifactCompositeConfig(SingleContent sc)
    {
        ArtifactCompositeConfig cfg = new ArtifactCompositeConfig();
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = int.Parse(sc["ID"]);
        // The cell is split by CSVHelper.ConvertToArrayData and each part converted by
        // ArrayDataConvertToInt. A row without this cell keeps a null array, which
        // getCanCompositeCfg skips.
        if (!string.IsNullOrEmpty(sc["elementIDs"])) cfg.elementIDs = CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["elementIDs"]));
        if (!string.IsNullOrEmpty(sc["costGold"])) cfg.costGold = int.Parse(sc["costGold"]);
        return cfg;
    }

    /// <summary>
    /// Returns null for an ID not in the table, as getRankUpcfg and getSignetcfg do.
    /// </summary>
    public ArtifactConfig getArtifactcfg(uint uiID)
    {
        ArtifactConfig cfg;
        m_Artifacts.TryGetValue(uiID, out cfg);
        return cfg;
    }

    public ArtifactRankUpConfig getRankUpcfg(long lID)
    {
        ArtifactRankUpConfig cfg;
        // The long argument is narrowed to uint for the lookup, since the table is keyed by uint.
        m_RankUps.TryGetValue((uint)lID, out cfg);
        return cfg;
    }

    public ArtifactSignetConfig getSignetcfg(uint uiID)
    {
        ArtifactSignetConfig cfg;
        m_Signets.TryGetValue(uiID, out cfg);
        return cfg;
    }

    /// <summary>
    /// The signet of that type at that star level, or null.
    /// </summary>
    public ArtifactSignetConfig getSignetCfgformtype(long lType, long lStarLv)
    {
        // Scans every signet on each call, comparing the int subtype and the uint starLv with the
        // long arguments after widening. The first match is returned, so with two rows of the same
        // type and star level the dictionary's enumeration order decides.
        foreach (ArtifactSignetConfig cfg in m_Signets.Values)
        {
            if (cfg.subtype == lType && cfg.starLv == lStarLv)
            {
                return cfg;
            }
        }
        return null;
    }

    /// <summary>
    /// The composition made of exactly these elements, whatever their order, or null.
    /// </summary>
    public ArtifactCompositeConfig getCanCompositeCfg(int[] arrElementIDs)
    {
        // The argument is cloned before sorting, so the caller's array is not reordered. Stored
        // configs are cloned the same way below.
        int[] wanted = (int[])arrElementIDs.Clone();
        Array.Sort(wanted);
        foreach (ArtifactCompositeConfig cfg in m_Composites)
        {
            // Length is checked first, so only sets of the same size reach the sorted comparison.
            if (cfg.elementIDs == null || cfg.elementIDs.Length != wanted.Length)
            {
                continue;
            }
            int[] have = (int[])cfg.elementIDs.Clone();
            Array.Sort(have);
            bool bSame = true;
            // Sorted arrays compare position by position, so order does not matter but repeats do.
            // {5,2,9} matches a stored {9,5,2}, and {3,1,3} matches {1,3,3} but not {1,1,3}.
            for (int i = 0; i < have.Length; i++)
            {
                bSame &= have[i] == wanted[i];
            }
            if (bSame)
            {
                return cfg;
            }
        }
        return null;
    }
}
