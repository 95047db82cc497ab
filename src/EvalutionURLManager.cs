/*
 * Loads the EvaluationURL_mobile CSV table once into a dictionary keyed by integer Id and serves
 * lookups from it. The first call to Instance() creates the single manager and fills the table.
 * Later reads go through GetURLConfigFromCSV or the Dict property, which hands out the same
 * dictionary object the manager holds.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvalutionURL
{
	public EvalutionURL()
	{
		
	}

    public int Id { get; set; }
    public string URL { get; set; }
}

public class EvalutionURLManager
{
    #region Instance
    private EvalutionURLManager()
    { }

    static EvalutionURLManager ms_Instance = null;
    public static EvalutionURLManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new EvalutionURLManager();

            ms_Instance.InitCSVConfig();
        }

        return ms_Instance;
    }
    #endregion

    #region CSV
    private const string SHARECONFIG_NAME = "EvaluationURL_mobile";

    private Dictionary<int, EvalutionURL> m_CSVConfigs;

    public Dictionary<int, EvalutionURL> Dict
    {
        get
        {
            return m_CSVConfigs;
        }
    }

    public void InitCSVConfig()
    {
        InitShareInfoConfig();
    }

	public EvalutionURL GetURLConfigFromCSV(int id)
	{
		EvalutionURL config;
        // Returns null for an id with no row instead of throwing, so callers must null-check.
        if (m_CSVConfigs.TryGetValue(id, out config))
		{
			return config;
		}

		return null;
	}

    private void InitShareInfoConfig()
    {
        if (null == m_CSVConfigs)
        {
            m_CSVConfigs = new Dictionary<int, EvalutionURL>();
        }
        
        SingleContent[] contents = CSVHelper.ReadConfigFromCSV(SHARECONFIG_NAME, true);
        foreach (SingleContent sc in contents)
        {
            // An empty or non-numeric Id cell makes int.Parse throw and stops loading. A repeated
            // Id overwrites the earlier entry, so the last row with that Id wins.
            int iId = int.Parse(sc["Id"]);
            m_CSVConfigs[iId] = AnalyzeJobConfig(sc);
        }
    }

    EvalutionURL AnalyzeJobConfig(SingleContent sc)
    {
        EvalutionURL kConfig = new EvalutionURL();

        if (!string.IsNullOrEmpty(sc["Id"]))
        {
            kConfig.Id = int.Parse(sc["Id"]);
        }

        if (!string.IsNullOrEmpty(sc["URL"]))
        {
            kConfig.URL = sc["URL"];
        }

        return kConfig;
    }
    #endregion
}
