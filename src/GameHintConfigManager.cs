/*
 * Loads the GameHint_mobile table into an array on the first Instance() call, then returns hints
 * by id or at random.
 */
using UnityEngine;



/// <summary>
/// 游戏提示
/// </summary>
public sealed class GameHintConfigManager
{
    private GameHintConfigManager() { }
    private static GameHintConfigManager ms_Instance = null;
    public static GameHintConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new GameHintConfigManager();

            ms_Instance.InitCSVConfig();
        }

        return ms_Instance;
    }
    #region 配置

    const string CONFIG_NAME = "GameHint_mobile";

    private GameHintConfig[] m_hintList;
      

    private void Init()
    {

    }

    private void InitCSVConfig()
    {
        SingleContent[] contents = null;
        contents = CSVHelper.ReadConfigFromCSV(CONFIG_NAME, true);
        // The array is sized from the row count, and each row fills the slot at its own position.
        if (null == m_hintList)
        {
            m_hintList = new GameHintConfig[contents.Length];
        }
        int count = contents.Length;
        for (int i = 0; i < count; i++)
        {
            SingleContent sc = contents[i];
            m_hintList[i] = AnalyzeHintConfig(sc);
        }
    }
    /// <summary>
    /// A linear scan that returns the first entry with a matching id, or null.
    /// </summary>
    public GameHintConfig getHintConfig(int id)
    {
        GameHintConfig config = null;
        for (int i = 0; i < m_hintList.Length; i++)
        {
            config = m_hintList[i];
            if (config.id == id)
            {
                return config;
            }
        }
        return null;
    }

    System.Random m_rnd;
    /// <summary>
    ///获取一个随机提示
    /// </summary>
    /// <returns></returns>
    public string getRandomHint()
    {
        // Needs at least one hint. With none, Next(0) returns 0 and indexing the empty array
        // throws. One generator is created on first use and reused, so successive picks come from
        // one sequence instead of reseeding on each call.
        int length = m_hintList.Length;
        if (m_rnd == null)
        {
            m_rnd = new System.Random();
        }
        int tip = m_rnd.Next(length);
        return m_hintList[tip].hint;
    }



    private GameHintConfig AnalyzeHintConfig(SingleContent sc)
    {
        GameHintConfig config = new GameHintConfig();

        // An empty id cell leaves 0, and an empty hint cell leaves null, which getRandomHint can
        // then return.
        if (!string.IsNullOrEmpty(sc["id"]))
        {
            config.id = int.Parse(sc["id"]);
        }
        if (!string.IsNullOrEmpty(sc["hint"]))
        {
            config.hint = sc["hint"];
        }

        return config;
    }

    #endregion
}
