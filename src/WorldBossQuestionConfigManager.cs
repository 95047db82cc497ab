/*
 * Loads the WorldBossQuestion_mobile table into a dictionary keyed by the id column when the
 * manager is constructed, and looks questions up by that id. Each row gives a question text, two
 * option texts and a flag for whether option A is correct.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBossQuestionConfig
{
    public WorldBossQuestionConfig() { }

    public int ID { get; set; }     // 全局唯一的key
    public string Question { get; set; }        // 问题
    public string OptionA { get; set; }         // A选项
    public string OptionB { get; set; }         // B选项
    public bool RightA { get; set; }            // 是否A正确
}

/// <summary>
/// 世界BOSS问题配置管理器
/// # 用于管理世界BOSS问题相关配置,并提供外部的读取接口
/// </summary>
public class WorldBossQuestionConfigManager : TSingleton<WorldBossQuestionConfigManager>
{
    private const string CONFIG_NAME = "WorldBossQuestion_mobile";

    /// <summary>
    /// Exposed directly through the Dictionary property, so callers see the loaded entries and can
    /// change them.
    /// </summary>
    private Dictionary<int, WorldBossQuestionConfig> m_Dict = new Dictionary<int, WorldBossQuestionConfig>();

    public WorldBossQuestionConfigManager()
    {
        _Init();
    }

    public Dictionary<int, WorldBossQuestionConfig> Dictionary
    {
        get { return m_Dict; }
    }

    private void _Init()
    {
        m_Dict.Clear();

        SingleContent[] vResults = CSVHelper.ReadConfigFromCSV(CONFIG_NAME, true);

        foreach (SingleContent vSingleContent in vResults)
        {
            WorldBossQuestionConfig config = new WorldBossQuestionConfig();
            if (!string.IsNullOrEmpty(vSingleContent["id"]))
            {
                config.ID = int.Parse(vSingleContent["id"]);
            }
            if (!string.IsNullOrEmpty(vSingleContent["question"]))
            {
                config.Question = vSingleContent["question"];
            }
            if (!string.IsNullOrEmpty(vSingleContent["optiona"]))
            {
                config.OptionA = vSingleContent["optiona"];
            }
            if (!string.IsNullOrEmpty(vSingleContent["optionb"]))
            {
                config.OptionB = vSingleContent["optionb"];
            }
            // RightA is true only when rightoption is empty or 0; for example, 1 or 2 both give
            // false.
            int rightOption = 0;
            if (!string.IsNullOrEmpty(vSingleContent["rightoption"]))
            {
                rightOption = int.Parse(vSingleContent["rightoption"]);
            }
            config.RightA = rightOption == 0 ? true : false;
            // Add throws ArgumentException on a repeated id, which aborts the rest of the load.
            // Rows with a blank id use key 0.
            m_Dict.Add(config.ID, config);
        }
    }

    /// <summary>
    /// Returns null for an unknown id instead of throwing.
    /// </summary>
    public WorldBossQuestionConfig GetQuestionCfg(int iID)
    {
        WorldBossQuestionConfig cfg = null;
        m_Dict.TryGetValue(iID, out cfg);
        return cfg;
    }
}
