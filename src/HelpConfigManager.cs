/*
 * Loads the help table into a flat list of entries. Several rows can share one ID, and each row
 * carries one piece of content under that ID. Instance builds the manager and fills the list on
 * first use. Callers then either get one header per ID, with the title from that ID's first row,
 * or get all rows for a single ID.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HelpConfig
{
    public HelpConfig()
    { 
    
    }

    public int ID { get; set; }
    public string Title { get; set; }
    public int ContentID { get; set; }
    public string Content { get; set; }
}

public class HelpConfigManager
{
    private const string CONFIG_NAME = "Help_mobile";
    private static HelpConfigManager m_instance = null;

    private List<HelpConfig> m_configs;

    public HelpConfigManager()
    {
    }

    /// <summary>
    /// Creates and loads the manager lazily on first call. Later calls return the same instance
    /// without reading the table again.
    /// </summary>
    public static HelpConfigManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new HelpConfigManager();
            m_instance.InitCSVConfig();
        }

        return m_instance;
    }

    /// <summary>
    /// 读取CSV配置表
    /// </summary>
    private void InitCSVConfig()
    {
        SingleContent[] SCS = CSVHelper.ReadConfigFromCSV(CONFIG_NAME, true);
        if (m_configs == null)
        {
            m_configs = new List<HelpConfig>();
        }
        foreach (SingleContent ent in SCS)
        {
            m_configs.Add(AnalyzeConfig(ent));
        }
    }

    /// <summary>
    ///  有序列表
    /// </summary>
    /// <returns></returns>
    public HelpConfig[] GetHelpCfgsFromTopToBottom()
    {
        // GroupBy keeps groups in the order each ID first appears. For example, rows with IDs 3,
        // 1, 3 give the groups [3, 1].
        IGrouping<int,HelpConfig>[] arrTemCfg = m_configs.GroupBy(x=>x.ID).ToArray();

        List<HelpConfig> tmpGetCfg = new List<HelpConfig>();
        for (int i = 0; i < arrTemCfg.Length; i++)
        {
            // Builds a new header object instead of returning a table row. Only ID and Title are
            // set, so ContentID and Content stay at their defaults.
            HelpConfig cfg = new HelpConfig();
            cfg.ID = arrTemCfg[i].Key;
            HelpConfig[] arrCfg = arrTemCfg[i].ToArray();
            if (arrCfg != null && arrCfg.Length > 0)
            { 
                cfg.Title = arrTemCfg[i].ToArray()[0].Title; 
            }  
            tmpGetCfg.Add(cfg);
        }

        return tmpGetCfg.ToArray();
    }

    /// <summary>
    /// 解析CSV配置表
    /// </summary>
    /// <param name="sc"></param>
    private HelpConfig AnalyzeConfig(SingleContent sc)
    {
        HelpConfig cfg = new HelpConfig();

        if (!string.IsNullOrEmpty(sc["ID"]))
        {
            cfg.ID = int.Parse(sc["ID"]);
        }
        if (!string.IsNullOrEmpty(sc["Title"]))
        {
            cfg.Title = sc["Title"];
        }
        if (!string.IsNullOrEmpty(sc["ContentID"]))
        {
            cfg.ContentID = int.Parse(sc["ContentID"]);
        }

        if (!string.IsNullOrEmpty(sc["Content"]))
        {
            cfg.Content = sc["Content"];
        }

        return cfg;
    }

    /// <summary>
    /// 根据ID获得帮助配置
    /// </summary>
    public HelpConfig[] GetHelpConfigsByID(int ID)
    {
        List<HelpConfig> configs = new List<HelpConfig>();
        // FindAll keeps table order. If no row matches, the result is an empty array, not null.
        configs = m_configs.FindAll(x => x.ID == ID);

        return configs.ToArray();
    }
}
