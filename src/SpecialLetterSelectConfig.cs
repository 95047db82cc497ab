/*
 * Loads the special-letter table into a dictionary keyed by id and looks entries up by that id.
 * Instance() builds the manager once and fills the dictionary through InitCSVConfig. Each row's
 * lowercase columns, id and specialletters, become a SpecialLetterSelect.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialLetterSelect
{
    public SpecialLetterSelect()
    {

    }


    public int id { get; set; } //编号
    public string SpecialLetters { get; set; }
}

public class SpecialLetterSelectManager
{
    const string SPECIALLETTERS_NAME = "specialletter_mobile";
    private static SpecialLetterSelectManager ms_Instance = null;
    private Dictionary<int, SpecialLetterSelect> m_CSVConfigs;

    private SpecialLetterSelectManager() { }

    public static SpecialLetterSelectManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new SpecialLetterSelectManager();
            ms_Instance.InitCSVConfig();
        }

        return ms_Instance;
    }

    /// <summary>
    /// Returns the live dictionary itself, so edits made through it are seen by
    /// GetSpecialLettersConfigFromCSV.
    /// </summary>
    public Dictionary<int, SpecialLetterSelect> Dict
    {
        get
        {
            return m_CSVConfigs;
        }
    }

    public void InitCSVConfig()
    {
        InitSpecialLetterselect();
    }
    public SpecialLetterSelect GetSpecialLettersConfigFromCSV(int id)
    {
        SpecialLetterSelect data = null;
        // Returns null when no row has this id.
        if (m_CSVConfigs.TryGetValue(id, out data)) return data;

        return null;
    }
    private void InitSpecialLetterselect()
    {
        if (m_CSVConfigs == null)
        {
            m_CSVConfigs = new Dictionary<int, SpecialLetterSelect>();
        }

        SingleContent[] allData = CSVHelper.ReadConfigFromCSV(SPECIALLETTERS_NAME, true);

        for (int i = 0; i < allData.Length; i++)
        {
            SingleContent sc = allData[i];
            // id is parsed here before the blank check in AnalyzeJobConfig runs, so a blank or
            // non-numeric id throws. A repeated id overwrites the earlier row.
            int id = int.Parse(sc["id"]);
            m_CSVConfigs[id] = AnalyzeJobConfig(sc);
        }


    }
    private SpecialLetterSelect AnalyzeJobConfig(SingleContent sc)
    {
        SpecialLetterSelect config = new SpecialLetterSelect();
        if (!string.IsNullOrEmpty(sc["id"]))
        {
            config.id = int.Parse(sc["id"]);
        }
        if (!string.IsNullOrEmpty(sc["specialletters"]))
        {
            config.SpecialLetters = sc["specialletters"];
        }
        return config;
    }
}
