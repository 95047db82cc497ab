/*
 * Reads the TransMonsterinfo_mobile table on the first Intance call and keeps its rows in file
 * order. getTransMonsterinfoCfg finds a row by scanning that list for a matching transformation
 * index and star count.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the transformation table once.
/// </summary>
public class TransConfigManager
{
    private const string CSV_PATH = "TransMonsterinfo_mobile";

    private static TransConfigManager ms_Instance;

    public static TransConfigManager Intance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new TransConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private List<TransMonsterinfoConfig> m_Configs = new List<TransMonsterinfoConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            m_Configs.Add(AnalyzeTransMonsterinfoConfig(sc));
        }
    }

    private static TransMonsterinfoConfig AnalyzeTransMonsterinfoConfig(SingleContent sc)
    {
        TransMonsterinfoConfig cfg = new TransMonsterinfoConfig();
        if (!string.IsNullOrEmpty(sc["TransIndex"])) cfg.TransIndex = int.Parse(sc["TransIndex"]);
        if (!string.IsNullOrEmpty(sc["StarNum"])) cfg.StarNum = uint.Parse(sc["StarNum"]);
        // Any nonzero number counts as true, so 1 and 2 both open the fourth skill, and an empty
        // cell leaves the flag false.
        if (!string.IsNullOrEmpty(sc["IsOpenFourSkill"])) cfg.IsOpenFourSkill = int.Parse(sc["IsOpenFourSkill"]) != 0;
        return cfg;
    }

    public TransMonsterinfoConfig getTransMonsterinfoCfg(int iTransIndex, uint uiStarNum)
    {
        // Scans in file order, so when two rows share an index and star count the first one wins,
        // and no match returns null.
        foreach (TransMonsterinfoConfig cfg in m_Configs)
        {
            if (cfg.TransIndex == iTransIndex && cfg.StarNum == uiStarNum)
            {
                return cfg;
            }
        }
        return null;
    }
}
