/*
 * Loads the rows of the ActivityEn_mobile table once, on the first Instance() call, into a list of
 * ActivityTranslationConfig records. During the same pass it builds a map from enumid to
 * translation text. InitCSVConfig reads the rows through CSVHelper and hands each one to
 * AnalyseTranslationConfig, which fills both the record and the map, so GetConfigList and
 * GetTransDic reflect the same pass. Both getters return the live collections rather than copies.
 */
using System.Collections.Generic;

public class ActivityTranslationConfig
{
    public int id;
    public int enumid;
    public string description;
    public string translation;
}

public class ActivityTranslationConfigManager
{
    private const string CONFIG_NAME = "ActivityEn_mobile";
    private System.Collections.Generic.List<ActivityTranslationConfig> mConfigs;
    Dictionary<int, string> dicTranslation = new Dictionary<int, string>();

    private static ActivityTranslationConfigManager mInstance = null;
    public static ActivityTranslationConfigManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new ActivityTranslationConfigManager();
            mInstance.InitCSVConfig();
        }

        return mInstance;
    }

    public System.Collections.Generic.List<ActivityTranslationConfig> GetConfigList()
    {
        return mConfigs;
    }

    private void InitCSVConfig()
    {
        mConfigs = new System.Collections.Generic.List<ActivityTranslationConfig>();
        SingleContent[] sc = CSVHelper.ReadConfigFromCSV(CONFIG_NAME, false);
        for (int i = 0; i < sc.Length; i++)
        {
            mConfigs.Add(AnalyseTranslationConfig(sc[i]));
        }
    }
    public Dictionary<int, string> GetTransDic()
    {
        return dicTranslation;
    }
    /// <summary>
    /// These are scratch values shared across rows. A row with an empty enumid, description or
    /// translation cell keeps the value left by the previous row, so its map entry uses that
    /// earlier key or text.
    /// </summary>
    string typeName;
    string translation;
    int typeId;

    private ActivityTranslationConfig AnalyseTranslationConfig(SingleContent sc)
    {
        ActivityTranslationConfig ptc = new ActivityTranslationConfig();
        // int.Parse throws on a non-numeric id or enumid cell, which stops the load partway.
        if (!string.IsNullOrEmpty(sc["id"]))
            ptc.id = int.Parse(sc["id"]);

        if (!string.IsNullOrEmpty(sc["enumid"]))
        {
            ptc.enumid = int.Parse(sc["enumid"]);
            typeId = ptc.enumid;
        }
        if (!string.IsNullOrEmpty(sc["description"]))
        {
            ptc.description = sc["description"];
            typeName = ptc.description;
        }
        if (!string.IsNullOrEmpty(sc["translation"]))
        {
            ptc.translation = sc["translation"];
            translation = ptc.translation;
        }

        // The first row for an enumid supplies its translation; later rows with the same enumid are
        // not added again.
        if (!dicTranslation.ContainsKey(typeId))
            dicTranslation.Add(typeId, translation);

        return ptc;
    }

}
