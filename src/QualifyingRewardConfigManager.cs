/// <summary>
/// Loads the ranked challenge's daily reward table (QualifyingReward_mobile: RankMin, RankMax,
/// Coin, Honor) once.
/// </summary>
public class QualifyingRewardConfigManager
{
    private const string CSV_PATH = "QualifyingReward_mobile";

    private static QualifyingRewardConfigManager ms_Instance;

    public static QualifyingRewardConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new QualifyingRewardConfigManager();
            ms_Instance.m_Rows = CSVHelper.ReadConfigFromCSV(CSV_PATH, true);
        }
        return ms_Instance;
    }

    private SingleContent[] m_Rows;

    /// <summary>
    /// The row index of that rank (-1 when none holds it), and its coin and honor.
    /// </summary>
    public int GetReward(int rank, out int coin, out int honor)
    {
        coin = 0;
        honor = 0;
        for (int i = 0; i < m_Rows.Length; i++)
        {
            if (rank >= int.Parse(m_Rows[i]["RankMin"]) && rank <= int.Parse(m_Rows[i]["RankMax"]))
            {
                coin = int.Parse(m_Rows[i]["Coin"]);
                honor = int.Parse(m_Rows[i]["Honor"]);
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// The best rank of the row above that one (0 when there is none).
    /// </summary>
    public int GetRankMinOfRow(int row)
    {
        return row >= 0 && row < m_Rows.Length ? int.Parse(m_Rows[row]["RankMin"]) : 0;
    }
}
