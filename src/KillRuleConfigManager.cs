/*
 * Builds a table of kill-notice rules from the KillRule_mobile CSV on the first Instance call,
 * then serves rows by their byte ID. Instance creates the single object and fills it in one step,
 * so every caller gets the loaded table. AnalyzeKillRuleConfig turns one CSV row into a
 * KillRuleConfig, and GetKillRuleConfig looks a row up.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the sacred ruins kill notices once.
/// </summary>
public class KillRuleConfigManager
{
    private const string CSV_PATH = "KillRule_mobile";

    private static KillRuleConfigManager ms_Instance;

    public static KillRuleConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new KillRuleConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<byte, KillRuleConfig> m_Configs = new Dictionary<byte, KillRuleConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            KillRuleConfig cfg = AnalyzeKillRuleConfig(sc);
            // Rows that share an ID overwrite each other, so the last such row in the file wins.
            m_Configs[cfg.ID] = cfg;
        }
    }

    private static KillRuleConfig AnalyzeKillRuleConfig(SingleContent sc)
    {
        KillRuleConfig cfg = new KillRuleConfig();
        // An empty cell leaves the field as a new KillRuleConfig has it. A non-empty cell that is
        // not a number in the field's range throws, and nothing here catches it, so one bad cell
        // stops the whole load.
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = byte.Parse(sc["ID"]);
        if (!string.IsNullOrEmpty(sc["RuleType"])) cfg.RuleType = uint.Parse(sc["RuleType"]);
        if (!string.IsNullOrEmpty(sc["Notice"])) cfg.Notice = sc["Notice"];
        if (!string.IsNullOrEmpty(sc["ArgCount"])) cfg.ArgCount = uint.Parse(sc["ArgCount"]);
        if (!string.IsNullOrEmpty(sc["Background"])) cfg.Background = sc["Background"];
        if (!string.IsNullOrEmpty(sc["Voice"])) cfg.Voice = sc["Voice"];
        return cfg;
    }

    /// <summary>
    /// Returns null for an unknown key.
    /// </summary>
    public KillRuleConfig GetKillRuleConfig(byte iID)
    {
        KillRuleConfig cfg;
        m_Configs.TryGetValue(iID, out cfg);
        return cfg;
    }
}
