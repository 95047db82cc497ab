/*
 * Loads the score-award and rank-award tables in the private constructor, so they are read once,
 * when the instance is built. Each lookup scans its list in table order for a row whose section
 * matches and whose inclusive min–max band contains the given score or rank. It returns null when
 * no row matches.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the PVP award tables, by score and by rank, when first asked.
/// </summary>
public class PVPAwardConfigManager : TSingleton<PVPAwardConfigManager>
{
    private const string SCORE_PATH = "PVPScoreAward_mobile";
    private const string RANK_PATH = "PVPRankAward_mobile";

    private List<PVPScoreAwardConfig> m_ScoreAwards = new List<PVPScoreAwardConfig>();
    private List<PVPRankAwardConfig> m_RankAwards = new List<PVPRankAwardConfig>();

    private PVPAwardConfigManager()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(SCORE_PATH, true))
        {
            // Rows keep their table order. When two bands in a section overlap, the lookups return
            // the earlier row.
            m_ScoreAwards.Add(AnalyzePVPScoreAwardConfig(sc));
        }
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(RANK_PATH, true))
        {
            m_RankAwards.Add(AnalyzePVPRankAwardConfig(sc));
        }
    }

    private static PVPScoreAwardConfig AnalyzePVPScoreAwardConfig(SingleContent sc)
    {
        PVPScoreAwardConfig cfg = new PVPScoreAwardConfig();
        // Empty cells stay 0. A non-numeric cell throws and stops the load.
        if (!string.IsNullOrEmpty(sc["Section"])) cfg.Section = int.Parse(sc["Section"]);
        if (!string.IsNullOrEmpty(sc["ScoreMin"])) cfg.ScoreMin = int.Parse(sc["ScoreMin"]);
        if (!string.IsNullOrEmpty(sc["ScoreMax"])) cfg.ScoreMax = int.Parse(sc["ScoreMax"]);
        if (!string.IsNullOrEmpty(sc["WarriorAward"])) cfg.WarriorAward = int.Parse(sc["WarriorAward"]);
        if (!string.IsNullOrEmpty(sc["MagicianAward"])) cfg.MagicianAward = int.Parse(sc["MagicianAward"]);
        if (!string.IsNullOrEmpty(sc["ArcherAward"])) cfg.ArcherAward = int.Parse(sc["ArcherAward"]);
        if (!string.IsNullOrEmpty(sc["CikeAward"])) cfg.CikeAward = int.Parse(sc["CikeAward"]);
        if (!string.IsNullOrEmpty(sc["JobAwardNum"])) cfg.JobAwardNum = int.Parse(sc["JobAwardNum"]);
        // Only the score table has the two common award pairs. Rank rows carry the per-job awards
        // and JobAwardNum only.
        if (!string.IsNullOrEmpty(sc["CommonAward1"])) cfg.CommonAward1 = int.Parse(sc["CommonAward1"]);
        if (!string.IsNullOrEmpty(sc["CommonAwardNum1"])) cfg.CommonAwardNum1 = int.Parse(sc["CommonAwardNum1"]);
        if (!string.IsNullOrEmpty(sc["CommonAward2"])) cfg.CommonAward2 = int.Parse(sc["CommonAward2"]);
        if (!string.IsNullOrEmpty(sc["CommonAwardNum2"])) cfg.CommonAwardNum2 = int.Parse(sc["CommonAwardNum2"]);
        return cfg;
    }

    private static PVPRankAwardConfig AnalyzePVPRankAwardConfig(SingleContent sc)
    {
        PVPRankAwardConfig cfg = new PVPRankAwardConfig();
        if (!string.IsNullOrEmpty(sc["Section"])) cfg.Section = int.Parse(sc["Section"]);
        if (!string.IsNullOrEmpty(sc["RankMin"])) cfg.RankMin = int.Parse(sc["RankMin"]);
        if (!string.IsNullOrEmpty(sc["RankMax"])) cfg.RankMax = int.Parse(sc["RankMax"]);
        if (!string.IsNullOrEmpty(sc["WarriorAward"])) cfg.WarriorAward = int.Parse(sc["WarriorAward"]);
        if (!string.IsNullOrEmpty(sc["MagicianAward"])) cfg.MagicianAward = int.Parse(sc["MagicianAward"]);
        if (!string.IsNullOrEmpty(sc["ArcherAward"])) cfg.ArcherAward = int.Parse(sc["ArcherAward"]);
        if (!string.IsNullOrEmpty(sc["CikeAward"])) cfg.CikeAward = int.Parse(sc["CikeAward"]);
        if (!string.IsNullOrEmpty(sc["JobAwardNum"])) cfg.JobAwardNum = int.Parse(sc["JobAwardNum"]);
        return cfg;
    }

    public PVPScoreAwardConfig GetScoreAwardConfig(int iSection, int iScore)
    {
        foreach (PVPScoreAwardConfig cfg in m_ScoreAwards)
        {
            // Both bounds are inclusive. With section 1 rows for 0–999 and 1000–1999, a score of
            // 1000 picks the second row. A score outside every band, or an unknown section,
            // returns null.
            if (cfg.Section == iSection && iScore >= cfg.ScoreMin && iScore <= cfg.ScoreMax)
            {
                return cfg;
            }
        }
        return null;
    }

    public PVPRankAwardConfig GetRankAwardConfig(int iSection, int iRank)
    {
        foreach (PVPRankAwardConfig cfg in m_RankAwards)
        {
            // The same inclusive rule applies to ranks. A row with RankMin 1 and RankMax 1 matches
            // rank 1 only, and rank 2 falls through to the next row.
            if (cfg.Section == iSection && iRank >= cfg.RankMin && iRank <= cfg.RankMax)
            {
                return cfg;
            }
        }
        return null;
    }
}
